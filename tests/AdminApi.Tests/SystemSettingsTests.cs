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

public class SystemSettingsTests : IClassFixture<AdminApiFactory>
{
    private readonly AdminApiFactory _factory;

    public SystemSettingsTests(AdminApiFactory factory)
    {
        _factory = factory;
        _factory.Database.RunScript("""
            INSERT OR IGNORE INTO TransactionType (Id, TransactionTypeId, TransactionType) VALUES (1, 1, 'Flight'), (2, 2, 'Hotel');
            INSERT OR IGNORE INTO TrackingTypes (TrackingTypeId, TrackingTypeName, IsActive) VALUES (1, 'Google Analytics', 1), (2, 'Pixel', 1), (3, 'Old', 0);
            """);
    }

    private static JsonElement Data(JsonElement e) => e.GetProperty("data");
    private static List<JsonElement> List(JsonElement e) => e.GetProperty("data").EnumerateArray().ToList();
    private static string? Message(JsonElement e) => e.GetProperty("message").GetString();

    /// <summary>The message of a failure envelope.</summary>
    private static string? Fails(JsonElement e)
    {
        Assert.False(e.GetProperty("success").GetBoolean());
        return Message(e);
    }

    /// <summary>The message of a result object that the envelope carries (success false).</summary>
    private static string? ResultFails(JsonElement e)
    {
        Assert.False(Data(e).GetProperty("success").GetBoolean());
        return Data(e).GetProperty("message").GetString();
    }

    [Fact]
    public async Task Airline_save_page_rename_and_delete()
    {
        var admin = await _factory.SignIn();
        Assert.Equal("Saved", Message(await admin.Post("/api/airlinemanagement/save", new { code = " ku ", name = "Kuwait Airways" })));
        await admin.Post("/api/airlinemanagement/save", new { code = "KQ", name = "Kenya Airways", airlineArabic = "كينيا" });
        await admin.Post("/api/airlinemanagement/save", new { code = "EK", name = "Emirates" });
        var page = Data(await admin.Post("/api/airlinemanagement/list", new { codePrefix = "k", page = 2, pageSize = 1 }));
        Assert.Equal(2, page.GetProperty("total").GetInt32());
        Assert.Equal("KU", page.GetProperty("items").EnumerateArray().Single().GetProperty("code").GetString());
        var ku = Data(await admin.Post("/api/airlinemanagement/bycode/ku"));
        Assert.Equal("Kuwait Airways", ku.GetProperty("airlineArabic").GetString());

        await admin.Post("/api/airlinemanagement/save", new { id = ku.GetProperty("id").GetInt64(), code = "KV", originalCode = "KU", name = "Kuwait 2" });
        Assert.Equal("Kuwait 2", Data(await admin.Post("/api/airlinemanagement/bycode/KV")).GetProperty("name").GetString());
        Assert.Equal(JsonValueKind.Null, Data(await admin.Post("/api/airlinemanagement/bycode/KU")).ValueKind);
        Assert.Equal("Deleted", Message(await admin.Post("/api/airlinemanagement/EK/delete")));
        Assert.Equal(new[] { "KQ", "KV" }, Data(await admin.Post("/api/airlinemanagement/list", new { codePrefix = "K" }))
            .GetProperty("items").EnumerateArray().Select(a => a.GetProperty("code").GetString()));
        Assert.Equal(0, Data(await admin.Post("/api/airlinemanagement/list", new { codePrefix = "E" })).GetProperty("total").GetInt32());
    }

    [Fact]
    public async Task Airline_save_refuses_duplicates_and_blank_fields()
    {
        var admin = await _factory.SignIn();
        await admin.Post("/api/airlinemanagement/save", new { code = "QR", name = "Qatar Airways" });
        Assert.Equal("Airline already exists", Fails(await admin.Post("/api/airlinemanagement/save", new { code = "qr ", name = "Again" })));
        Assert.Equal("Airline code is required", Fails(await admin.Post("/api/airlinemanagement/save", new { code = "  ", name = "X" })));
        Assert.Equal("Airline name is required", Fails(await admin.Post("/api/airlinemanagement/save", new { code = "ZZ" })));
        Assert.Equal("Delete failed", Fails(await admin.Post("/api/airlinemanagement/NOPE/delete")));
    }

