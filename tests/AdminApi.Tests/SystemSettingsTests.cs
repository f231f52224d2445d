/*
 * System settings and masters: airlines, airports, app-download rewards, hotel cancellation policies,
 * configuration types and sections, customer feedback rewards, general settings, the key/value file,
 * resource keys, search history limits and tracking scripts, each saved, read, changed and toggled or
 * deleted through the API, and the rules they rest on.
 */
using System.Net;
using System.Net.Http.Json;
using System.Text.Json;

namespace AdminApi.Tests;

/// <summary>
/// Every test signs in again and drives the admin API over HTTP through one shared AdminApiFactory.
/// Rows saved by one test stay visible to the others, so list and count assertions rely on each
/// test using codes, names and types that the others do not touch. For example, the K airline
/// prefix and the cancellation-policy lists must not gain rows from elsewhere.
/// </summary>
public class SystemSettingsTests : IClassFixture<AdminApiFactory>
{
    /// <summary>
    /// This is the class fixture instance. xUnit builds it once and hands the same object to every
    /// test constructor in this class.
    /// </summary>
    private readonly AdminApiFactory _factory;

    /// <summary>
    /// xUnit creates a new instance of this class for each test, so this constructor and its seed
    /// script run before every test.
    /// </summary>
    public SystemSettingsTests(AdminApiFactory factory)
    {
        _factory = factory;
        // INSERT OR IGNORE keeps the repeated seeding from failing on duplicate keys. The seeded
        // rows feed later joins: transaction type 2 becomes Hotel and 1 becomes Flight, tracking
        // type 3 is inactive and must stay out of the type list, and branch 4 supplies the branch
        // name shown for tracking scripts.
        _factory.Database.RunScript("""
            INSERT OR IGNORE INTO TransactionType (Id, TransactionTypeId, TransactionType) VALUES (1, 1, 'Flight'), (2, 2, 'Hotel');
            INSERT OR IGNORE INTO TrackingTypes (TrackingTypeId, TrackingTypeName, IsActive) VALUES (1, 'Google Analytics', 1), (2, 'Pixel', 1), (3, 'Old', 0);
            INSERT OR IGNORE INTO IATABranches (IATABranchId, BranchName) VALUES (4, 'Fahaheel');
            """);
    }

    [Fact]
    public async Task Airline_save_page_rename_and_delete()
    {
        // The code " ku " is saved with no Arabic name. Later reads show it trimmed and
        // upper-cased to KU, with airlineArabic filled from the English name.
        var admin = await _factory.SignIn();
        Assert.Equal("Saved", (await admin.Post("/api/airlinemanagement/save", new { code = " ku ", name = "Kuwait Airways" })).Message());
        await admin.Post("/api/airlinemanagement/save", new { code = "KQ", name = "Kenya Airways", airlineArabic = "كينيا" });
        await admin.Post("/api/airlinemanagement/save", new { code = "EK", name = "Emirates" });
        // The prefix "k" is matched regardless of case and hits KU and KQ, so total is 2. Page 2
        // with page size 1 returns only KU, which means KQ sorts first.
        var page = (await admin.Post("/api/airlinemanagement/list", new { codePrefix = "k", page = 2, pageSize = 1 })).Data();
        Assert.Equal(2, page.GetProperty("total").GetInt32());
        Assert.Equal("KU", page.GetProperty("items").EnumerateArray().Single().GetProperty("code").GetString());
        // Lookup by code is also case-insensitive, since the lower-case "ku" finds the row saved
        // as KU.
        var ku = (await admin.Post("/api/airlinemanagement/bycode/ku")).Data();
        Assert.Equal("Kuwait Airways", ku.GetProperty("airlineArabic").GetString());

        // A rename sends the row id, the new code and originalCode. Afterwards the new code finds
        // the row, and the old code returns a null payload rather than a failure.
        await admin.Post("/api/airlinemanagement/save", new { id = ku.GetProperty("id").GetInt64(), code = "KV", originalCode = "KU", name = "Kuwait 2" });
        Assert.Equal("Kuwait 2", (await admin.Post("/api/airlinemanagement/bycode/KV")).Data().GetProperty("name").GetString());
        Assert.Equal(JsonValueKind.Null, (await admin.Post("/api/airlinemanagement/bycode/KU")).Data().ValueKind);
        // Delete is addressed by airline code, not by id.
        Assert.Equal("Deleted", (await admin.Post("/api/airlinemanagement/EK/delete")).Message());
        // The survivors under K come back in code order, KQ before KV. EK is gone, so the E prefix
        // totals 0 on the next line.
        Assert.Equal(new[] { "KQ", "KV" }, (await admin.Post("/api/airlinemanagement/list", new { codePrefix = "K" })).Data()
            .GetProperty("items").EnumerateArray().Select(a => a.GetProperty("code").GetString()));
        Assert.Equal(0, (await admin.Post("/api/airlinemanagement/list", new { codePrefix = "E" })).Data().GetProperty("total").GetInt32());
    }

