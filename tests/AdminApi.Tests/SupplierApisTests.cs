/*
 * Supplier APIs: API access keys, balance check, API credential sets, cache settings, DMC and dynamic
 * destination settings, supplier airports, XML-out commission, insurance plans, transit visa notices,
 * flight combination flows, passive segment rules, POS routing, supplier activation, configuration,
 * credentials and features, each saved, read, changed and toggled or deleted through the API, and the
 * rules they rest on.
 */
using System.Net;
using System.Net.Http.Json;
using System.Text.Json;

namespace AdminApi.Tests;

/// <summary>
/// Every test signs in as the same user, whose name the rows report as "admin", and posts to the
/// supplier endpoints. xUnit shares one factory, and the database it holds, across all tests in
/// this class.
/// </summary>
public class SupplierApisTests : IClassFixture<AdminApiFactory>
{
    private readonly AdminApiFactory _factory;

    public SupplierApisTests(AdminApiFactory factory)
    {
        _factory = factory;
        // The constructor runs before each test, so the seed uses INSERT OR IGNORE and skips keys
        // already present. APIs 1 and 3 are flight APIs and API 2 is a hotel API. Sales channel 4
        // is one the channel pickers leave out. The branch, agency, company and country names are
        // what the lists join in by id.
        _factory.Database.RunScript("""
            INSERT OR IGNORE INTO TransactionType (Id, TransactionTypeId, TransactionType) VALUES (1, 1, 'Flight'), (2, 2, 'Hotel');
            INSERT OR IGNORE INTO APIMaster (APIId, APIName, TransactionTypeId) VALUES (1, 'Amadeus', 1), (2, 'Hotelbeds', 2), (3, 'Sabre', 1);
            INSERT OR IGNORE INTO SalesChanel (Id, SalesChanelID, Chanel) VALUES (1, 1, 'B2C'), (2, 2, 'B2B'), (4, 4, 'Hidden');
            INSERT OR IGNORE INTO IATABranches (IATABranchId, BranchName) VALUES (1, 'Kuwait City'), (2, 'Salmiya'), (3, 'Farwaniya'), (5, 'Jahra'), (7, 'Hawally');
            INSERT OR IGNORE INTO AgencyDetails (AgencyId, AgencyName) VALUES (5, 'Falcon Travel'), (12, 'Gulf Tours'), (42, 'Cache Tours'), (77, 'Xml Partner');
            INSERT OR IGNORE INTO Organisation (CompanyId, CompanyName) VALUES (4, 'Main Company');
            INSERT OR IGNORE INTO Country (Id, CountryCode, CountryName) VALUES (1, 'KW', 'Kuwait'), (2, 'SA', 'Saudi Arabia');
            """);
    }

    /// <summary>
    /// The access-key save reports "Saved". The list row, found by its key, comes back active, with
    /// the user, branch and agency names joined in from userId 1, branchId 1 and agencyId 5.
    /// </summary>
    [Fact]
    public async Task Api_access_key_save_list_update_and_toggle()
    {
        var admin = await _factory.SignIn();
        Assert.Equal("Saved", (await admin.Post("/api/apiaccessconfiguration/save",
            new { branchId = 1, agencyId = 5, userId = 1, apiKey = "KEY-1", ipList = "10.0.0.1", loginType = 9 })).Message());
        var row = (await admin.Post("/api/apiaccessconfiguration/list")).Rows().Single(r => r.GetProperty("apiKey").GetString() == "KEY-1");
        // The request sent loginType 9, but 2 is stored, so the save sets the login type itself.
        Assert.Equal(2, row.GetProperty("loginType").GetInt32());
        Assert.True(row.GetProperty("isActive").GetBoolean());
        Assert.Equal("admin", row.GetProperty("userName").GetString());
        Assert.Equal("Kuwait City", row.GetProperty("branchName").GetString());
        Assert.Equal("Falcon Travel", row.GetProperty("agencyName").GetString());
        var id = row.GetProperty("apiAccessId").GetInt64();

        // Updates by apiAccessId. isActive is sent as true, the read shows the new IP list, and
        // after one toggle the row reads inactive.
        await admin.Post("/api/apiaccessconfiguration/save", new { apiAccessId = id, branchId = 1, agencyId = 6, userId = 1, apiKey = "KEY-1", ipList = "10.0.0.2", isActive = true });
        Assert.Equal("10.0.0.2", (await admin.Post($"/api/apiaccessconfiguration/{id}")).Data().GetProperty("ipList").GetString());
        Assert.Equal("Toggled", (await admin.Post($"/api/apiaccessconfiguration/{id}/toggle")).Message());
        Assert.False((await admin.Post($"/api/apiaccessconfiguration/{id}")).Data().GetProperty("isActive").GetBoolean());

        // A blank key fails the save, and toggling id 999, which was never saved, fails too.
        Assert.Equal("Save failed", (await admin.Post("/api/apiaccessconfiguration/save", new { apiKey = "  " })).Failure());
        Assert.Equal("Toggle failed", (await admin.Post("/api/apiaccessconfiguration/999/toggle")).Failure());
    }

    [Fact]
    public async Task Balance_check_lists_flight_apis_and_answers_without_a_supplier()
    {
        var admin = await _factory.SignIn();
        // Only flight APIs are offered for the balance check: exactly APIs 1 and 3, in that order,
        // with hotel API 2 left out.
        var apis = (await admin.Post("/api/apibalancecheck/apis")).Rows().Select(a => a.GetProperty("apiName").GetString()).ToList();
        Assert.Equal(new[] { "Amadeus", "Sabre" }, apis);
        // API 3 has no balance check behind it. The answer echoes the id, reports supported as
        // false, and still names KWD as the currency.
        var check = (await admin.Post("/api/apibalancecheck/check", new { apiId = 3 })).Data();
        Assert.Equal(3, check.GetProperty("apiId").GetInt32());
        Assert.False(check.GetProperty("supported").GetBoolean());
        Assert.Equal("KWD", check.GetProperty("currency").GetString());
        // An empty body leaves apiId at 0 and gets a prompt message rather than a failure.
        Assert.Equal("Pick an API to check.", (await admin.Post("/api/apibalancecheck/check", new { })).DataMessage());
    }

