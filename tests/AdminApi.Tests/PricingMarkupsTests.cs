/*
 * Pricing, markups: additional service (meal, baggage, seat) markups, destination markups with their
 * criteria, general markups, hotel cancellation policy markups and supplier markups with their
 * supplier lists, each saved, read, edited, switched off and deleted through the API, and the rules
 * they rest on (required fields, the composed markup strings, criteria and supplier lists).
 */
namespace AdminApi.Tests;

/// <summary>
/// xUnit shares one AdminApiFactory across every test in this class. The Single and Empty list
/// checks rely on each kind of markup being saved by only one test here.
/// </summary>
public class PricingMarkupsTests : IClassFixture<AdminApiFactory>
{
    private readonly AdminApiFactory _factory;

    public PricingMarkupsTests(AdminApiFactory factory)
    {
        _factory = factory;
        // The seed reruns before each test and uses INSERT OR IGNORE. Here branch 1 is named
        // 'Kuwait City', and agency 5, 'Blue Sky', belongs to it. The APICredentials row links
        // HapId 4 and API 3 to the value 'Sabre KWI', which the supplier markup test reads back as
        // hapCredentialName.
        _factory.Database.RunScript("""
            INSERT OR IGNORE INTO DiscountCriteria (CriteriaID, CriteriaName, TransactionTypeId) VALUES (1, 'Mark Up', 1), (2, 'Mark Down', 1), (3, 'Commission', 2);
            INSERT OR IGNORE INTO SearchModuleType (SearchModuleTypeId, SearchModuleTypeName) VALUES (1, 'Flight Search');
            INSERT OR IGNORE INTO IATABranches (IATABranchId, BranchName) VALUES (1, 'Kuwait City');
            INSERT OR IGNORE INTO AgencyDetails (AgencyId, AgencyName, IATABranchId) VALUES (5, 'Blue Sky', 1);
            INSERT OR IGNORE INTO APIMaster (APIId, APIName, TransactionTypeId) VALUES (2, 'Hotelbeds', 3), (3, 'Sabre', 1);
            INSERT OR IGNORE INTO TransactionType (Id, TransactionTypeId, TransactionType) VALUES (1, 1, 'Flight');
            INSERT OR IGNORE INTO APICredentials (id, HapId, APIId, Key, Value) VALUES (1, 4, 3, 'Credential Name', 'Sabre KWI');
            """);
    }

