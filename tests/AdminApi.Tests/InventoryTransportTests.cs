/*
 * Offline inventory, transport: suppliers, bus stops, transport companies, transport contracts and
 * their tabs (modalities, stop sales, prices, itineraries, cancellations), each saved, read,
 * switched and deleted through the API, and the save rules they rest on. InventoryHttp holds the
 * supplier set-up the Inventory*Tests classes share.
 */

namespace AdminApi.Tests;

/// <summary>
/// InventoryHttp holds the supplier helpers that other test classes call on their own signed-in
/// clients.
/// </summary>
public static class InventoryHttp
{
    /// <summary>A supplier with every field the supplier save requires.</summary>
    public static object Supplier(string name, string products = "1,3") => new
    {
        supplierCompanyName = name, supplierUserId = name.ToLowerInvariant(), supplierAddress = "Street 1", supplierCity = "Kuwait",
        supplierCountryCode = "KW", supplierTelephone1 = "2220001", supplierMobile = "5550001", contactName = "Ali",
        contactMobileNo = "5550002", contactEmailId = "ali@example.com", productsList = products, supplierCode = "SUP"
    };

    /// <summary>Saves a supplier and returns its id, found by name in the list.</summary>
    public static async Task<long> NewSupplier(this HttpClient client, string name)
    {
        // The save reply carries no id, so the supplier is found again through the list. The
        // companyName filter may return more than one row, and the exact name match then picks the
        // one, failing if two suppliers share the name.
        Assert.True((await client.Post("/api/inventorysuppliers/save", Supplier(name))).Success());
        return (await client.Post("/api/inventorysuppliers/list", new { companyName = name })).Rows()
            .Single(s => s.Str("supplierCompanyName") == name).GetProperty("supplierManagementId").GetInt64();
    }
}

public class InventoryTransportTests : IClassFixture<AdminApiFactory>
{
    private readonly AdminApiFactory _factory;

    public InventoryTransportTests(AdminApiFactory factory) => _factory = factory;

    /// <summary>
    /// Contract builds a valid transport contract. Its default from-date lies before the fixed
    /// to-date, so passing a later from-date breaks that rule, and id 0 means a new contract.
    /// transportCompany is sent as text, unlike the numeric ids.
    /// </summary>
    private static object Contract(string name, long supplier, long id = 0, string transportName = "Coach", string from = "2025-06-01") => new
    {
        transportMasterId = id, transportContractName = name, transportName, transportTypeId = 3, inventorySupplierId = supplier,
        transportCompany = "1", transportCurrency = "KWD", iataBranchId = 1, transportFromDate = from, transportToDate = "2025-09-01",
        transportDesc = "Daily coach", transportRemarks = "Seat belts", packageTypeId = "2", salesChannel = "B2C"
    };

    [Fact]
    public async Task Supplier_is_saved_filtered_toggled_and_deleted()
    {
        var client = await _factory.SignIn();
        var id = await client.NewSupplier("Gulf Coaches");
        var row = (await client.Post($"/api/inventorysuppliers/{id}")).Data();
        // The read returns the contact fields and the product list exactly as saved, with 1,3 as
        // the default product list.
        Assert.Equal("ali@example.com", row.Str("contactEmailId"));
        Assert.Equal("1,3", row.Str("productsList"));
        // Filtering by product 3 finds this supplier because its product list 1,3 contains 3.
        // Filtering by 2, which the list lacks, leaves it out.
        Assert.Contains((await client.Post("/api/inventorysuppliers/list", new { productsList = "3" })).Rows(), s => s.Str("supplierCompanyName") == "Gulf Coaches");
        Assert.DoesNotContain((await client.Post("/api/inventorysuppliers/list", new { productsList = "2" })).Rows(), s => s.Str("supplierCompanyName") == "Gulf Coaches");

        Assert.True((await client.Post($"/api/inventorysuppliers/{id}/toggleactive")).Success());
        // The toggle switches the supplier off, so the onlyActive list drops it. After the delete,
        // the read answers with code 404.
        Assert.DoesNotContain((await client.Post("/api/inventorysuppliers/list", new { onlyActive = true })).Rows(), s => s.Str("supplierCompanyName") == "Gulf Coaches");
        Assert.True((await client.Delete($"/api/inventorysuppliers/{id}")).Success());
        Assert.Equal("404", (await client.Post($"/api/inventorysuppliers/{id}")).Str("code"));
    }