    [Fact]
    public async Task Api_credential_set_save_read_update_and_toggle()
    {
        var admin = await _factory.SignIn();
        // The save returns the new set's id in its data. branchIds "3,5,," has empty entries; the
        // list shows only branches 3 and 5, by name and joined with ", ", and the read returns
        // them as the integers 3 and 5.
        var hap = (await admin.Post("/api/apimanagement/save", new
        {
            apiId = 1, companyId = 4, credentialName = "AMA-MGMT",
            keyValues = new[] { new { id = 0, key = "UserName", value = "u1" }, new { id = 0, key = "Password", value = "p1" } },
            branchIds = "3,5,,"
        })).Data().GetProperty("id").GetInt32();
        var item = (await admin.Post("/api/apimanagement/list", new { apiTypeId = 1, propertyId = 1 })).Rows().Single(r => r.GetProperty("hapId").GetInt32() == hap);
        Assert.Equal("AMA-MGMT", item.GetProperty("credentialName").GetString());
        Assert.Equal("Amadeus", item.GetProperty("apiName").GetString());
        Assert.Equal("Flight", item.GetProperty("propertyName").GetString());
        Assert.Equal(4, item.GetProperty("companyId").GetInt32());
        Assert.Equal("Main Company", item.GetProperty("companyName").GetString());
        Assert.Equal("Farwaniya, Jahra", item.GetProperty("branches").GetString());

        var edit = (await admin.Post($"/api/apimanagement/{hap}")).Data();
        Assert.Equal(new[] { 3, 5 }, edit.GetProperty("branchIds").EnumerateArray().Select(b => b.GetInt32()));
        var userRow = edit.GetProperty("keyValues").EnumerateArray().Single(k => k.GetProperty("key").GetString() == "UserName");
        // The update sends only the UserName pair, by its stored id, together with branch 7. The
        // read shows u2 with p1 still present, so pairs left out are kept, while the branches are
        // replaced outright.
        await admin.Post("/api/apimanagement/save", new
        {
            hapId = hap, apiId = 1, companyId = 6, credentialName = "AMA-MGMT2",
            keyValues = new[] { new { id = userRow.GetProperty("id").GetInt32(), key = "UserName", value = "u2" } },
            branchIds = "7"
        });
        edit = (await admin.Post($"/api/apimanagement/{hap}")).Data();
        Assert.Equal(6, edit.GetProperty("companyId").GetInt32());
        Assert.Equal("AMA-MGMT2", edit.GetProperty("credentialName").GetString());
        Assert.Equal(new[] { "u2", "p1" }, edit.GetProperty("keyValues").EnumerateArray().Select(k => k.GetProperty("value").GetString()));
        Assert.Equal(new[] { 7 }, edit.GetProperty("branchIds").EnumerateArray().Select(b => b.GetInt32()));

        Assert.Equal("Status toggled", (await admin.Post($"/api/apimanagement/{hap}/toggle")).Message());
        Assert.False((await admin.Post("/api/apimanagement/list", new { hapId = hap })).Rows().Single().GetProperty("active").GetBoolean());
        // The set uses flight API 1, so filtering by apiTypeId 2 hides it even when its own hapId
        // is given.
        Assert.Empty((await admin.Post("/api/apimanagement/list", new { apiTypeId = 2, hapId = hap })).Rows());
        // Company 0 fails the save.
        Assert.Equal("Save failed", (await admin.Post("/api/apimanagement/save", new { apiId = 1, companyId = 0, credentialName = "x" })).Failure());
    }

    [Fact]
    public async Task Cache_setting_save_with_supplier_timeouts_toggle_and_clear()
    {
        var admin = await _factory.SignIn();
        // The row is saved with L1 on and L2 off. It is then found by agency 42 and read back
        // active, with createdBy stored as the string "1" and the branch and agency names joined
        // in.
        await admin.Post("/api/cachemanagement/save", new
        {
            iataBranchId = 1, agencyId = 42, isL1CacheEnabled = true, isL2CacheEnabled = false,
            l1CacheSuppliers = new[] { new { supplierId = 1, cacheTimeOut = 30 }, new { supplierId = 3, cacheTimeOut = 15 } },
            l2CacheSuppliers = new[] { new { supplierId = 2, cacheTimeOut = 5 } }
        });
        var id = (await admin.Post("/api/cachemanagement/list")).Rows().Single(r => r.GetProperty("agencyId").GetInt32() == 42).GetProperty("cacheManagementId").GetInt64();
        var read = (await admin.Post($"/api/cachemanagement/{id}")).Data();
        Assert.True(read.GetProperty("isActive").GetBoolean());
        Assert.Equal("1", read.GetProperty("createdBy").GetString());
        Assert.Equal("Kuwait City", read.GetProperty("branchName").GetString());
        Assert.Equal("Cache Tours", read.GetProperty("agencyName").GetString());
        // L1 suppliers come back in the order they were sent, with timeouts 30 then 15.
        Assert.Equal(new[] { 30, 15 }, read.GetProperty("l1CacheSuppliers").EnumerateArray().Select(s => s.GetProperty("cacheTimeOut").GetInt32()));
        // L2 is off, so its list holds only the placeholder row of supplier 0.
        Assert.Equal(0, read.GetProperty("l2CacheSuppliers").EnumerateArray().Single().GetProperty("supplierId").GetInt32());

        Assert.Equal("Toggled", (await admin.Post($"/api/cachemanagement/{id}/toggle")).Message());
        read = (await admin.Post($"/api/cachemanagement/{id}")).Data();
        Assert.False(read.GetProperty("isActive").GetBoolean());
        // Toggling the row off leaves both L1 supplier rows in place.
        Assert.Equal(2, read.GetProperty("l1CacheSuppliers").GetArrayLength());
        Assert.Equal("Cache cleared", (await admin.Post("/api/cachemanagement/clearall")).Message());
        // clearall answers "Cache cleared", and toggling id 999 fails.
        Assert.Equal("Toggle failed", (await admin.Post("/api/cachemanagement/999/toggle")).Failure());
    }