    [Fact]
    public async Task Airport_save_read_update_and_delete()
    {
        var admin = await _factory.SignIn();
        await admin.Post("/api/airportmanagement/save", new { code = "kwi", name = "Kuwait Intl", city = "Kuwait", countryCode = "KW", arabicCountryName = "الكويت", ranking = 1 });
        var row = Data(await admin.Post("/api/airportmanagement/list", new { codePrefix = "KW" })).GetProperty("items").EnumerateArray().Single();
        Assert.Equal("KWI", row.GetProperty("code").GetString());
        Assert.Equal("Kuwait Intl", row.GetProperty("airportArabic").GetString());
        Assert.Equal("0", row.GetProperty("offset").GetString());
        Assert.Equal("admin", row.GetProperty("lastUpdatedBy").GetString());
        var id = row.GetProperty("id").GetInt64();

        await admin.Post("/api/airportmanagement/save", new { id, code = "KWI", name = "Kuwait International", offset = "+3" });
        var read = Data(await admin.Post($"/api/airportmanagement/{id}"));
        Assert.Equal("Kuwait International", read.GetProperty("name").GetString());
        Assert.Equal("+3", read.GetProperty("offset").GetString());
        Assert.Equal("Elastic update queued", Message(await admin.Post("/api/airportmanagement/updateelastic")));
        Assert.Equal("Deleted", Message(await admin.Post($"/api/airportmanagement/{id}/delete")));
        Assert.Equal(0, Data(await admin.Post("/api/airportmanagement/list", new { codePrefix = "KW" })).GetProperty("total").GetInt32());
        Assert.Equal("Airport code is required", Fails(await admin.Post("/api/airportmanagement/save", new { code = "", name = "X" })));
    }

    [Fact]
    public async Task App_download_loyalty_and_discount_save_toggle_and_delete()
    {
        var admin = await _factory.SignIn();
        await admin.Post("/api/applicationdownloadmanagement/loyalty", new { loyaltyPoint = 50, fromDate = "2026-01-01", isActive = true });
        var loyalty = List(await admin.Post("/api/applicationdownloadmanagement/loyalty/list")).Single();
        var lid = loyalty.GetProperty("appDownloadLoyaltyId").GetInt64();
        Assert.Equal(new DateTime(2026, 1, 1), loyalty.GetProperty("fromDate").GetDateTime());
        await admin.Post("/api/applicationdownloadmanagement/loyalty", new { appDownloadLoyaltyId = lid, loyaltyPoint = 75, isActive = true });
        Assert.Equal(75, Data(await admin.Post($"/api/applicationdownloadmanagement/loyalty/{lid}")).GetProperty("loyaltyPoint").GetInt32());
        Assert.Equal("Status changed", Message(await admin.Post($"/api/applicationdownloadmanagement/loyalty/{lid}/toggle")));
        Assert.False(Data(await admin.Post($"/api/applicationdownloadmanagement/loyalty/{lid}")).GetProperty("isActive").GetBoolean());
        Assert.Equal("Deleted", Message(await admin.Post($"/api/applicationdownloadmanagement/loyalty/{lid}/delete")));
        Assert.Empty(List(await admin.Post("/api/applicationdownloadmanagement/loyalty/list")));

        await admin.Post("/api/applicationdownloadmanagement/discount", new { code = "APP10", discount = 10.5, noOfBookings = 2, isActive = true });
        var discount = List(await admin.Post("/api/applicationdownloadmanagement/discount/list")).Single();
        var did = discount.GetProperty("appCoponDiscountId").GetInt64();
        Assert.Equal(10.5, discount.GetProperty("discount").GetDouble());
        Assert.Equal("Status changed", Message(await admin.Post($"/api/applicationdownloadmanagement/discount/{did}/toggle")));
        Assert.False(Data(await admin.Post($"/api/applicationdownloadmanagement/discount/{did}")).GetProperty("isActive").GetBoolean());
        Assert.Equal("Deleted", Message(await admin.Post($"/api/applicationdownloadmanagement/discount/{did}/delete")));
        Assert.Empty(List(await admin.Post("/api/applicationdownloadmanagement/discount/list")));

        Assert.Equal("Save failed", Fails(await admin.Post("/api/applicationdownloadmanagement/loyalty", new { loyaltyPoint = 0 })));
        Assert.Equal("Save failed", Fails(await admin.Post("/api/applicationdownloadmanagement/discount", new { code = "X", discount = 5, noOfBookings = 0 })));
        Assert.Equal("Toggle failed", Fails(await admin.Post("/api/applicationdownloadmanagement/discount/999/toggle")));
    }

