/*
 * Offline inventory, transfers: the transfer master lists, inventory transfers (with copy) and
 * their tabs, each saved, read, switched and deleted through the API, and the save rules they rest
 * on.
 */
using System.Text.Json;

namespace AdminApi.Tests;

public class InventoryTransferTests : IClassFixture<AdminApiFactory>
{
    private readonly AdminApiFactory _factory;

    public InventoryTransferTests(AdminApiFactory factory) => _factory = factory;

    /// <summary>
    /// Transfer builds a valid save body. With id 0 the save adds a transfer, and with a real id it
    /// updates one. productType can be set to 0 to break the product-type rule. The name feeds both
    /// transferName and the contract name.
    /// </summary>
    private static object Transfer(string name, long supplier, long id = 0, int productType = 1) => new
    {
        iTransferMasterId = id, transferContractName = "T2025-" + name, transferName = name, transferCurrency = "AED",
        supplierId = supplier, productTypeId = productType, vehicleTypeId = 2, transfersFrom = "DXB", transfersTo = "Marina",
        operationalDays = "1,2,", salesFrom = "2025-01-01", salesTo = "2025-12-31"
    };

    [Fact]
    public async Task Transfer_master_lists_are_saved_filtered_toggled_and_deleted()
    {
        var client = await _factory.SignIn();
        // Only AE gets a Country row, so the list can join the Dubai city to its country name.
        _factory.Database.RunScript("INSERT INTO Country (CountryCode, CountryName) VALUES ('AE', 'United Arab Emirates');");
        var dubai = (await client.Post("/api/transferscities", new { countryCode = "AE", cityCode = "DXB", cityName = "Dubai", ranking = 1 })).Id();
        await client.Post("/api/transferscities", new { countryCode = "KW", cityCode = "KWI", cityName = "Kuwait City", ranking = 2 });
        Assert.Equal("United Arab Emirates", (await client.Post("/api/transferscities/list")).Rows().Single(c => c.GetProperty("id").GetInt64() == dubai).Str("countryName"));
        // The countryCode filter returns Kuwait City alone, although no Country row exists for KW.
        // So the filter works on the city's own code, not on the join.
        Assert.Equal(new[] { "Kuwait City" }, (await client.Post("/api/transferscities/list", new { countryCode = "KW" })).Rows().Select(c => c.Str("cityName")));

        // Each tuple gives a master route, a valid body, the field that must come back filled and
        // the name of its id field, which differs per master.
        var lists = new (string Route, object Body, string Name, string Id)[]
        {
            ("transferscities", new { countryCode = "OM", cityCode = "MCT", cityName = "Muscat" }, "cityName", "id"),
            ("transfersvehicles", new { transferVehicleName = "Van", transferVehicleNameAr = "فان", paxNumber = 7, productType = 1, vehicleType = 2 }, "transferVehicleName", "transferVehicleMasterId"),
            ("transfersvehicletypes", new { vehicleTypeName = "SUV" }, "vehicleTypeName", "vehicleTypeMasterId"),
            ("transfersservicetypes", new { iServiceTypeName = "Private" }, "iServiceTypeName", "iServiceTypeId"),
            ("transfersproducttypes", new { iProductTypeName = "Airport" }, "iProductTypeName", "iProductTypeId"),
        };
        foreach (var (route, body, name, idName) in lists)
        {
            // These masters are saved by posting straight to the route, with no /save suffix, and
            // the reply carries the new id.
            var id = (await client.Post($"/api/{route}", body)).Id();
            var row = (await client.Post($"/api/{route}/list")).Rows().Single(r => r.GetProperty(idName).GetInt64() == id);
            Assert.NotNull(row.Str(name));
            await client.Post($"/api/{route}/{id}/toggleactive");
            // Each master is checked by id, not by count, because the city list already holds
            // Dubai and Kuwait City from above. After the toggle the row is missing from the
            // onlyActive list, and after the delete it is missing from the full list.
            Assert.DoesNotContain((await client.Post($"/api/{route}/list", new { onlyActive = true })).Rows(), r => r.GetProperty(idName).GetInt64() == id);
            Assert.True((await client.Delete($"/api/{route}/{id}")).Success(), route);
            // After the loop, a vehicle with paxNumber 0 is refused for seat capacity, and a city
            // without countryCode is refused.
            Assert.DoesNotContain((await client.Post($"/api/{route}/list")).Rows(), r => r.GetProperty(idName).GetInt64() == id);
        }
        (await client.Post("/api/transfersvehicles", new { transferVehicleName = "Bus", transferVehicleNameAr = "باص", paxNumber = 0 })).Fails("Seat capacity is required");
        (await client.Post("/api/transferscities", new { cityCode = "X", cityName = "X" })).Fails("Country is required");
    }