    [Fact]
    public async Task Dmc_setting_save_update_in_place_read_and_delete()
    {
        var admin = await _factory.SignIn();
        // Two saves for branch 8, type 2 and agency 9 leave one row, holding the second save's
        // hapIds: "2" instead of "1,2". A save that matches an existing row updates it in place,
        // and branch 8 is listed even though it is not seeded.
        await admin.Post("/api/dmcsupplierconfiguration/save", new { iataBranchId = 8, transactionTypeId = 2, dmcAgencyId = 9, hapIds = "1,2" });
        await admin.Post("/api/dmcsupplierconfiguration/save", new { iataBranchId = 8, transactionTypeId = 2, dmcAgencyId = 9, hapIds = "2" });
        var row = (await admin.Post("/api/dmcsupplierconfiguration/list")).Rows().Single(r => r.GetProperty("iataBranchId").GetInt32() == 8);
        // Type 2 is listed by name as Hotel, and the agency id comes back as the string "9".
        Assert.Equal("Hotel", row.GetProperty("transactionTypeName").GetString());
        Assert.Equal("9", row.GetProperty("agencyIds").GetString());
        Assert.Equal("2", row.GetProperty("hapIds").GetString());
        var id = row.GetProperty("dmcId").GetInt32();
        var read = (await admin.Post($"/api/dmcsupplierconfiguration/{id}")).Data();
        Assert.Equal(2, read.GetProperty("transactionTypeId").GetInt32());
        Assert.Equal(9, read.GetProperty("dmcAgencyId").GetInt32());

        Assert.Equal("Deleted", (await admin.Post($"/api/dmcsupplierconfiguration/{id}/delete")).Message());
        Assert.DoesNotContain((await admin.Post("/api/dmcsupplierconfiguration/list")).Rows(), r => r.GetProperty("iataBranchId").GetInt32() == 8);
        // A second delete of the same id fails, and a save with agency 0 is refused.
        Assert.Equal("Delete failed", (await admin.Post($"/api/dmcsupplierconfiguration/{id}/delete")).Failure());
        Assert.Equal("Save failed", (await admin.Post("/api/dmcsupplierconfiguration/save", new { iataBranchId = 8, transactionTypeId = 2, dmcAgencyId = 0 })).Failure());
    }

    [Fact]
    public async Task Dynamic_destination_save_filter_disable_and_delete()
    {
        var admin = await _factory.SignIn();
        // The airport text is split on '|' into "code:name" entries. "CDG:Charles de
        // Gaulle|ORY:Orly|" keeps the codes CDG and ORY, drops the empty tail, and is listed as
        // "CDG,ORY". "12:Paris" likewise becomes "12".
        var id = (await admin.Post("/api/dynamicdestinationconfiguration/save", new
        {
            cityName = "Paris", countryCode = "FR", countryName = "France", ranking = 2,
            airportCodesText = "CDG:Charles de Gaulle|ORY:Orly|", hotelCityIdsText = "12:Paris"
        })).Data().GetProperty("id").GetInt32();
        // The filter "pari" finds Paris, so the city filter ignores case. The display name is the
        // city, then " , ", then the country.
        var row = (await admin.Post("/api/dynamicdestinationconfiguration/list", new { cityNameFilter = "pari" })).Rows().Single();
        Assert.Equal("Paris , France", row.GetProperty("displayName").GetString());
        Assert.Equal("CDG,ORY", row.GetProperty("airportCodes").GetString());
        Assert.Equal("12", row.GetProperty("hotelCityIds").GetString());

        // Saving with the existing id returns that same id and renames the city.
        Assert.Equal(id, (await admin.Post("/api/dynamicdestinationconfiguration/save",
            new { dynamicDestinationConfigurationId = id, cityName = "Lyon", countryCode = "FR", countryName = "France" })).Data().GetProperty("id").GetInt32());
        Assert.Equal("Lyon", (await admin.Post($"/api/dynamicdestinationconfiguration/{id}")).Data().GetProperty("cityName").GetString());
        // The disable route switches the row off: an onlyActive list no longer finds Lyon, while a
        // read by id still returns the row with isActive false.
        Assert.Equal("Status toggled", (await admin.Post($"/api/dynamicdestinationconfiguration/{id}/disable")).Message());
        Assert.Empty((await admin.Post("/api/dynamicdestinationconfiguration/list", new { cityNameFilter = "lyon", onlyActive = true })).Rows());
        Assert.False((await admin.Post($"/api/dynamicdestinationconfiguration/{id}")).Data().GetProperty("isActive").GetBoolean());
        Assert.Equal("Deleted", (await admin.Post($"/api/dynamicdestinationconfiguration/{id}/delete")).Message());
        Assert.Empty((await admin.Post("/api/dynamicdestinationconfiguration/list", new { cityNameFilter = "lyon" })).Rows());
        // A blank country code fails the save.
        Assert.Equal("Save failed", (await admin.Post("/api/dynamicdestinationconfiguration/save", new { cityName = "Rome", countryCode = " " })).Failure());
    }