    [Fact]
    public async Task Airline_save_refuses_duplicates_and_blank_fields()
    {
        var admin = await _factory.SignIn();
        await admin.Post("/api/airlinemanagement/save", new { code = "QR", name = "Qatar Airways" });
        // The duplicate check trims and upper-cases the code first, so "qr " collides with the
        // saved QR.
        Assert.Equal("Airline already exists", (await admin.Post("/api/airlinemanagement/save", new { code = "qr ", name = "Again" })).Failure());
        // A whitespace-only code counts as missing, and a missing name on the next line is also
        // refused.
        Assert.Equal("Airline code is required", (await admin.Post("/api/airlinemanagement/save", new { code = "  ", name = "X" })).Failure());
        Assert.Equal("Airline name is required", (await admin.Post("/api/airlinemanagement/save", new { code = "ZZ" })).Failure());
        // Deleting a code that does not exist reports a failure rather than a silent success.
        Assert.Equal("Delete failed", (await admin.Post("/api/airlinemanagement/NOPE/delete")).Failure());
    }

    [Fact]
    public async Task Airport_save_read_update_and_delete()
    {
        var admin = await _factory.SignIn();
        // The lower-case code kwi is stored as KWI. As with airlines, the absent airportArabic is
        // filled from the name.
        await admin.Post("/api/airportmanagement/save", new { code = "kwi", name = "Kuwait Intl", city = "Kuwait", countryCode = "KW", arabicCountryName = "الكويت", ranking = 1 });
        var row = (await admin.Post("/api/airportmanagement/list", new { codePrefix = "KW" })).Data().GetProperty("items").EnumerateArray().Single();
        Assert.Equal("KWI", row.GetProperty("code").GetString());
        Assert.Equal("Kuwait Intl", row.GetProperty("airportArabic").GetString());
        // Offset is a string, and it reads back as "0" when the save did not supply one.
        // lastUpdatedBy records the signed-in admin account.
        Assert.Equal("0", row.GetProperty("offset").GetString());
        Assert.Equal("admin", row.GetProperty("lastUpdatedBy").GetString());
        var id = row.GetProperty("id").GetInt64();

        // Sending the id makes this save an update. The offset is kept as the literal text "+3",
        // not parsed into a number.
        await admin.Post("/api/airportmanagement/save", new { id, code = "KWI", name = "Kuwait International", offset = "+3" });
        // Airports are read back by numeric id, unlike airlines, which are read by code.
        var read = (await admin.Post($"/api/airportmanagement/{id}")).Data();
        Assert.Equal("Kuwait International", read.GetProperty("name").GetString());
        Assert.Equal("+3", read.GetProperty("offset").GetString());
        // Only the returned message is checked here. The test shows nothing about what the queued
        // update does.
        Assert.Equal("Elastic update queued", (await admin.Post("/api/airportmanagement/updateelastic")).Message());
        Assert.Equal("Deleted", (await admin.Post($"/api/airportmanagement/{id}/delete")).Message());
        Assert.Equal(0, (await admin.Post("/api/airportmanagement/list", new { codePrefix = "KW" })).Data().GetProperty("total").GetInt32());
        // An empty code is refused after the delete, which also shows the earlier rows are gone
        // without affecting validation.
        Assert.Equal("Airport code is required", (await admin.Post("/api/airportmanagement/save", new { code = "", name = "X" })).Failure());
    }