    [Fact]
    public async Task Cancellation_policy_signed_days_current_and_previous_lists()
    {
        var admin = await _factory.SignIn();
        await admin.Post("/api/admin/cancellationpolicy/save", new { api = 1, days = 3, isAfter = false, transactionTypeId = 2 });
        await admin.Post("/api/admin/cancellationpolicy/save", new { api = 2, days = 5, isAfter = true, transactionTypeId = 2 });
        var rows = List(await admin.Post("/api/admin/cancellationpolicy/list", new { }));
        Assert.Equal(new[] { -3, 5 }, rows.Select(r => r.GetProperty("days").GetInt32()));
        Assert.All(rows, r => Assert.Equal("Hotel", r.GetProperty("transactionType").GetString()));
        var id = rows[0].GetProperty("policyId").GetInt64();

        Assert.Equal("Status toggled.", Data(await admin.Post($"/api/admin/cancellationpolicy/{id}/toggle")).GetProperty("message").GetString());
        Assert.Equal(new[] { id }, List(await admin.Post("/api/admin/cancellationpolicy/list", new { showCurrent = false, showPrevious = true })).Select(r => r.GetProperty("policyId").GetInt64()));
        Assert.Single(List(await admin.Post("/api/admin/cancellationpolicy/list", new { })));
        Assert.Equal(2, List(await admin.Post("/api/admin/cancellationpolicy/list", new { showCurrent = true, showPrevious = true })).Count);

        await admin.Post("/api/admin/cancellationpolicy/save", new { policyId = id, api = 1, days = 7, isAfter = true, transactionTypeId = 1 });
        var read = Data(await admin.Post($"/api/admin/cancellationpolicy/{id}"));
        Assert.Equal(7, read.GetProperty("days").GetInt32());
        Assert.Equal("Flight", read.GetProperty("transactionType").GetString());

        Assert.Equal("API is required.", ResultFails(await admin.Post("/api/admin/cancellationpolicy/save", new { api = 0, days = 1, transactionTypeId = 1 })));
        Assert.Equal("Day must be a non-negative number.", ResultFails(await admin.Post("/api/admin/cancellationpolicy/save", new { api = 1, days = -1, transactionTypeId = 1 })));
        Assert.Equal("Row not found.", ResultFails(await admin.Post("/api/admin/cancellationpolicy/999/toggle")));
    }

    [Fact]
    public async Task Configuration_types_save_toggle_and_filter()
    {
        var admin = await _factory.SignIn();
        Assert.Equal("Created.", Data(await admin.Post("/api/configuration/types", new { configurationType = "Payment", configurationDesc = "Payment settings", isActive = true })).GetProperty("message").GetString());
        var id = List(await admin.Post("/api/configuration/types/list", new { })).Single(t => t.GetProperty("configurationType").GetString() == "Payment").GetProperty("idType").GetInt32();
        Assert.Equal("Updated.", Data(await admin.Post("/api/configuration/types", new { idType = id, configurationType = "Payment", configurationDesc = "Gateways", isActive = true })).GetProperty("message").GetString());
        Assert.Equal("Gateways", Data(await admin.Post($"/api/configuration/types/{id}")).GetProperty("configurationDesc").GetString());

        Assert.Equal("Status toggled.", Data(await admin.Post($"/api/configuration/types/{id}/toggle")).GetProperty("message").GetString());
        Assert.DoesNotContain(List(await admin.Post("/api/configuration/types/list", new { onlyActive = true })), t => t.GetProperty("idType").GetInt32() == id);
        Assert.False(Data(await admin.Post($"/api/configuration/types/{id}")).GetProperty("isActive").GetBoolean());
        Assert.Equal("Description is required.", ResultFails(await admin.Post("/api/configuration/types", new { configurationType = "X", configurationDesc = " " })));
        Assert.Equal("Row not found.", ResultFails(await admin.Post("/api/configuration/types/999/toggle")));
    }