    [Fact]
    public async Task Bus_stop_is_saved_read_toggled_and_deleted()
    {
        var client = await _factory.SignIn();
        // A new bus stop is answered with Saved, and a save carrying busStopId is answered with
        // Updated.
        Assert.Equal("Saved", (await client.Post("/api/busstops/save", new { busStopCity = "Kuwait", busStopName = "Sharq", busStopCountryCode = "KW" })).Message());
        var stop = (await client.Post("/api/busstops/list")).Rows().Single(s => s.Str("busStopName") == "Sharq");
        var id = stop.GetProperty("busStopId").GetInt64();
        Assert.Equal("KW", stop.Str("busStopCountryCode"));

        // The update sends no country code and sets isActive to true. The read then shows the
        // renamed stop.
        Assert.Equal("Updated", (await client.Post("/api/busstops/save", new { busStopId = id, busStopCity = "Kuwait", busStopName = "Sharq 2", isActive = true })).Message());
        Assert.Equal("Sharq 2", (await client.Post($"/api/busstops/{id}")).Data().Str("busStopName"));
        await client.Post($"/api/busstops/{id}/toggleactive");
        // After the toggle, the stop is missing from the onlyActive list. After the delete, the
        // read reports 404.
        Assert.DoesNotContain((await client.Post("/api/busstops/list", new { onlyActive = true })).Rows(), s => s.GetProperty("busStopId").GetInt64() == id);
        Assert.True((await client.Delete($"/api/busstops/{id}")).Success());
        Assert.Equal("404", (await client.Post($"/api/busstops/{id}")).Str("code"));
    }

    [Fact]
    public async Task Transport_company_is_saved_toggled_and_deleted()
    {
        var client = await _factory.SignIn();
        // The company save reply is not read; the id is taken from the list by name.
        await client.Post("/api/transportcompanies/save", new { iTransportCompanyName = "KPTC", iTransportCompanyCode = "KP" });
        var id = (await client.Post("/api/transportcompanies/list")).Rows().Single(c => c.Str("iTransportCompanyName") == "KPTC").GetProperty("iTransportCompanyId").GetInt64();
        Assert.Equal("KP", (await client.Post($"/api/transportcompanies/{id}")).Data().Str("iTransportCompanyCode"));

        await client.Post($"/api/transportcompanies/{id}/toggleactive");
        // The read still returns a switched-off company with isActive false, while the onlyActive
        // list leaves it out.
        Assert.False((await client.Post($"/api/transportcompanies/{id}")).Data().GetProperty("isActive").GetBoolean());
        Assert.DoesNotContain((await client.Post("/api/transportcompanies/list", new { onlyActive = true })).Rows(), c => c.Str("iTransportCompanyName") == "KPTC");
        Assert.True((await client.Delete($"/api/transportcompanies/{id}")).Success());
        // A second delete of the same id returns a failure message rather than success.
        Assert.Equal("Failed to delete transport company", (await client.Delete($"/api/transportcompanies/{id}")).Message());
    }

    [Fact]
    public async Task Transport_contract_joins_its_supplier_and_company_and_is_updated_toggled_and_deleted()
    {
        var client = await _factory.SignIn();
        var supplier = await client.NewSupplier("Desert Buses");
        await client.Post("/api/transportcompanies/save", new { iTransportCompanyName = "City Bus", iTransportCompanyCode = "CB" });
        // The contract's save reply carries its id in Id(), unlike the supplier save.
        var id = (await client.Post("/api/transportmanagement/save", Contract("Summer", supplier))).Id();

        var row = (await client.Post($"/api/transportmanagement/{id}")).Data();
        // The read joins the supplier's name and the transport company's name onto the contract.
        // The description and remarks come back as posted.
        Assert.Equal("Desert Buses", row.Str("inventorySupplierName"));
        Assert.Equal("City Bus", row.Str("iTransportCompanyName"));
        Assert.Equal("Daily coach", row.Str("transportDesc"));
        Assert.Equal("Seat belts", row.Str("transportRemarks"));
        Assert.Contains((await client.Post("/api/transportmanagement/lookups")).Data().GetProperty("transportCompanies").EnumerateArray(), c => c.Str("iTransportCompanyName") == "City Bus");
        // The product-3 supplier route includes this supplier, whose default product list 1,3
        // contains 3.
        Assert.Contains((await client.Post("/api/transportmanagement/suppliers/3")).Rows(), s => s.Str("supplierCompanyName") == "Desert Buses");

        Assert.Equal("Updated", (await client.Post("/api/transportmanagement/save", Contract("Summer", supplier, id, "Minibus"))).Message());
        // Resaving with the id replaces transportName. The fragment summ finds the contract, so
        // the name filter matches part of the name and ignores case.
        Assert.Equal("Minibus", (await client.Post("/api/transportmanagement/list", new { contractName = "summ" })).Rows().Single().Str("transportName"));
        await client.Post($"/api/transportmanagement/{id}/toggleactive");
        // After the toggle, the onlyActive list filtered to this contract is empty. After the
        // delete, the read reports 404.
        Assert.Empty((await client.Post("/api/transportmanagement/list", new { onlyActive = true, contractName = "Summer" })).Rows());
        Assert.True((await client.Delete($"/api/transportmanagement/{id}")).Success());
        Assert.Equal("404", (await client.Post($"/api/transportmanagement/{id}")).Str("code"));
    }