    [Fact]
    public async Task App_download_loyalty_and_discount_save_toggle_and_delete()
    {
        var admin = await _factory.SignIn();
        // This save has no id, so it inserts a loyalty row. The fromDate string "2026-01-01" reads
        // back as midnight on that day.
        await admin.Post("/api/applicationdownloadmanagement/loyalty", new { loyaltyPoint = 50, fromDate = "2026-01-01", isActive = true });
        var loyalty = (await admin.Post("/api/applicationdownloadmanagement/loyalty/list")).Rows().Single();
        var lid = loyalty.GetProperty("appDownloadLoyaltyId").GetInt64();
        Assert.Equal(new DateTime(2026, 1, 1), loyalty.GetProperty("fromDate").GetDateTime());
        // Supplying appDownloadLoyaltyId turns the save into an update. The read-back on the next
        // line expects 75 points.
        await admin.Post("/api/applicationdownloadmanagement/loyalty", new { appDownloadLoyaltyId = lid, loyaltyPoint = 75, isActive = true });
        Assert.Equal(75, (await admin.Post($"/api/applicationdownloadmanagement/loyalty/{lid}")).Data().GetProperty("loyaltyPoint").GetInt32());
        // Toggle flips isActive, so a row saved active reads back inactive.
        Assert.Equal("Status changed", (await admin.Post($"/api/applicationdownloadmanagement/loyalty/{lid}/toggle")).Message());
        Assert.False((await admin.Post($"/api/applicationdownloadmanagement/loyalty/{lid}")).Data().GetProperty("isActive").GetBoolean());
        Assert.Equal("Deleted", (await admin.Post($"/api/applicationdownloadmanagement/loyalty/{lid}/delete")).Message());
        Assert.Empty((await admin.Post("/api/applicationdownloadmanagement/loyalty/list")).Rows());

        // The discount keeps its fractional value, since 10.5 reads back unchanged as a double.
        await admin.Post("/api/applicationdownloadmanagement/discount", new { code = "APP10", discount = 10.5, noOfBookings = 2, isActive = true });
        var discount = (await admin.Post("/api/applicationdownloadmanagement/discount/list")).Rows().Single();
        // The id field name is spelled appCoponDiscountId in the API response and must be used as
        // written.
        var did = discount.GetProperty("appCoponDiscountId").GetInt64();
        Assert.Equal(10.5, discount.GetProperty("discount").GetDouble());
        Assert.Equal("Status changed", (await admin.Post($"/api/applicationdownloadmanagement/discount/{did}/toggle")).Message());
        Assert.False((await admin.Post($"/api/applicationdownloadmanagement/discount/{did}")).Data().GetProperty("isActive").GetBoolean());
        Assert.Equal("Deleted", (await admin.Post($"/api/applicationdownloadmanagement/discount/{did}/delete")).Message());
        Assert.Empty((await admin.Post("/api/applicationdownloadmanagement/discount/list")).Rows());

        // Zero loyalty points are refused, and so are zero bookings for a discount on the next
        // line. Both come back as the generic "Save failed".
        Assert.Equal("Save failed", (await admin.Post("/api/applicationdownloadmanagement/loyalty", new { loyaltyPoint = 0 })).Failure());
        Assert.Equal("Save failed", (await admin.Post("/api/applicationdownloadmanagement/discount", new { code = "X", discount = 5, noOfBookings = 0 })).Failure());
        // Toggling an id that does not exist reports a failure.
        Assert.Equal("Toggle failed", (await admin.Post("/api/applicationdownloadmanagement/discount/999/toggle")).Failure());
    }