    [Fact]
    public async Task Inventory_transfer_is_saved_copied_toggled_and_deleted()
    {
        var client = await _factory.SignIn();
        var supplier = await client.NewSupplier("Cab Co");
        var id = (await client.Post("/api/inventorytransfers/save", Transfer("Airport drop", supplier))).Id();
        var row = (await client.Post($"/api/inventorytransfers/{id}")).Data();
        // The read joins the supplier's name onto the transfer.
        Assert.Equal("Cab Co", row.Str("supplierName"));
        // For a contract name that starts with T2025-, the read exposes the prefix T.
        Assert.Equal("T", row.Str("transferContractPrefix"));
        // The operational days were posted as 1,2, with a trailing comma and are read back without
        // it.
        Assert.Equal("1,2", row.Str("operationalDays"));

        // Resaving with the id and productType 4 updates the existing row, as the read's
        // productTypeId of 4 confirms.
        Assert.Equal("Updated", (await client.Post("/api/inventorytransfers/save", Transfer("Airport drop", supplier, id, productType: 4))).Message());
        Assert.Equal(4, (await client.Post($"/api/inventorytransfers/{id}")).Data().GetProperty("productTypeId").GetInt32());
        var copy = (await client.Post($"/api/inventorytransfers/{id}/duplicate")).Id();
        // The copy keeps the name, so the lower-case filter airport matches both the original and
        // the copy: 2 rows.
        Assert.Equal(2, (await client.Post("/api/inventorytransfers/list", new { transferName = "airport" })).Rows().Count);
        await client.Post($"/api/inventorytransfers/{copy}/toggleactive");
        // Switching off only the copy leaves one active match.
        Assert.Single((await client.Post("/api/inventorytransfers/list", new { transferName = "airport", onlyActive = true })).Rows());
        Assert.True((await client.Delete($"/api/inventorytransfers/{copy}")).Success());
        Assert.Equal("404", (await client.Post($"/api/inventorytransfers/{copy}")).Str("code"));
        // The lookups payload lists suppliers, including the one just created. A transfer with
        // productType 0 is then refused.
        Assert.Contains((await client.Post("/api/inventorytransfers/lookups")).Data().GetProperty("suppliers").EnumerateArray(), s => s.Str("supplierCompanyName") == "Cab Co");
        (await client.Post("/api/inventorytransfers/save", Transfer("No product", supplier, productType: 0))).Fails("Product type is required");
    }

    [Fact]
    public async Task Transfer_tabs_are_saved_toggled_and_deleted()
    {
        var client = await _factory.SignIn();
        // The tabs are saved against a fixed master id that this test never creates. Each tab list
        // below therefore holds only the row this loop saves.
        const long transfer = 71;
        const string b = "/api/inventorytransfers";
        await client.Post("/api/transfersvehicles", new { transferVehicleName = "Sedan", transferVehicleNameAr = "س", paxNumber = 3, productType = 1, vehicleType = 1 });
        var vehicle = (await client.Post("/api/transfersvehicles/list")).Rows().Single(v => v.Str("transferVehicleName") == "Sedan").GetProperty("transferVehicleMasterId").GetInt64();
        // Each tuple gives a tab route, a valid body, a field to check and its expected value.
        // Decimal values are compared as numbers, anything else as the listed string.
        var tabs = new (string Tab, object Body, string Field, object Value)[]
        {
            ("routes", new { iTransferMasterId = transfer, routeName = "DXB-Marina", fromCityId = 1, toCityId = 2, distanceKm = 35.5 }, "distanceKm", 35.5m),
            ("prices", new { iTransferMasterId = transfer, vehicleMasterId = vehicle, baseFare = 150, fromDate = "2025-01-01", toDate = "2025-06-30" }, "vehicleName", "Sedan"),
            ("supplements", new { iTransferMasterId = transfer, supplementName = "Child seat", amount = 20 }, "amount", 20m),
            ("stopsales", new { iTransferMasterId = transfer, fromDate = "2025-02-01", toDate = "2025-02-03" }, "toDate", "2025-02-03T00:00:00"),
            ("cancellation", new { iTransferMasterId = transfer, days = 1, description = "24h", cancellationRate = 100 }, "description", "24h"),
            ("waitingcharges", new { iTransferMasterId = transfer, fromMinutes = 0, toMinutes = 30, charge = 10 }, "charge", 10m),
        };
        // Each tab goes through the same round trip: save, list, toggle, an empty onlyActive list,
        // delete, and an empty full list.
        foreach (var (tab, body, field, value) in tabs)
        {
            var id = (await client.Post($"{b}/{tab}", body)).Id();
            var row = (await client.Post($"{b}/{transfer}/{tab}")).Rows().Single();
            // The (object) cast gives both branches of the conditional one type. A boxed decimal
            // such as 35.5m then equals the parsed number, while other fields are compared as
            // text. For the prices tab this is the joined vehicleName, Sedan, and for stop sales
            // the date in date-time form, ending T00:00:00.
            Assert.Equal(value, value is decimal ? (object)row.GetProperty(field).GetDecimal() : row.Str(field));
            await client.Post($"{b}/{tab}/{id}/toggleactive");
            Assert.Empty((await client.Post($"{b}/{transfer}/{tab}", new { onlyActive = true })).Rows());
            Assert.True((await client.Delete($"{b}/{tab}/{id}")).Success(), tab);
            Assert.Empty((await client.Post($"{b}/{transfer}/{tab}")).Rows());
        }
        // Images are only saved, listed and deleted; they get no toggle step. After that come the
        // refusals: a waiting-charge range whose start exceeds its end, a route with no toCityId,
        // and a supplement whose master id is 0.
        var image = (await client.Post($"{b}/images", new { iTransferMasterId = transfer, name = "Van", image = "v.jpg" })).Id();
        Assert.Equal("v.jpg", (await client.Post($"{b}/{transfer}/images")).Rows().Single().Str("image"));
        Assert.True((await client.Delete($"{b}/images/{image}")).Success());
        (await client.Post($"{b}/waitingcharges", new { iTransferMasterId = transfer, fromMinutes = 30, toMinutes = 10 })).Fails("Invalid time range");
        (await client.Post($"{b}/routes", new { iTransferMasterId = transfer, routeName = "Nowhere", fromCityId = 1 })).Fails("From and To cities are required");
        (await client.Post($"{b}/supplements", new { iTransferMasterId = 0, supplementName = "X" })).Fails("Transfer is required");
    }
}