    [Fact]
    public async Task Supplier_airports_save_one_of_list_or_route_update_and_delete()
    {
        var admin = await _factory.SignIn();
        // A supplier airport rule holds either an airport list or a route. This first save gives
        // only a route and no cabin class, and the cabin class is listed as "All".
        await admin.Post("/api/supplierairportmanagement/save", new { apiId = 3, supplierAirportsRoute = "KWI-DXB", isAirportsList = false, isActive = true });
        var row = (await admin.Post("/api/supplierairportmanagement/list")).Rows().Single(r => r.GetProperty("supplierAirportsRoute").GetString() == "KWI-DXB");
        Assert.Equal("Sabre", row.GetProperty("apiName").GetString());
        Assert.Equal("All", row.GetProperty("cabinClass").GetString());
        var id = row.GetProperty("supplierAirPortID").GetInt64();

        // Switching the same id to a list empties the stored route to "", so only one of the two
        // survives an update.
        await admin.Post("/api/supplierairportmanagement/save", new { supplierAirPortID = id, apiId = 3, supplierAirportsList = "KWI,DXB", isAirportsList = true, cabinClass = "Economy" });
        var read = (await admin.Post($"/api/supplierairportmanagement/{id}")).Data();
        Assert.Equal("KWI,DXB", read.GetProperty("supplierAirportsList").GetString());
        Assert.Equal("", read.GetProperty("supplierAirportsRoute").GetString());
        Assert.Equal("Deleted", (await admin.Post($"/api/supplierairportmanagement/{id}/delete")).Message());
        // After the delete, the read returns null data.
        Assert.Equal(JsonValueKind.Null, (await admin.Post($"/api/supplierairportmanagement/{id}")).Data().ValueKind);

        const string oneOf = "Save failed (supply exactly one of AirportsList / AirportsRoute)";
        // Giving both a list and a route fails. A list of only whitespace with no route counts as
        // neither and fails with the same message.
        Assert.Equal(oneOf, (await admin.Post("/api/supplierairportmanagement/save", new { apiId = 3, supplierAirportsList = "A", supplierAirportsRoute = "B" })).Failure());
        Assert.Equal(oneOf, (await admin.Post("/api/supplierairportmanagement/save", new { apiId = 3, supplierAirportsList = " " })).Failure());
    }

    [Fact]
    public async Task Xml_out_commission_saves_ranges_and_zeroes_untick_fields()
    {
        var admin = await _factory.SignIn();
        // The first save ticks both look-to-book and booking charge. The read returns penalty 12.5
        // and the two range amounts, 1.5 then 1.25, in order.
        await admin.Post("/api/xmloutcommissionsettings/save", new
        {
            iataBranchId = 1, agencyId = 77, enableLookToBook = true, searchBillingCycle = 30, noOfSearch = 1000, minNoOfBookings = 2,
            penaltyAmount = 12.5, enableBookingCharge = true, bookingBillingCycle = 7,
            commissionBookingRange = new[] { new { bookingStartRange = 1, bookingEndRange = 10, commissionAmount = 1.5 }, new { bookingStartRange = 11, bookingEndRange = 20, commissionAmount = 1.25 } }
        });
        var id = (await admin.Post("/api/xmloutcommissionsettings/list")).Rows().Single(r => r.GetProperty("agencyId").GetInt32() == 77).GetProperty("commissionId").GetInt64();
        var read = (await admin.Post($"/api/xmloutcommissionsettings/{id}")).Data();
        Assert.Equal(12.5, read.GetProperty("penaltyAmount").GetDouble());
        Assert.Equal("Kuwait City", read.GetProperty("branchName").GetString());
        Assert.Equal("Xml Partner", read.GetProperty("agencyName").GetString());
        Assert.Equal(new[] { 1.5, 1.25 }, read.GetProperty("commissionBookingRange").EnumerateArray().Select(r => r.GetProperty("commissionAmount").GetDouble()));

        // Unticked look-to-book and booking charge: their fields are saved as 0 and one zero range replaces the grid.
        await admin.Post("/api/xmloutcommissionsettings/save", new
        {
            commissionId = id, iataBranchId = 1, agencyId = 77, enableLookToBook = false, searchBillingCycle = 30, penaltyAmount = 3,
            enableBookingCharge = false, bookingBillingCycle = 7, isActive = true,
            commissionBookingRange = new[] { new { bookingStartRange = 1, bookingEndRange = 10, commissionAmount = 1.5 } }
        });
        // Traced through, the update sent search cycle 30, penalty 3, booking cycle 7 and a range
        // of 1 to 10. All of them read back as 0, with a single range whose end is 0.
        read = (await admin.Post($"/api/xmloutcommissionsettings/{id}")).Data();
        Assert.Equal(0, read.GetProperty("searchBillingCycle").GetInt32());
        Assert.Equal(0, read.GetProperty("penaltyAmount").GetDouble());
        Assert.Equal(0, read.GetProperty("bookingBillingCycle").GetInt32());
        Assert.Equal(0, read.GetProperty("commissionBookingRange").EnumerateArray().Single().GetProperty("bookingEndRange").GetInt32());

        Assert.Equal("Toggled", (await admin.Post($"/api/xmloutcommissionsettings/{id}/toggle")).Message());
        Assert.False((await admin.Post($"/api/xmloutcommissionsettings/{id}")).Data().GetProperty("isActive").GetBoolean());
        // Toggling id 0 fails.
        Assert.Equal("Toggle failed", (await admin.Post("/api/xmloutcommissionsettings/0/toggle")).Failure());
    }