    [Fact]
    public async Task Additional_service_markup_save_read_edit_toggle_and_delete()
    {
        var admin = await _factory.SignIn();
        // seatDetails holds child rows that are saved with the header, and the read returns them
        // in the order they were sent.
        var saved = await admin.Post("/api/additionalservicemarkup/save", new
        {
            apiID = 3, airlineCode = "KU", mealsMarkup = 2, baggageMarkup = 4.5, salesChanels = "B2C", isActive = true,
            seatDetails = new[] { new { seat = "A", markup = 1.5 }, new { seat = "W", markup = 2.0 } }
        });
        Assert.Equal("Saved successfully", saved.Succeeded().Message());
        var id = saved.Succeeded().Id();
        var header = (await admin.Post($"/api/additionalservicemarkup/{id}")).Succeeded().Data();
        var seats = header.GetProperty("seatDetails").EnumerateArray().ToList();
        Assert.Equal(new[] { "A", "W" }, seats.Select(s => s.GetProperty("seat").GetString()));
        Assert.Equal(1.5, seats[0].GetProperty("markup").GetDouble());
        // The request sends salesChanels, and the read returns the same value as salesChanel.
        Assert.Equal(("KU", 2.0, 4.5, "B2C"), (header.GetProperty("airlineCode").GetString(), header.GetProperty("mealsMarkup").GetDouble(),
            header.GetProperty("baggageMarkup").GetDouble(), header.GetProperty("salesChanel").GetString()));
        // No branch was sent, yet the list row names 'Kuwait City', the seeded branch 1.
        var listed = (await admin.Post("/api/additionalservicemarkup/list")).Succeeded().Rows().Single();
        Assert.Equal(("Sabre", "Kuwait City", "KU"), (listed.GetProperty("apiName").GetString(), listed.GetProperty("branchName").GetString(), listed.GetProperty("airlineCode").GetString()));

        // An edit with seat rows replaces them.
        await admin.Post("/api/additionalservicemarkup/save", new { additionalServiceMarkupID = id, apiID = 3, airlineCode = "EK", isActive = true, seatDetails = new[] { new { seat = "X", markup = 3.0 } } });
        header = (await admin.Post($"/api/additionalservicemarkup/{id}")).Succeeded().Data();
        Assert.Equal("X", header.GetProperty("seatDetails").EnumerateArray().Single().GetProperty("seat").GetString());
        Assert.Equal("EK", header.GetProperty("airlineCode").GetString());

        // The toggled markup stays in the unfiltered list with isActive false. Only the delete
        // removes it, after which the read fails with "404".
        Assert.Equal("Toggled", (await admin.Post($"/api/additionalservicemarkup/{id}/toggleactive")).Succeeded().Message());
        Assert.False((await admin.Post("/api/additionalservicemarkup/list")).Succeeded().Rows().Single().GetProperty("isActive").GetBoolean());
        Assert.Equal("Deleted", (await admin.Delete($"/api/additionalservicemarkup/{id}")).Succeeded().Message());
        Assert.Empty((await admin.Post("/api/additionalservicemarkup/list")).Succeeded().Rows());
        Assert.Equal("404", (await admin.Post($"/api/additionalservicemarkup/{id}")).Failure("code"));
        // apiID 0 counts as no API at all.
        Assert.Equal("API is required", (await admin.Post("/api/additionalservicemarkup/save", new { apiID = 0 })).Failure());
    }

    [Fact]
    public async Task Destination_markup_save_with_criteria_list_edit_toggle_and_delete()
    {
        var admin = await _factory.SignIn();
        // criteria/1 returns only the criteria seeded for transaction type 1, 'Mark Up' and 'Mark
        // Down', and leaves out 'Commission', which is type 2.
        Assert.Equal(new[] { "Mark Up", "Mark Down" }, (await admin.Post("/api/destinationmarkup/criteria/1")).Succeeded().Rows().Select(c => c.GetProperty("criteriaName").GetString()));
        Assert.Equal("Flight Search", (await admin.Post("/api/destinationmarkup/lookups")).Succeeded().Data().GetProperty("searchModuleTypes")[0].GetProperty("searchModuleTypeName").GetString());

        // Criteria ids of 0 and repeats are skipped.
        var id = (await admin.Post("/api/destinationmarkup/save", new
        {
            name = "Gulf markup", transactionTypeId = 1, apiId = 2, originCode = "KWI", destinationCode = "DXB", discount = "3$", criteriaIds = new[] { 2, 0, 1, 2 }
        })).Succeeded().Id();
        var detail = (await admin.Post($"/api/destinationmarkup/{id}")).Succeeded().Data();
        Assert.Equal("2,1", detail.GetProperty("lsCriterias").GetString());
        Assert.Equal("DXB", detail.GetProperty("destinationCode").GetString());
        // apiName comes from the seeded API 2, 'Hotelbeds', and the list's branchName is 'Kuwait
        // City' even though no branch was sent.
        Assert.Equal("Hotelbeds", detail.GetProperty("apiName").GetString());
        var listed = (await admin.Post("/api/destinationmarkup/list", new { transactionTypeId = 1 })).Succeeded().Rows().Single();
        Assert.Equal(("Gulf markup", "Flight", "Kuwait City"), (listed.GetProperty("name").GetString(), listed.GetProperty("transactionType").GetString(), listed.GetProperty("branchName").GetString()));

        // An edit with no criteria clears them.
        Assert.Equal("Updated successfully", (await admin.Post("/api/destinationmarkup/save", new { discountId = id, name = "Gulf markup 2", transactionTypeId = 1, apiId = 2 })).Succeeded().Message());
        detail = (await admin.Post($"/api/destinationmarkup/{id}")).Succeeded().Data();
        Assert.Equal("Gulf markup 2", detail.GetProperty("name").GetString());
        // After the edit without criteriaIds, lsCriterias reads back as JSON null, not as an empty
        // string.
        Assert.Equal(System.Text.Json.JsonValueKind.Null, detail.GetProperty("lsCriterias").ValueKind);

        await admin.Post($"/api/destinationmarkup/{id}/toggleactive");
        Assert.False((await admin.Post($"/api/destinationmarkup/{id}")).Succeeded().Data().GetProperty("isActive").GetBoolean());
        // Neither the toggle's nor the delete's answer is checked; the read shows the toggle took
        // effect, and the empty unfiltered list shows the delete did.
        await admin.Delete($"/api/destinationmarkup/{id}");
        Assert.Empty((await admin.Post("/api/destinationmarkup/list", new { })).Succeeded().Rows());
        // A name made of a single space counts as missing.
        Assert.Equal("Name is required", (await admin.Post("/api/destinationmarkup/save", new { name = " ", transactionTypeId = 1, apiId = 2 })).Failure());
        Assert.Equal("API is required", (await admin.Post("/api/destinationmarkup/save", new { name = "x", transactionTypeId = 1 })).Failure());
    }