    [Fact]
    public async Task Cancellation_policy_signed_days_current_and_previous_lists()
    {
        var admin = await _factory.SignIn();
        // Days are stored signed, using isAfter as the direction. With isAfter false, 3 becomes
        // -3, and with isAfter true, 5 stays 5, which the list on the following lines shows.
        await admin.Post("/api/admin/cancellationpolicy/save", new { api = 1, days = 3, isAfter = false, transactionTypeId = 2 });
        await admin.Post("/api/admin/cancellationpolicy/save", new { api = 2, days = 5, isAfter = true, transactionTypeId = 2 });
        // An empty filter lists only current (active) policies. The transactionTypeId of 2 is
        // joined to the seeded name Hotel.
        var rows = (await admin.Post("/api/admin/cancellationpolicy/list", new { })).Rows();
        Assert.Equal(new[] { -3, 5 }, rows.Select(r => r.GetProperty("days").GetInt32()));
        Assert.All(rows, r => Assert.Equal("Hotel", r.GetProperty("transactionType").GetString()));
        var id = rows[0].GetProperty("policyId").GetInt64();

        // Toggling the first policy retires it. After that the previous-only list holds just that
        // id, the default list holds one row, and asking for both current and previous returns
        // both rows.
        Assert.Equal("Status toggled.", (await admin.Post($"/api/admin/cancellationpolicy/{id}/toggle")).DataMessage());
        Assert.Equal(new[] { id }, (await admin.Post("/api/admin/cancellationpolicy/list", new { showCurrent = false, showPrevious = true })).Rows().Select(r => r.GetProperty("policyId").GetInt64()));
        Assert.Single((await admin.Post("/api/admin/cancellationpolicy/list", new { })).Rows());
        Assert.Equal(2, (await admin.Post("/api/admin/cancellationpolicy/list", new { showCurrent = true, showPrevious = true })).Rows().Count);

        // This update changes days, direction and transaction type together. Type 1 then reads
        // back as Flight, and days read as 7 because isAfter is true. The validations after the
        // read reject api 0, reject negative days before any sign is applied, and report a toggle
        // of an unknown id as "Row not found.".
        await admin.Post("/api/admin/cancellationpolicy/save", new { policyId = id, api = 1, days = 7, isAfter = true, transactionTypeId = 1 });
        var read = (await admin.Post($"/api/admin/cancellationpolicy/{id}")).Data();
        Assert.Equal(7, read.GetProperty("days").GetInt32());
        Assert.Equal("Flight", read.GetProperty("transactionType").GetString());

        (await admin.Post("/api/admin/cancellationpolicy/save", new { api = 0, days = 1, transactionTypeId = 1 })).Result(false, "API is required.");
        (await admin.Post("/api/admin/cancellationpolicy/save", new { api = 1, days = -1, transactionTypeId = 1 })).Result(false, "Day must be a non-negative number.");
        (await admin.Post("/api/admin/cancellationpolicy/999/toggle")).Result(false, "Row not found.");
    }

    [Fact]
    public async Task Configuration_types_save_toggle_and_filter()
    {
        var admin = await _factory.SignIn();
        // A save without idType creates a type, and this DataMessage reads "Created.". The same
        // call with idType reads "Updated.".
        Assert.Equal("Created.", (await admin.Post("/api/configuration/types", new { configurationType = "Payment", configurationDesc = "Payment settings", isActive = true })).DataMessage());
        // Other tests also create types, so the new row is picked out by its name rather than
        // taken as the only row.
        var id = (await admin.Post("/api/configuration/types/list", new { })).Rows().Single(t => t.GetProperty("configurationType").GetString() == "Payment").GetProperty("idType").GetInt32();
        Assert.Equal("Updated.", (await admin.Post("/api/configuration/types", new { idType = id, configurationType = "Payment", configurationDesc = "Gateways", isActive = true })).DataMessage());
        Assert.Equal("Gateways", (await admin.Post($"/api/configuration/types/{id}")).Data().GetProperty("configurationDesc").GetString());

        // After the toggle the type is inactive. The onlyActive filter then leaves it out, while
        // reading it by id still returns it with isActive false. A description of one space is
        // refused as missing.
        Assert.Equal("Status toggled.", (await admin.Post($"/api/configuration/types/{id}/toggle")).DataMessage());
        Assert.DoesNotContain((await admin.Post("/api/configuration/types/list", new { onlyActive = true })).Rows(), t => t.GetProperty("idType").GetInt32() == id);
        Assert.False((await admin.Post($"/api/configuration/types/{id}")).Data().GetProperty("isActive").GetBoolean());
        (await admin.Post("/api/configuration/types", new { configurationType = "X", configurationDesc = " " })).Result(false, "Description is required.");
        (await admin.Post("/api/configuration/types/999/toggle")).Result(false, "Row not found.");
    }