    [Fact]
    public async Task Insurance_plan_codes_save_per_country_read_and_delete()
    {
        var admin = await _factory.SignIn();
        // One save with two codes for KW gives one row per code, each created by "admin".
        Assert.Equal("Saved", (await admin.Post("/api/insuranceplanconfiguration/save", new { country = "KW", lstInsuranceCode = new[] { "A1", "B2" }, isActive = true })).Message());
        var rows = (await admin.Post("/api/insuranceplanconfiguration/list")).Rows().Where(r => r.GetProperty("country").GetString() == "KW").ToList();
        Assert.Equal(new[] { "A1", "B2" }, rows.Select(r => r.GetProperty("insuranceCode").GetString()));
        Assert.All(rows, r => Assert.Equal("admin", r.GetProperty("createdBy").GetString()));
        var first = rows[0].GetProperty("id").GetInt32();
        // A read by one row's id returns a list, here of two rows, rather than a single object.
        Assert.Equal(2, (await admin.Post($"/api/insuranceplanconfiguration/{first}")).Rows().Count);

        // The update changes row first to code C3 and sets it inactive. After that row is deleted,
        // the KW list holds B2 alone, so the update neither added rows nor touched the other code.
        await admin.Post("/api/insuranceplanconfiguration/save", new { id = first, country = "KW", lstInsuranceCode = new[] { "C3" }, isActive = false });
        var edited = (await admin.Post($"/api/insuranceplanconfiguration/{first}")).Rows().Single(r => r.GetProperty("id").GetInt32() == first);
        Assert.Equal("C3", edited.GetProperty("insuranceCode").GetString());
        Assert.False(edited.GetProperty("isActive").GetBoolean());
        Assert.Equal("Deleted", (await admin.Post($"/api/insuranceplanconfiguration/{first}/delete")).Message());
        Assert.Equal(new[] { "B2" }, (await admin.Post("/api/insuranceplanconfiguration/list")).Rows().Where(r => r.GetProperty("country").GetString() == "KW").Select(r => r.GetProperty("insuranceCode").GetString()));
        // A blank country fails the save, and id 0 fails the delete.
        Assert.Equal("Save failed", (await admin.Post("/api/insuranceplanconfiguration/save", new { country = " ", lstInsuranceCode = new[] { "X" } })).Failure());
        Assert.Equal("Delete failed", (await admin.Post("/api/insuranceplanconfiguration/0/delete")).Failure());
    }

    [Fact]
    public async Task Transit_visa_notice_save_read_disable_and_delete()
    {
        var admin = await _factory.SignIn();
        // The save returns the new id. Branch 0 reads back with the branch name "All", and the end
        // date string reads back as a DateTime at midnight.
        var id = (await admin.Post("/api/transitvisaconfigsettings/save", new
        {
            apiId = 1, transactionTypeId = 1, originCode = "KWI", destinationCode = "LHR", iataBranchId = 0, airlineCode = "KU",
            sourceCountry = "KW", destCountry = "GB", allAirport = true, fromDate = "2026-01-01", toDate = "2026-12-31", transitMessageEn = "Visa needed"
        })).Data().GetProperty("id").GetInt64();
        var row = (await admin.Post($"/api/transitvisaconfigsettings/{id}")).Data();
        Assert.Equal("Amadeus", row.GetProperty("apiName").GetString());
        Assert.Equal("Flight", row.GetProperty("transactionType").GetString());
        Assert.Equal("All", row.GetProperty("branchName").GetString());
        Assert.Equal("admin", row.GetProperty("userName").GetString());
        Assert.True(row.GetProperty("allAirport").GetBoolean());
        Assert.Equal(new DateTime(2026, 12, 31), row.GetProperty("toDate").GetDateTime());

        // The update sends branch 7 and agency 12, and the read turns them into their seeded
        // names.
        await admin.Post("/api/transitvisaconfigsettings/save", new { id, apiId = 1, originCode = "KWI", destinationCode = "CDG", iataBranchId = 7, agencyId = 12, transitMessageEn = "Changed" });
        row = (await admin.Post($"/api/transitvisaconfigsettings/{id}")).Data();
        Assert.Equal("CDG", row.GetProperty("destinationCode").GetString());
        Assert.Equal("Hawally", row.GetProperty("branchName").GetString());
        Assert.Equal("Gulf Tours", row.GetProperty("agencyName").GetString());
        Assert.Equal("Status toggled", (await admin.Post($"/api/transitvisaconfigsettings/{id}/disable")).Message());
        // After the disable, an onlyActive list leaves the row out, while an unfiltered list still
        // includes it.
        Assert.DoesNotContain((await admin.Post("/api/transitvisaconfigsettings/list", new { onlyActive = true })).Rows(), r => r.GetProperty("id").GetInt64() == id);
        Assert.Contains((await admin.Post("/api/transitvisaconfigsettings/list", new { })).Rows(), r => r.GetProperty("id").GetInt64() == id);
        Assert.Equal("Deleted", (await admin.Post($"/api/transitvisaconfigsettings/{id}/delete")).Message());
        Assert.Equal(JsonValueKind.Null, (await admin.Post($"/api/transitvisaconfigsettings/{id}")).Data().ValueKind);
        // A body with only branch -1 fails the save.
        Assert.Equal("Save failed", (await admin.Post("/api/transitvisaconfigsettings/save", new { iataBranchId = -1 })).Failure());
    }