    [Fact]
    public async Task General_markup_save_list_edit_toggle_and_delete()
    {
        var admin = await _factory.SignIn();
        // The list's markup string is built from perPersonMarkup 10 with "$" (because
        // perPersonIsPercentage is false), then baseFareVal 2.5 as "2.5%", then taxType1Val 1 as
        // "JN-1%", with WO and YQ at "0%". The list's perPersonMarkup column shows netMarkup 5 as
        // "5%", and cabinType reads "All" although none was sent.
        var id = (await admin.Post("/api/generalmarkup/save", new
        {
            name = "All flights", transactionTypeId = 1, subPropertyId = 2, apiId = 3, netMarkup = 5, perPersonMarkup = 10, perPersonIsPercentage = false,
            isDetailedView = true, baseFareVal = 2.5, taxType1Val = 1
        })).Succeeded().Id();
        var row = (await admin.Post("/api/generalmarkup/list", new { apiId = 3 })).Succeeded().Rows().Single();
        Assert.Equal("10$,2.5%,JN-1%,WO-0%,YQ-0%", row.GetProperty("markup").GetString());
        Assert.Equal("5%", row.GetProperty("perPersonMarkup").GetString());
        Assert.Equal(2, row.GetProperty("subPropertyId").GetInt32());
        Assert.Equal("All", row.GetProperty("cabinType").GetString());
        Assert.Equal(("Flight", "Sabre"), (row.GetProperty("propType").GetString(), row.GetProperty("apiName").GetString()));

        // Without the detailed view only the per-person amount is kept.
        await admin.Post("/api/generalmarkup/save", new { markupId = id, name = "All flights v2", transactionTypeId = 1, apiId = 3, perPersonMarkup = 4, baseFareVal = 9, netMarkup = 6, netMarkupIsPercentage = false });
        var detail = (await admin.Post($"/api/generalmarkup/{id}")).Succeeded().Data();
        // In this edit, perPersonMarkup 4 is shown as "4%" because perPersonIsPercentage was not
        // sent, and baseFareVal 9 becomes "0%". netMarkup 6 with netMarkupIsPercentage false gives
        // "6$".
        Assert.Equal("4%,0%,JN-0%,WO-0%,YQ-0%", detail.GetProperty("markup").GetString());
        Assert.Equal("6$", detail.GetProperty("perPersonMarkup").GetString());

        // Two toggles bring the markup back to active. After the delete, a toggle of the same id
        // fails with "Failed to toggle markup".
        await admin.Post($"/api/generalmarkup/{id}/toggleactive");
        Assert.False((await admin.Post($"/api/generalmarkup/{id}")).Succeeded().Data().GetProperty("isActive").GetBoolean());
        await admin.Post($"/api/generalmarkup/{id}/toggleactive");
        Assert.True((await admin.Post($"/api/generalmarkup/{id}")).Succeeded().Data().GetProperty("isActive").GetBoolean());
        Assert.Equal("Deleted", (await admin.Delete($"/api/generalmarkup/{id}")).Succeeded().Message());
        Assert.Equal("Failed to toggle markup", (await admin.Post($"/api/generalmarkup/{id}/toggleactive")).Failure());
        // A save without transactionTypeId fails with "Property is required".
        Assert.Equal("Property is required", (await admin.Post("/api/generalmarkup/save", new { apiId = 3 })).Failure());
    }