    [Fact]
    public async Task Configuration_section_keys_save_search_and_delete()
    {
        var admin = await _factory.SignIn();
        await admin.Post("/api/configuration/types", new { configurationType = "Mail", configurationDesc = "Mail", isActive = true });
        var type = (await admin.Post("/api/configuration/types/list", new { })).Rows().Single(t => t.GetProperty("configurationType").GetString() == "Mail").GetProperty("idType").GetInt32();
        // Key rows with idKey 0 are new keys. The response carries the idConfiguration of the
        // created section, which later calls need.
        var saved = (await admin.Post("/api/configuration/settings", new
        {
            idType = type, sectionName = "SMTP",
            configuration = new[] { new { idKey = 0, cKey = "Host", cValue = "smtp.local", cDescription = "server" }, new { idKey = 0, cKey = "Port", cValue = "25", cDescription = "" } }
        })).Data();
        var id = saved.GetProperty("idConfiguration").GetInt32();
        // The section read joins the type name Mail and returns its keys in the order they were
        // saved, Host then Port.
        var section = (await admin.Post($"/api/configuration/settings/{id}")).Data();
        Assert.Equal("Mail", section.GetProperty("configurationType").GetString());
        var keys = section.GetProperty("configuration").EnumerateArray().ToList();
        Assert.Equal(new[] { "Host", "Port" }, keys.Select(k => k.GetProperty("cKey").GetString()));

        // This update lists only the Port row, given by its existing idKey. The later key delete
        // still finds Host, so keys left out of an update are not removed.
        await admin.Post("/api/configuration/settings", new
        {
            idType = type, idConfiguration = id, sectionName = "SMTP",
            configuration = new[] { new { idKey = keys[1].GetProperty("idKey").GetInt32(), cKey = "Port", cValue = "587", cDescription = "" } }
        });
        // The search "smtp" matches this one section regardless of case. The matching text may be
        // the section name SMTP or the value smtp.local. The Port value shows the update to 587.
        Assert.Equal("587", (await admin.Post("/api/configuration/settings/list", new { search = "smtp" })).Rows().Single()
            .GetProperty("configuration").EnumerateArray().Single(k => k.GetProperty("cKey").GetString() == "Port").GetProperty("cValue").GetString());
        Assert.Empty((await admin.Post("/api/configuration/settings/list", new { search = "nothing-like-it" })).Rows());

        // A delete with idKey removes one key and leaves the section. The same delete without
        // idKey removes the whole section, after which the read returns null. The validations that
        // follow refuse a key row with an empty value and an idType of 0.
        Assert.Equal("Key deleted.", (await admin.Post("/api/configuration/settings/delete", new { idConfiguration = id, idKey = keys[0].GetProperty("idKey").GetInt32() })).DataMessage());
        Assert.Equal("Port", (await admin.Post($"/api/configuration/settings/{id}")).Data().GetProperty("configuration").EnumerateArray().Single().GetProperty("cKey").GetString());
        Assert.Equal("Section deleted.", (await admin.Post("/api/configuration/settings/delete", new { idConfiguration = id })).DataMessage());
        Assert.Equal(JsonValueKind.Null, (await admin.Post($"/api/configuration/settings/{id}")).Data().ValueKind);
        (await admin.Post("/api/configuration/settings",
            new { idType = type, sectionName = "S", configuration = new[] { new { cKey = "a", cValue = "" } } })).Result(false, "Each row needs both a Key and a Value.");
        (await admin.Post("/api/configuration/settings",
            new { idType = 0, sectionName = "S", configuration = new[] { new { cKey = "a", cValue = "b" } } })).Result(false, "Configuration Type is required.");
    }