    [Fact]
    public async Task Transport_contract_save_rules()
    {
        var client = await _factory.SignIn();
        var supplier = await client.NewSupplier("Rule Buses");
        (await client.Post("/api/transportmanagement/save", Contract("", supplier))).Fails("Contract name is required");
        (await client.Post("/api/transportmanagement/save", Contract("Late", supplier, from: "2025-10-01"))).Fails("From date must be before To date");
        Assert.True((await client.Post("/api/transportmanagement/save", Contract("Twice", supplier))).Success());
        (await client.Post("/api/transportmanagement/save", Contract("Twice", supplier))).Fails("Duplicate contract name");
        (await client.Post("/api/busstops/save", new { busStopName = "Nowhere" })).Fails("City is required");
        (await client.Post("/api/inventorysuppliers/save", new { supplierCompanyName = "" })).Fails("Company name is required");
        (await client.Post("/api/transportcompanies/save", new { iTransportCompanyName = "X" })).Fails("Code is required");
    }

    [Fact]
    public async Task Transport_tabs_are_saved_listed_toggled_and_deleted()
    {
        var client = await _factory.SignIn();
        // Every tab is saved under a fixed master id, and each list is filtered by it, so the
        // Single() calls see only rows from this test.
        const long master = 41;
        var modality = (await client.Post("/api/transportmodalities", new { transportMasterId = master, name = "Economy", modalityCode = "EC", cabinClass = "Y", stock = 40 })).Id();
        Assert.Equal("Economy", (await client.Post("/api/transportmodalities/list", new { transportMasterId = master })).Rows().Single().Str("name"));

        await client.Post("/api/transportstopsales", new { transportMasterId = master, transportModalityId = modality, stopSalesFrom = "2025-07-01", stopSalesTo = "2025-07-05" });
        // The stop sale and the price below list the modality's name as transportModalityText,
        // joined through transportModalityId.
        Assert.Equal("Economy", (await client.Post("/api/transportstopsales/list", new { transportMasterId = master })).Rows().Single().Str("transportModalityText"));
        await client.Post("/api/transportprices", new { transportMasterId = master, transportModalityId = modality, pricesFromdate = "2025-06-01", pricesTodate = "2025-07-01", adultBaseFare = 12.5, adultTax = 1.5 });
        var price = (await client.Post("/api/transportprices/list", new { transportMasterId = master })).Rows().Single();
        // A fare posted as 12.5 reads back as the decimal 12.5.
        Assert.Equal(12.5m, price.GetProperty("adultBaseFare").GetDecimal());
        Assert.Equal("Economy", price.Str("transportModalityText"));
        await client.Post("/api/transportcancellations", new { transportMasterId = master, fareRule = "No refund", fareType = 1 });
        Assert.Equal("No refund", (await client.Post("/api/transportcancellations/list", new { transportMasterId = master })).Rows().Single().Str("fareRule"));

        var leg = new { airline = "KU", flightNo = "671", departureTime = 1030 };
        var itinerary = (await client.Post("/api/transportitineraries", new { transportMasterId = master, fromDate = "2025-06-01", toDate = "2025-06-02", itinararyStock = 20, transportItineraryDetails = new[] { leg } })).Id();
        // The second post carries the itinerary id, so it updates the itinerary rather than adding
        // one. The stock goes from 20 to 25, and the single leg is replaced by two: a copy of the
        // first leg made with a with expression, differing only in flight number.
        await client.Post("/api/transportitineraries", new { transportIternaryId = itinerary, transportMasterId = master, fromDate = "2025-06-01", toDate = "2025-06-02", itinararyStock = 25, transportItineraryDetails = new[] { leg, leg with { flightNo = "672" } } });
        var saved = (await client.Post("/api/transportitineraries/list", new { transportMasterId = master })).Rows().Single();
        Assert.Equal(25, saved.GetProperty("itinararyStock").GetInt32());
        // The legs come back in posted order, and departureTime keeps its integer value 1030.
        Assert.Equal(new[] { "671", "672" }, saved.GetProperty("transportItineraryDetails").EnumerateArray().Select(l => l.Str("flightNo")));
        Assert.Equal(1030, saved.GetProperty("transportItineraryDetails")[0].GetProperty("departureTime").GetInt32());

        await client.Post($"/api/transportmodalities/{modality}/toggleactive");
        // After the toggle, the onlyActive modality list is empty. The itinerary delete leaves its
        // list empty too. A modality with master id 0 is refused as not yet saved, and a price
        // whose from-date follows its to-date is refused.
        Assert.Empty((await client.Post("/api/transportmodalities/list", new { transportMasterId = master, onlyActive = true })).Rows());
        Assert.True((await client.Delete($"/api/transportitineraries/{itinerary}")).Success());
        Assert.Empty((await client.Post("/api/transportitineraries/list", new { transportMasterId = master })).Rows());
        (await client.Post("/api/transportmodalities", new { transportMasterId = 0, name = "X" })).Fails("Master record not saved yet");
        (await client.Post("/api/transportprices", new { transportMasterId = master, transportModalityId = modality, pricesFromdate = "2025-08-01", pricesTodate = "2025-07-01" })).Fails("From must be before To");
    }
}