    [Fact]
    public async Task Hotel_cancellation_policy_markup_save_list_edit_toggle_and_delete()
    {
        var admin = await _factory.SignIn();
        // The list shows markup 7.5 as "7.5%" when isPercentage is not sent. No branch was sent,
        // yet branchId 1 and 'Kuwait City' match the branch seeded for agency 5.
        var id = (await admin.Post("/api/hotelcancellationpolicymarkup/save", new { agencyId = 5, apiId = 2, markup = 7.5, salesChannel = "B2C" })).Succeeded().Id();
        var row = (await admin.Post("/api/hotelcancellationpolicymarkup/list")).Succeeded().Rows().Single();
        Assert.Equal("7.5%", row.GetProperty("markupString").GetString());
        Assert.Equal(1, row.GetProperty("branchId").GetInt32());
        Assert.Equal(("Kuwait City", "Blue Sky", "Hotelbeds"), (row.GetProperty("iataBranchName").GetString(), row.GetProperty("agencyName").GetString(), row.GetProperty("apiName").GetString()));
        Assert.Equal("admin", row.GetProperty("createdBy").GetString());

        // This edit sends neither agencyId nor salesChannel; the read checks only markup 10 and
        // isPercentage false.
        await admin.Post("/api/hotelcancellationpolicymarkup/save", new { markupId = id, apiId = 2, markup = 10, isPercentage = false });
        var detail = (await admin.Post($"/api/hotelcancellationpolicymarkup/{id}")).Succeeded().Data();
        Assert.Equal(10, detail.GetProperty("markup").GetDouble());
        Assert.False(detail.GetProperty("isPercentage").GetBoolean());
        await admin.Post($"/api/hotelcancellationpolicymarkup/{id}/toggleactive");
        Assert.False((await admin.Post($"/api/hotelcancellationpolicymarkup/{id}")).Succeeded().Data().GetProperty("isActive").GetBoolean());

        await admin.Delete($"/api/hotelcancellationpolicymarkup/{id}");
        Assert.Empty((await admin.Post("/api/hotelcancellationpolicymarkup/list")).Succeeded().Rows());
        // A second delete of the same id fails with "Failed to delete markup", and a save with no
        // apiId fails with "API is required".
        Assert.Equal("Failed to delete markup", (await admin.Delete($"/api/hotelcancellationpolicymarkup/{id}")).Failure());
        Assert.Equal("API is required", (await admin.Post("/api/hotelcancellationpolicymarkup/save", new { markup = 1 })).Failure());
    }