    [Fact]
    public async Task Customer_feedback_reward_add_list_texts_and_delete()
    {
        var admin = await _factory.SignIn();
        // The reward is stored as three numeric codes. The list turns them into text: property
        // type 1 into Flight, reward type 2 into Coupon Code and coupon type 3 into User
        // Experience.
        await admin.Post("/api/customerfeedbacksettings/save", new { propertyType = 1, rewardType = 2, couponType = 3 });
        var row = (await admin.Post("/api/customerfeedbacksettings/list", new { })).Rows().Single();
        Assert.Equal("Flight", row.GetProperty("propertyTypeText").GetString());
        Assert.Equal("Coupon Code", row.GetProperty("rewardTypeText").GetString());
        Assert.Equal("User Experience", row.GetProperty("couponTypeText").GetString());
        var id = row.GetProperty("settingsId").GetInt64();

        Assert.Equal("Deleted", (await admin.Post($"/api/customerfeedbacksettings/{id}/delete")).Message());
        Assert.Empty((await admin.Post("/api/customerfeedbacksettings/list", new { })).Rows());
        // A second delete of the same id fails, so delete reports whether a row was actually
        // removed.
        Assert.Equal("Delete failed", (await admin.Post($"/api/customerfeedbacksettings/{id}/delete")).Failure());
        // A couponType of 0 is refused.
        Assert.Equal("Save failed", (await admin.Post("/api/customerfeedbacksettings/save", new { propertyType = 1, rewardType = 1, couponType = 0 })).Failure());
    }

    [Fact]
    public async Task General_settings_are_saved_and_read_back()
    {
        var admin = await _factory.SignIn();
        // Before any save, the settings read returns defaults with hideAllDiscounts false.
        Assert.False((await admin.Post("/api/admin/generalsettings")).Data().GetProperty("hideAllDiscounts").GetBoolean());
        Assert.Equal("Settings saved.", (await admin.Post("/api/admin/generalsettings/save",
            new { isServiceChargeHighlighted = true, allowedMetaSearch = "skyscanner", hideAllDiscounts = true })).DataMessage());
        var read = (await admin.Post("/api/admin/generalsettings")).Data();
        Assert.True(read.GetProperty("isServiceChargeHighlighted").GetBoolean());
        Assert.Equal("skyscanner", read.GetProperty("allowedMetaSearch").GetString());
        Assert.False(read.GetProperty("isDealFlightsOnly").GetBoolean());

        // Save replaces the whole settings record. hideAllDiscounts was true and is omitted here,
        // so it reads back false afterwards.
        await admin.Post("/api/admin/generalsettings/save", new { isDealFlightsOnly = true, showTicketTotalAmount = true });
        read = (await admin.Post("/api/admin/generalsettings")).Data();
        Assert.True(read.GetProperty("isDealFlightsOnly").GetBoolean());
        Assert.False(read.GetProperty("hideAllDiscounts").GetBoolean());
    }