    [Fact]
    public async Task Configuration_section_keys_save_search_and_delete()
    {
        var admin = await _factory.SignIn();
        await admin.Post("/api/configuration/types", new { configurationType = "Mail", configurationDesc = "Mail", isActive = true });
        var type = List(await admin.Post("/api/configuration/types/list", new { })).Single(t => t.GetProperty("configurationType").GetString() == "Mail").GetProperty("idType").GetInt32();
        var saved = Data(await admin.Post("/api/configuration/settings", new
        {
            idType = type, sectionName = "SMTP",
            configuration = new[] { new { idKey = 0, cKey = "Host", cValue = "smtp.local", cDescription = "server" }, new { idKey = 0, cKey = "Port", cValue = "25", cDescription = "" } }
        }));
        var id = saved.GetProperty("idConfiguration").GetInt32();
        var section = Data(await admin.Post($"/api/configuration/settings/{id}"));
        Assert.Equal("Mail", section.GetProperty("configurationType").GetString());
        var keys = section.GetProperty("configuration").EnumerateArray().ToList();
        Assert.Equal(new[] { "Host", "Port" }, keys.Select(k => k.GetProperty("cKey").GetString()));

        await admin.Post("/api/configuration/settings", new
        {
            idType = type, idConfiguration = id, sectionName = "SMTP",
            configuration = new[] { new { idKey = keys[1].GetProperty("idKey").GetInt32(), cKey = "Port", cValue = "587", cDescription = "" } }
        });
        Assert.Equal("587", List(await admin.Post("/api/configuration/settings/list", new { search = "smtp" })).Single()
            .GetProperty("configuration").EnumerateArray().Single(k => k.GetProperty("cKey").GetString() == "Port").GetProperty("cValue").GetString());
        Assert.Empty(List(await admin.Post("/api/configuration/settings/list", new { search = "nothing-like-it" })));

        Assert.Equal("Key deleted.", Data(await admin.Post("/api/configuration/settings/delete", new { idConfiguration = id, idKey = keys[0].GetProperty("idKey").GetInt32() })).GetProperty("message").GetString());
        Assert.Equal("Port", Data(await admin.Post($"/api/configuration/settings/{id}")).GetProperty("configuration").EnumerateArray().Single().GetProperty("cKey").GetString());
        Assert.Equal("Section deleted.", Data(await admin.Post("/api/configuration/settings/delete", new { idConfiguration = id })).GetProperty("message").GetString());
        Assert.Equal(JsonValueKind.Null, Data(await admin.Post($"/api/configuration/settings/{id}")).ValueKind);
        Assert.Equal("Each row needs both a Key and a Value.", ResultFails(await admin.Post("/api/configuration/settings",
            new { idType = type, sectionName = "S", configuration = new[] { new { cKey = "a", cValue = "" } } })));
        Assert.Equal("Configuration Type is required.", ResultFails(await admin.Post("/api/configuration/settings",
            new { idType = 0, sectionName = "S", configuration = new[] { new { cKey = "a", cValue = "b" } } })));
    }

    [Fact]
    public async Task Customer_feedback_reward_add_list_texts_and_delete()
    {
        var admin = await _factory.SignIn();
        await admin.Post("/api/customerfeedbacksettings/save", new { propertyType = 1, rewardType = 2, couponType = 3 });
        var row = List(await admin.Post("/api/customerfeedbacksettings/list", new { })).Single();
        Assert.Equal("Flight", row.GetProperty("propertyTypeText").GetString());
        Assert.Equal("Coupon Code", row.GetProperty("rewardTypeText").GetString());
        Assert.Equal("User Experience", row.GetProperty("couponTypeText").GetString());
        var id = row.GetProperty("settingsId").GetInt64();

        Assert.Equal("Deleted", Message(await admin.Post($"/api/customerfeedbacksettings/{id}/delete")));
        Assert.Empty(List(await admin.Post("/api/customerfeedbacksettings/list", new { })));
        Assert.Equal("Delete failed", Fails(await admin.Post($"/api/customerfeedbacksettings/{id}/delete")));
        Assert.Equal("Save failed", Fails(await admin.Post("/api/customerfeedbacksettings/save", new { propertyType = 1, rewardType = 1, couponType = 0 })));
    }