    [Fact]
    public async Task Flight_combination_flow_save_update_and_disable()
    {
        var admin = await _factory.SignIn();
        // Flags not sent on a save are stored as false, as isNDCLCCEnabled shows after this first
        // save.
        await admin.Post("/api/flightcombinationflowsettings/save", new { isGDSGDSEnabled = true, isLCCNDCEnabled = true, resultCountPerGroup = 5, salesChannel = "B2C-FC" });
        var row = (await admin.Post("/api/flightcombinationflowsettings/list", new { })).Rows().Single(r => r.GetProperty("salesChannel").GetString() == "B2C-FC");
        Assert.True(row.GetProperty("isLCCNDCEnabled").GetBoolean());
        Assert.False(row.GetProperty("isNDCLCCEnabled").GetBoolean());
        var id = row.GetProperty("idCombination").GetInt64();

        // The update sends only isNDCLCCEnabled, and the read shows isGDSGDSEnabled false even
        // though the first save set it true. An update therefore replaces every flag rather than
        // keeping the old ones.
        await admin.Post("/api/flightcombinationflowsettings/save", new { idCombination = id, isNDCLCCEnabled = true, resultCountPerGroup = 7, salesChannel = "B2C-FC" });
        var read = (await admin.Post($"/api/flightcombinationflowsettings/{id}")).Data();
        Assert.Equal(7, read.GetProperty("resultCountPerGroup").GetInt32());
        Assert.False(read.GetProperty("isGDSGDSEnabled").GetBoolean());
        Assert.Equal("Status toggled", (await admin.Post($"/api/flightcombinationflowsettings/{id}/disable")).Message());
        Assert.DoesNotContain((await admin.Post("/api/flightcombinationflowsettings/list", new { onlyActive = true })).Rows(), r => r.GetProperty("idCombination").GetInt64() == id);
        // After the disable, the onlyActive list drops the row, and disabling id 0 fails.
        Assert.Equal("Disable failed", (await admin.Post("/api/flightcombinationflowsettings/0/disable")).Failure());
    }

    [Fact]
    public async Task Passive_segment_rule_tidies_lists_filters_by_type_and_deletes()
    {
        var admin = await _factory.SignIn();
        // The airline list " KU, ,EK ,," is stored as "KU,EK": each entry is trimmed and the empty
        // ones are dropped. "1, 2" becomes "1,2" in the same way. Supplier 3 and GDS 1 are listed
        // by their API names.
        Assert.Equal("Saved", (await admin.Post("/api/passivesegmentrule/save", new
        {
            tittle = "PS-1", transactionTypeId = 1, supplier = 3, passiveSegmentGDS = 1, airlines = " KU, ,EK ,,", salesChanelIDs = "1, 2"
        })).Message());
        var row = (await admin.Post("/api/passivesegmentrule/list", new { transactionTypeId = 1 })).Rows().Single(r => r.GetProperty("tittle").GetString() == "PS-1");
        Assert.Equal("KU,EK", row.GetProperty("airlines").GetString());
        Assert.Equal("1,2", row.GetProperty("salesChanelIDs").GetString());
        Assert.Equal("Sabre", row.GetProperty("supplierApi").GetString());
        Assert.Equal("Amadeus", row.GetProperty("passiveSegmentGDSApi").GetString());
        // Filtered by type 2, the type-1 rule does not appear.
        Assert.DoesNotContain((await admin.Post("/api/passivesegmentrule/list", new { transactionTypeId = 2 })).Rows(), r => r.GetProperty("tittle").GetString() == "PS-1");
        var id = row.GetProperty("passiveSegmentRuleId").GetInt64();

        await admin.Post("/api/passivesegmentrule/save", new { passiveSegmentRuleId = id, tittle = "PS-1b", transactionTypeId = 1, supplier = 1, passiveSegmentGDS = 3 });
        Assert.Equal("PS-1b", (await admin.Post($"/api/passivesegmentrule/{id}")).Data().GetProperty("tittle").GetString());
        Assert.Equal("Deleted", (await admin.Post($"/api/passivesegmentrule/{id}/delete")).Message());
        Assert.Equal(JsonValueKind.Null, (await admin.Post($"/api/passivesegmentrule/{id}")).Data().ValueKind);
        // Supplier 0 fails the save.
        Assert.Equal("Save failed", (await admin.Post("/api/passivesegmentrule/save", new { tittle = "x", transactionTypeId = 1, supplier = 0, passiveSegmentGDS = 1 })).Failure());
    }

    [Fact]
    public async Task Pos_airline_wise_save_read_feature_toggle_and_delete()
    {
        var admin = await _factory.SignIn();
        // The airline route stores an airline-wise row whatever the body says; meta type 1000 is stored as 0.
        await admin.Post("/api/posmanagementairline/save", new { metaTypeId = 1000, apiId = 1, hapId = 0, countryCode = "KW", isDefaultHap = 1, airlineCode = "KU-POS", salesChanelID = 2, isIpWise = true });
        // isIpWise reads false even though true was sent, and the row stays out of the IP-wise
        // list.
        var row = (await admin.Post("/api/posmanagementairline/list")).Rows().Single(r => r.GetProperty("airlineCode").GetString() == "KU-POS");
        Assert.False(row.GetProperty("isIpWise").GetBoolean());
        Assert.Equal(0, row.GetProperty("metaTypeId").GetInt32());
        Assert.Equal("Amadeus", row.GetProperty("apiName").GetString());
        Assert.Equal("Kuwait", row.GetProperty("countryName").GetString());
        Assert.DoesNotContain((await admin.Post("/api/posmanagementip/list")).Rows(), r => r.GetProperty("airlineCode").GetString() == "KU-POS");
        var id = row.GetProperty("posId").GetInt32();

        // The update switches the row to country SA, whose name comes from the seeded country
        // rows.
        await admin.Post("/api/posmanagementairline/save", new { posId = id, metaTypeId = 2, apiId = 3, countryCode = "SA", airlineCode = "KU-POS" });
        var read = (await admin.Post($"/api/posmanagementairline/{id}")).Data();
        Assert.Equal("SA", read.GetProperty("countryCode").GetString());
        Assert.Equal("Saudi Arabia", read.GetProperty("countryName").GetString());
        // togglefeature takes no id, yet afterwards this row reads inactive.
        Assert.Equal("Toggled", (await admin.Post("/api/posmanagementairline/togglefeature")).Message());
        Assert.False((await admin.Post($"/api/posmanagementairline/{id}")).Data().GetProperty("isActive").GetBoolean());
        Assert.Equal("Deleted", (await admin.Post($"/api/posmanagementairline/{id}/delete")).Message());
        // A second delete of the same id fails.
        Assert.Equal("Delete failed", (await admin.Post($"/api/posmanagementairline/{id}/delete")).Failure());
    }