    [Fact]
    public async Task Key_values_are_kept_in_the_xml_file()
    {
        var admin = await _factory.SignIn();
        // The key is trimmed before storage, and the XML file under
        // ContentRoot/Content/Keyvalue.xml holds it as <key>ApiKey</key>.
        await admin.Post("/api/keymanagement/save", new { key = " ApiKey ", value = "abc" });
        await admin.Post("/api/keymanagement/save", new { key = "MyApiKeyX", value = "x" });
        Assert.Contains("<key>ApiKey</key>", File.ReadAllText(Path.Combine(_factory.ContentRoot, "Content", "Keyvalue.xml")));
        // The filter matches a key's start or end, not its middle.
        Assert.Equal(new[] { "ApiKey" }, (await admin.Post("/api/keymanagement/list", new { filter = "api" })).Rows().Select(k => k.GetProperty("key").GetString()));

        // Keys match regardless of case. Saving "apikey" overwrites ApiKey, lookup by "APIKEY"
        // returns the new value def, and deleting "apikey" removes it.
        await admin.Post("/api/keymanagement/save", new { key = "apikey", value = "def" });
        Assert.Equal("def", (await admin.Post("/api/keymanagement/bykey", new { key = "APIKEY" })).Data().GetProperty("value").GetString());
        Assert.Equal("Deleted", (await admin.Post("/api/keymanagement/delete", new { key = "apikey" })).Message());
        // An empty filter lists every remaining key, which is now only MyApiKeyX.
        Assert.Equal(new[] { "MyApiKeyX" }, (await admin.Post("/api/keymanagement/list", new { })).Rows().Select(k => k.GetProperty("key").GetString()));
        // A whitespace-only key is refused after trimming.
        Assert.Equal("Save failed", (await admin.Post("/api/keymanagement/save", new { key = " ", value = "x" })).Failure());
    }

    [Fact]
    public async Task Resource_keys_of_the_project_save_search_and_delete()
    {
        // A Greeting row is inserted under another project before anything is saved. The empty
        // search that follows must still return nothing, so searches see only this project's
        // resources.
        _factory.Database.RunScript("INSERT INTO Resources (PROJECT_NAME, RESOURCE_NAME, RESOURCE_VALUE, CULTURE_NAME) VALUES ('Other', 'Greeting', 'Elsewhere', 'en')");
        var admin = await _factory.SignIn();
        // The languages come back in a fixed order, en before ar, and the cultureValues in the
        // detail read follow the same order.
        Assert.Equal(new[] { "en", "ar" }, (await admin.Post("/api/resourcekeys/languages")).Rows().Select(l => l.GetProperty("langCode").GetString()));
        Assert.Empty((await admin.Post("/api/resourcekeys/search", new { })).Rows());

        // The message counts the culture rows written, here 2. The English value " Hello " is
        // stored trimmed as Hello.
        Assert.Equal("2 culture rows saved", (await admin.Post("/api/resourcekeys/save",
            new { key = "Greeting", isApp = false, cultureValues = new[] { new { langCode = "en", value = " Hello " }, new { langCode = "ar", value = "مرحبا" } } })).Message());
        var item = (await admin.Post("/api/resourcekeys/search", new { key = "gre" })).Rows().Single();
        Assert.Equal("Hello", item.GetProperty("values").GetProperty("en").GetString());
        // This save sends only the English value. The Arabic value from the first save survives,
        // so cultures left out of a save are kept.
        await admin.Post("/api/resourcekeys/save", new { key = "Greeting", cultureValues = new[] { new { langCode = "en", value = "Hi" } } });
        var detail = (await admin.Post("/api/resourcekeys/Greeting")).Data();
        Assert.Equal(new[] { "Hi", "مرحبا" }, detail.GetProperty("cultureValues").EnumerateArray().Select(c => c.GetProperty("value").GetString()));

        // Delete goes by resourceId from the search result. Afterwards the detail read for
        // Greeting answers with code "404" in its body.
        Assert.Equal("Deleted", (await admin.Post($"/api/resourcekeys/{item.GetProperty("resourceId").GetInt64()}/delete")).Message());
        Assert.Equal("404", (await admin.Post("/api/resourcekeys/Greeting")).GetProperty("code").GetString());
        // A blank key is rejected at the HTTP level with 400 Bad Request, so this uses
        // PostAsJsonAsync to inspect the raw status code. Deleting resource id 0 returns a failure
        // message that names the id.
        var response = await admin.PostAsJsonAsync("/api/resourcekeys/save", new { key = "", cultureValues = new[] { new { langCode = "en", value = "x" } } });
        Assert.Equal(HttpStatusCode.BadRequest, response.StatusCode);
        Assert.Equal("Failed to delete resource 0", (await admin.Post("/api/resourcekeys/0/delete")).Failure());
    }