    [Fact]
    public async Task General_settings_are_saved_and_read_back()
    {
        var admin = await _factory.SignIn();
        Assert.False(Data(await admin.Post("/api/admin/generalsettings")).GetProperty("hideAllDiscounts").GetBoolean());
        Assert.Equal("Settings saved.", Data(await admin.Post("/api/admin/generalsettings/save",
            new { isServiceChargeHighlighted = true, allowedMetaSearch = "skyscanner", hideAllDiscounts = true })).GetProperty("message").GetString());
        var read = Data(await admin.Post("/api/admin/generalsettings"));
        Assert.True(read.GetProperty("isServiceChargeHighlighted").GetBoolean());
        Assert.Equal("skyscanner", read.GetProperty("allowedMetaSearch").GetString());
        Assert.False(read.GetProperty("isDealFlightsOnly").GetBoolean());

        await admin.Post("/api/admin/generalsettings/save", new { isDealFlightsOnly = true, showTicketTotalAmount = true });
        read = Data(await admin.Post("/api/admin/generalsettings"));
        Assert.True(read.GetProperty("isDealFlightsOnly").GetBoolean());
        Assert.False(read.GetProperty("hideAllDiscounts").GetBoolean());
    }

    [Fact]
    public async Task Key_values_are_kept_in_the_xml_file()
    {
        var admin = await _factory.SignIn();
        await admin.Post("/api/keymanagement/save", new { key = " ApiKey ", value = "abc" });
        await admin.Post("/api/keymanagement/save", new { key = "MyApiKeyX", value = "x" });
        Assert.Contains("<key>ApiKey</key>", File.ReadAllText(Path.Combine(_factory.ContentRoot, "Content", "Keyvalue.xml")));
        // The filter matches a key's start or end, not its middle.
        Assert.Equal(new[] { "ApiKey" }, List(await admin.Post("/api/keymanagement/list", new { filter = "api" })).Select(k => k.GetProperty("key").GetString()));

        await admin.Post("/api/keymanagement/save", new { key = "apikey", value = "def" });
        Assert.Equal("def", Data(await admin.Post("/api/keymanagement/bykey", new { key = "APIKEY" })).GetProperty("value").GetString());
        Assert.Equal("Deleted", Message(await admin.Post("/api/keymanagement/delete", new { key = "apikey" })));
        Assert.Equal(new[] { "MyApiKeyX" }, List(await admin.Post("/api/keymanagement/list", new { })).Select(k => k.GetProperty("key").GetString()));
        Assert.Equal("Save failed", Fails(await admin.Post("/api/keymanagement/save", new { key = " ", value = "x" })));
    }

    [Fact]
    public async Task Resource_keys_of_the_project_save_search_and_delete()
    {
        _factory.Database.RunScript("INSERT INTO Resources (PROJECT_NAME, RESOURCE_NAME, RESOURCE_VALUE, CULTURE_NAME) VALUES ('Other', 'Greeting', 'Elsewhere', 'en')");
        var admin = await _factory.SignIn();
        Assert.Equal(new[] { "en", "ar" }, List(await admin.Post("/api/resourcekeys/languages")).Select(l => l.GetProperty("langCode").GetString()));
        Assert.Empty(List(await admin.Post("/api/resourcekeys/search", new { })));

        Assert.Equal("2 culture rows saved", Message(await admin.Post("/api/resourcekeys/save",
            new { key = "Greeting", isApp = false, cultureValues = new[] { new { langCode = "en", value = " Hello " }, new { langCode = "ar", value = "مرحبا" } } })));
        var item = List(await admin.Post("/api/resourcekeys/search", new { key = "gre" })).Single();
        Assert.Equal("Hello", item.GetProperty("values").GetProperty("en").GetString());
        await admin.Post("/api/resourcekeys/save", new { key = "Greeting", cultureValues = new[] { new { langCode = "en", value = "Hi" } } });
        var detail = Data(await admin.Post("/api/resourcekeys/Greeting"));
        Assert.Equal(new[] { "Hi", "مرحبا" }, detail.GetProperty("cultureValues").EnumerateArray().Select(c => c.GetProperty("value").GetString()));

        Assert.Equal("Deleted", Message(await admin.Post($"/api/resourcekeys/{item.GetProperty("resourceId").GetInt64()}/delete")));
        Assert.Equal("404", (await admin.Post("/api/resourcekeys/Greeting")).GetProperty("code").GetString());
        var response = await admin.PostAsJsonAsync("/api/resourcekeys/save", new { key = "", cultureValues = new[] { new { langCode = "en", value = "x" } } });
        Assert.Equal(HttpStatusCode.BadRequest, response.StatusCode);
        Assert.Equal("Failed to delete resource 0", Fails(await admin.Post("/api/resourcekeys/0/delete")));
    }