    [Fact]
    public async Task Supplier_markup_saves_one_row_per_supplier_and_reads_them_back_together()
    {
        var admin = await _factory.SignIn();
        // supplierIncluded "1S, 1A,1S" is trimmed and de-duplicated to 1S and 1A, and each
        // supplier gets its own row. The list shows them as one row whose code is "1S,1A" and
        // whose markupIds holds both ids. netMarkup 4 and perPersonMarkup 5 come back as "4%" and
        // "5%".
        var saved = await admin.Post("/api/suppliermarkup/save", new
        {
            name = "GDS suppliers", transactionTypeId = 1, apiid = 3, hapId = 4, supplierIncluded = "1S, 1A,1S", netMarkup = 4, perPersonMarkup = 5, isGeneralMarkupExcluded = true
        });
        Assert.Equal("Saved successfully", saved.Succeeded().Message());
        var row = (await admin.Post("/api/suppliermarkup/list", new { apiId = 3 })).Succeeded().Rows().Single();
        Assert.Equal("1S,1A", row.GetProperty("code").GetString());
        Assert.Equal("4%", row.GetProperty("markUp").GetString());
        Assert.Equal("5%", row.GetProperty("perPersonMarkup").GetString());
        Assert.True(row.GetProperty("isGeneralMarkupExcluded").GetBoolean());
        Assert.Equal(("Sabre", "Flight", "Kuwait City", "Sabre KWI"), (row.GetProperty("apiName").GetString(), row.GetProperty("transactionType").GetString(),
            row.GetProperty("iataBranchName").GetString(), row.GetProperty("hapCredentialName").GetString()));
        var ids = row.GetProperty("markupIds").GetString()!.Split(',').Select(long.Parse).ToArray();
        Assert.Equal(2, ids.Length);

        // Reading the first row by id returns supplierIncluded for the whole group, "1S,1A", along
        // with the same uniqueId as the list row.
        var detail = (await admin.Post($"/api/suppliermarkup/byid?markupId={ids[0]}")).Succeeded().Data();
        Assert.Equal("1S,1A", detail.GetProperty("supplierIncluded").GetString());
        Assert.Equal(row.GetProperty("uniqueId").GetString(), detail.GetProperty("uniqueId").GetString());

        // Saving the markup again under its unique id adds the new supplier and keeps the others.
        await admin.Post("/api/suppliermarkup/save", new { uniqueId = detail.GetProperty("uniqueId").GetString(), name = "GDS suppliers", transactionTypeId = 1, apiid = 3, supplierIncluded = "1S,1G", netMarkup = 6 });
        detail = (await admin.Post($"/api/suppliermarkup/byid?markupId={ids[0]}")).Succeeded().Data();
        Assert.Equal("1S,1A,1G", detail.GetProperty("supplierIncluded").GetString());
        Assert.Equal("6%", detail.GetProperty("markUp").GetString());

        // Toggle and delete take the ids as a list. ids holds only the two rows from the first
        // save, so after the delete, the 1G row added by the second save is the one left in the
        // list.
        await admin.Post("/api/suppliermarkup/toggleactive", new { markupIds = ids });
        Assert.False((await admin.Post($"/api/suppliermarkup/byid?markupId={ids[1]}")).Succeeded().Data().GetProperty("isActive").GetBoolean());
        Assert.Equal("Deleted", (await admin.Post("/api/suppliermarkup/delete", new { markupIds = ids })).Succeeded().Message());
        Assert.Equal("1G", (await admin.Post("/api/suppliermarkup/list", new { })).Succeeded().Rows().Single().GetProperty("code").GetString());
        // A delete with id 0 fails with "Failed to delete markup".
        Assert.Equal("Failed to delete markup", (await admin.Post("/api/suppliermarkup/delete", new { markupIds = new[] { 0 } })).Failure());
    }

    [Fact]
    public async Task Supplier_markup_required_fields()
    {
        var admin = await _factory.SignIn();
        // A supplier list of only spaces, or of spaces and commas, leaves no supplier and fails
        // with "At least one supplier is required".
        Assert.Equal("At least one supplier is required", (await admin.Post("/api/suppliermarkup/save", new { transactionTypeId = 1, apiid = 3, supplierIncluded = " " })).Failure());
        Assert.Equal("At least one supplier is required", (await admin.Post("/api/suppliermarkup/save", new { transactionTypeId = 1, apiid = 3, supplierIncluded = " , ," })).Failure());
        // Without apiid the save fails with "API is required", and reading id 999 gives code
        // "404".
        Assert.Equal("API is required", (await admin.Post("/api/suppliermarkup/save", new { transactionTypeId = 1, supplierIncluded = "1S" })).Failure());
        Assert.Equal("404", (await admin.Post("/api/suppliermarkup/byid?markupId=999")).Failure("code"));
    }
}