    [Fact]
    public async Task Search_history_limits_insert_update_and_delete()
    {
        var admin = await _factory.SignIn();
        // With no configuration saved, get returns a null payload rather than an error.
        Assert.Equal(JsonValueKind.Null, (await admin.Post("/api/searchhistoryconfiguration/get")).Data().ValueKind);
        await admin.Post("/api/searchhistoryconfiguration/save", new { expiryTimeLimit = 30, noOfRecordLimit = 10 });
        var read = (await admin.Post("/api/searchhistoryconfiguration/get")).Data();
        Assert.Equal(10, read.GetProperty("noOfRecordLimit").GetInt32());
        var id = read.GetProperty("searchConfigId").GetInt32();

        // Sending searchConfigId updates the single row. A noOfRecordLimit of 0 is accepted and
        // read back as 0.
        await admin.Post("/api/searchhistoryconfiguration/save", new { searchConfigId = id, expiryTimeLimit = 60, noOfRecordLimit = 0 });
        read = (await admin.Post("/api/searchhistoryconfiguration/get")).Data();
        Assert.Equal(60, read.GetProperty("expiryTimeLimit").GetInt32());
        Assert.Equal(0, read.GetProperty("noOfRecordLimit").GetInt32());
        // After the delete, get is back to null. A negative expiryTimeLimit of -1 is refused.
        Assert.Equal("Deleted", (await admin.Post($"/api/searchhistoryconfiguration/{id}/delete")).Message());
        Assert.Equal(JsonValueKind.Null, (await admin.Post("/api/searchhistoryconfiguration/get")).Data().ValueKind);
        Assert.Equal("Save failed", (await admin.Post("/api/searchhistoryconfiguration/save", new { expiryTimeLimit = -1, noOfRecordLimit = 5 })).Failure());
    }

    [Fact]
    public async Task Tracking_script_save_read_disable_and_delete()
    {
        var admin = await _factory.SignIn();
        // The type list holds only active tracking types, so the seeded type 3 with IsActive 0 is
        // left out.
        Assert.Equal(new[] { "Google Analytics", "Pixel" }, (await admin.Post("/api/trackingsettings/types")).Rows().Select(t => t.GetProperty("trackTypeName").GetString()));
        // Branch 4 is the seeded branch, and the list joins its name Fahaheel together with the
        // type name.
        await admin.Post("/api/trackingsettings/save", new { trackTypeId = 1, branchId = 4, scriptText = "<script>ga()</script>", isActive = true });
        var row = (await admin.Post("/api/trackingsettings/list")).Rows().Single();
        Assert.Equal("Google Analytics", row.GetProperty("trackTypeName").GetString());
        Assert.Equal("Fahaheel", row.GetProperty("branchName").GetString());
        var id = row.GetProperty("trackId").GetInt64();

        // Sending trackId updates the script, and switching trackTypeId to 2 changes the joined
        // name to Pixel.
        await admin.Post("/api/trackingsettings/save", new { trackId = id, trackTypeId = 2, branchId = 4, scriptText = "fbq()", isActive = true });
        Assert.Equal("Pixel", (await admin.Post($"/api/trackingsettings/{id}")).Data().GetProperty("trackTypeName").GetString());
        // The disable route answers "Status toggled" and leaves the row inactive. The onlyActive
        // list then hides it, while the read by id still returns it.
        Assert.Equal("Status toggled", (await admin.Post($"/api/trackingsettings/{id}/disable")).Message());
        Assert.Empty((await admin.Post("/api/trackingsettings/list", new { onlyActive = true })).Rows());
        Assert.False((await admin.Post($"/api/trackingsettings/{id}")).Data().GetProperty("isActive").GetBoolean());
        Assert.Equal("Deleted", (await admin.Post($"/api/trackingsettings/{id}/delete")).Message());
        Assert.Empty((await admin.Post("/api/trackingsettings/list")).Rows());
        // A save with branchId 0 and no script text is refused.
        Assert.Equal("Save failed", (await admin.Post("/api/trackingsettings/save", new { trackTypeId = 1, branchId = 0 })).Failure());
    }
}