    [Fact]
    public async Task Search_history_limits_insert_update_and_delete()
    {
        var admin = await _factory.SignIn();
        Assert.Equal(JsonValueKind.Null, Data(await admin.Post("/api/searchhistoryconfiguration/get")).ValueKind);
        await admin.Post("/api/searchhistoryconfiguration/save", new { expiryTimeLimit = 30, noOfRecordLimit = 10 });
        var read = Data(await admin.Post("/api/searchhistoryconfiguration/get"));
        Assert.Equal(10, read.GetProperty("noOfRecordLimit").GetInt32());
        var id = read.GetProperty("searchConfigId").GetInt32();

        await admin.Post("/api/searchhistoryconfiguration/save", new { searchConfigId = id, expiryTimeLimit = 60, noOfRecordLimit = 0 });
        read = Data(await admin.Post("/api/searchhistoryconfiguration/get"));
        Assert.Equal(60, read.GetProperty("expiryTimeLimit").GetInt32());
        Assert.Equal(0, read.GetProperty("noOfRecordLimit").GetInt32());
        Assert.Equal("Deleted", Message(await admin.Post($"/api/searchhistoryconfiguration/{id}/delete")));
        Assert.Equal(JsonValueKind.Null, Data(await admin.Post("/api/searchhistoryconfiguration/get")).ValueKind);
        Assert.Equal("Save failed", Fails(await admin.Post("/api/searchhistoryconfiguration/save", new { expiryTimeLimit = -1, noOfRecordLimit = 5 })));
    }

    [Fact]
    public async Task Tracking_script_save_read_disable_and_delete()
    {
        var admin = await _factory.SignIn();
        Assert.Equal(new[] { "Google Analytics", "Pixel" }, List(await admin.Post("/api/trackingsettings/types")).Select(t => t.GetProperty("trackTypeName").GetString()));
        await admin.Post("/api/trackingsettings/save", new { trackTypeId = 1, branchId = 4, scriptText = "<script>ga()</script>", isActive = true });
        var row = List(await admin.Post("/api/trackingsettings/list")).Single();
        Assert.Equal("Google Analytics", row.GetProperty("trackTypeName").GetString());
        var id = row.GetProperty("trackId").GetInt64();

        await admin.Post("/api/trackingsettings/save", new { trackId = id, trackTypeId = 2, branchId = 4, scriptText = "fbq()", isActive = true });
        Assert.Equal("Pixel", Data(await admin.Post($"/api/trackingsettings/{id}")).GetProperty("trackTypeName").GetString());
        Assert.Equal("Status toggled", Message(await admin.Post($"/api/trackingsettings/{id}/disable")));
        Assert.Empty(List(await admin.Post("/api/trackingsettings/list", new { onlyActive = true })));
        Assert.False(Data(await admin.Post($"/api/trackingsettings/{id}")).GetProperty("isActive").GetBoolean());
        Assert.Equal("Deleted", Message(await admin.Post($"/api/trackingsettings/{id}/delete")));
        Assert.Empty(List(await admin.Post("/api/trackingsettings/list")));
        Assert.Equal("Save failed", Fails(await admin.Post("/api/trackingsettings/save", new { trackTypeId = 1, branchId = 0 })));
    }
}