    [Fact]
    public async Task Pos_ip_wise_needs_an_api_unless_default_hap()
    {
        var admin = await _factory.SignIn();
        // API 0 is refused unless isDefaultHap is 1. The list below is exactly QA then BH, in save
        // order, and every row is marked isIpWise.
        Assert.Equal("Save failed", (await admin.Post("/api/posmanagementip/save", new { metaTypeId = 3, apiId = 0, isDefaultHap = 0, countryCode = "QA" })).Failure());
        await admin.Post("/api/posmanagementip/save", new { metaTypeId = 3, apiId = 0, isDefaultHap = 1, countryCode = "QA" });
        await admin.Post("/api/posmanagementip/save", new { metaTypeId = 3, apiId = 3, isDefaultHap = 0, countryCode = "BH" });
        var rows = (await admin.Post("/api/posmanagementip/list")).Rows();
        Assert.Equal(new[] { "QA", "BH" }, rows.Select(r => r.GetProperty("countryCode").GetString()));
        Assert.All(rows, r => Assert.True(r.GetProperty("isIpWise").GetBoolean()));

        // togglefeature switches off every IP-wise row, as Assert.All checks.
        Assert.Equal("Toggled", (await admin.Post("/api/posmanagementip/togglefeature")).Message());
        Assert.All((await admin.Post("/api/posmanagementip/list")).Rows(), r => Assert.False(r.GetProperty("isActive").GetBoolean()));
        var id = rows[0].GetProperty("posId").GetInt32();
        // Deleting the first row leaves one.
        Assert.Equal("Deleted", (await admin.Post($"/api/posmanagementip/{id}/delete")).Message());
        Assert.Single((await admin.Post("/api/posmanagementip/list")).Rows());
    }

    [Fact]
    public async Task Supplier_credentials_key_picker_save_read_pccs_and_toggle()
    {
        var admin = await _factory.SignIn();
        // The key picker offers UserName, Password and Url for API 1 in that order; an unknown API
        // gives an empty list.
        Assert.Equal(new[] { "UserName", "Password", "Url" }, (await admin.Post("/api/suppliercredentials/keys/1")).Rows().Select(k => k.GetProperty("value").GetString()));
        Assert.Empty((await admin.Post("/api/suppliercredentials/keys/99")).Rows());

        // branches [1,2,1] repeats branch 1. The list shows two names and the read shows two
        // branches, so duplicates collapse. The token pair is sent alongside UserName.
        var hap = (await admin.Post("/api/suppliercredentials/save", new
        {
            apiId = 3, companyId = 2, credentialName = "SAB-CRED", branches = new[] { 1, 2, 1 },
            keyValues = new[] { new { id = 0, key = "UserName", value = "s1", flag = 0 }, new { id = 0, key = "token", value = "t", flag = 0 } }
        })).Data().GetProperty("id").GetInt32();
        var item = (await admin.Post("/api/suppliercredentials/list", new { })).Rows().Single(r => r.GetProperty("hapId").GetInt32() == hap);
        Assert.Equal("SAB-CRED", item.GetProperty("credentialName").GetString());
        Assert.Equal("Flight", item.GetProperty("transactionType").GetString());
        Assert.Equal("Kuwait City, Salmiya", item.GetProperty("branchName").GetString());

        var detail = (await admin.Post($"/api/suppliercredentials/{hap}")).Data();
        Assert.Equal(2, detail.GetProperty("companyId").GetInt32());
        // The token key is kept out of the editable list.
        Assert.Equal("UserName", detail.GetProperty("keyValues").EnumerateArray().Single().GetProperty("key").GetString());
        Assert.Equal(new[] { 1, 2 }, detail.GetProperty("branches").EnumerateArray().Select(b => b.GetProperty("branchId").GetInt32()));
        Assert.Equal(new[] { "Kuwait City", "Salmiya" }, detail.GetProperty("branches").EnumerateArray().Select(b => b.GetProperty("branchName").GetString()));
        // pccs lists the set by its credential name under type 1 and API 3, and lists nothing
        // under type 2.
        Assert.Contains((await admin.Post("/api/suppliercredentials/pccs", new { transactionTypeId = 1, apiId = 3 })).Rows(), p => p.GetProperty("pccName").GetString() == "SAB-CRED");
        Assert.Empty((await admin.Post("/api/suppliercredentials/pccs", new { transactionTypeId = 2, apiId = 3 })).Rows());

        Assert.Equal("Status toggled", (await admin.Post($"/api/suppliercredentials/{hap}/toggleactive")).Message());
        // Filtered by type 1 and its own hapId, the toggled set reads inactive.
        Assert.False((await admin.Post("/api/suppliercredentials/list", new { transactionTypeId = 1, hapId = hap })).Rows().Single().GetProperty("isActive").GetBoolean());
    }

    [Fact]
    public async Task Supplier_credentials_refuse_missing_fields_and_unknown_sets()
    {
        var admin = await _factory.SignIn();
        // These calls use PostAsJsonAsync directly so that the HTTP status can be checked. An
        // empty credential name and an empty branch list are both answered with 400.
        var response = await admin.PostAsJsonAsync("/api/suppliercredentials/save", new { apiId = 3, companyId = 2, credentialName = "", branches = new[] { 1 } });
        Assert.Equal(HttpStatusCode.BadRequest, response.StatusCode);
        response = await admin.PostAsJsonAsync("/api/suppliercredentials/save", new { apiId = 3, companyId = 2, credentialName = "X", branches = Array.Empty<int>() });
        Assert.Equal(HttpStatusCode.BadRequest, response.StatusCode);
        var missing = await admin.Post("/api/suppliercredentials/9999");
        // An unknown id gives a body whose code is the string "404".
        Assert.Equal("404", missing.GetProperty("code").GetString());
        // Toggling id 0 fails, with the id in the message.
        Assert.Equal("Failed to toggle 0", (await admin.Post("/api/suppliercredentials/0/toggleactive")).Failure());
    }

    [Fact]
    public async Task Supplier_activation_grid_marks_saved_channels()
    {
        var admin = await _factory.SignIn();
        // Two credential sets are saved on branch 71, one on flight API 1 and one on hotel API 2.
        // The channel picker lists channels 1 and 2, but not 4.
        var hap = (await admin.Post("/api/suppliercredentials/save", new { apiId = 1, companyId = 2, credentialName = "ACT-1", branches = new[] { 71 } })).Data().GetProperty("id").GetInt32();
        await admin.Post("/api/suppliercredentials/save", new { apiId = 2, companyId = 2, credentialName = "ACT-HOTEL", branches = new[] { 71 } });
        Assert.Equal(new[] { 1, 2 }, (await admin.Post("/api/supplieractivation/channels")).Rows().Select(c => c.GetProperty("salesChanelID").GetInt32()));

        // The save gives channel 2 before channel 1. The load shows false then true, so channels
        // come back in channel order, 1 then 2, not the order sent. Property type 1 keeps only the
        // flight set in the grid.
        Assert.Equal("Saved", (await admin.Post("/api/supplieractivation/save", new
        {
            propertyType = 1, branchId = 71,
            rows = new[] { new { hapId = hap, chanels = new[] { new { chanelID = 2, isActive = true }, new { chanelID = 1, isActive = false } } } }
        })).Message());
        var grid = (await admin.Post("/api/supplieractivation/load", new { propertyType = 1, branchId = 71 })).Data();
        var row = grid.GetProperty("rows").EnumerateArray().Single();
        Assert.Equal("ACT-1", row.GetProperty("credentialName").GetString());
        Assert.Equal(new[] { false, true }, row.GetProperty("chanels").EnumerateArray().Select(c => c.GetProperty("isActive").GetBoolean()));

        // Without a branch the grid keeps its columns but has no rows.
        grid = (await admin.Post("/api/supplieractivation/load", new { propertyType = 1, branchId = 0 })).Data();
        Assert.Equal(2, grid.GetProperty("channels").GetArrayLength());
        Assert.Equal(0, grid.GetProperty("rows").GetArrayLength());
        var response = await admin.PostAsJsonAsync("/api/supplieractivation/save", new { propertyType = 0, branchId = 71, rows = new[] { new { hapId = hap } } });
        // Property type 0 is answered with 400.
        Assert.Equal(HttpStatusCode.BadRequest, response.StatusCode);
    }

    [Fact]
    public async Task Supplier_configuration_replaces_the_scope_mappings()
    {
        var admin = await _factory.SignIn();
        Assert.DoesNotContain((await admin.Post("/api/supplierconfiguration/channels")).Rows(), c => c.GetProperty("salesChanelID").GetInt32() == 4);
        // Saving property type 2 and branch 81 with hap 5 active on two channels gives two
        // mappings.
        await admin.Post("/api/supplierconfiguration/save", new
        {
            propertyType = 2, branchId = 81,
            items = new[] { new { hapId = 5, chanels = new[] { new { chanelID = 1, isActive = true }, new { chanelID = 2, isActive = true } } } }
        });
        Assert.Equal(2, (await admin.Post("/api/supplierconfiguration/mappings", new { propertyType = 2, branchId = 81 })).Rows().Count);
        // The second save, for the same scope, names hap 6 with only channel 2 active. One mapping
        // remains, hap 6 on channel 2, so a save replaces all of the scope's mappings and stores
        // only the active channels.
        await admin.Post("/api/supplierconfiguration/save", new
        {
            propertyType = 2, branchId = 81,
            items = new[] { new { hapId = 6, chanels = new[] { new { chanelID = 2, isActive = true }, new { chanelID = 1, isActive = false } } } }
        });
        var row = (await admin.Post("/api/supplierconfiguration/mappings", new { propertyType = 2, branchId = 81 })).Rows().Single();
        Assert.Equal(6, row.GetProperty("hapId").GetInt32());
        Assert.Equal(2, row.GetProperty("salesChanelID").GetInt32());
        // Branch 0 fails the save.
        Assert.Equal("Save failed", (await admin.Post("/api/supplierconfiguration/save", new { propertyType = 2, branchId = 0 })).Failure());
    }

    [Fact]
    public async Task Supplier_features_save_per_type_and_api_and_read()
    {
        var admin = await _factory.SignIn();
        // Two saves for type 1 and API 3, where the second sends only paidMeal. One row remains,
        // with paidMeal true and paidSeat false, so the second save overwrites the first rather
        // than merging with it.
        await admin.Post("/api/supplierfeatures/save", new { transactionTypeId = 1, apiId = 3, searchTicket = true, paidSeat = true });
        await admin.Post("/api/supplierfeatures/save", new { transactionTypeId = 1, apiId = 3, paidMeal = true });
        var row = (await admin.Post("/api/supplierfeatures/list")).Rows().Single(r => r.GetProperty("apiId").GetInt32() == 3);
        Assert.Equal("Sabre", row.GetProperty("apiName").GetString());
        Assert.True(row.GetProperty("paidMeal").GetBoolean());
        Assert.False(row.GetProperty("paidSeat").GetBoolean());
        var id = row.GetProperty("supplierFeatureID").GetInt32();
        Assert.Equal("Flight", (await admin.Post($"/api/supplierfeatures/{id}")).Data().GetProperty("transactionType").GetString());
        // A read by id shows the type name Flight, and a save with type 0 fails.
        Assert.Equal("Save failed", (await admin.Post("/api/supplierfeatures/save", new { transactionTypeId = 0, apiId = 3 })).Failure());
    }
}
