/*
 * Offline inventory, activities: the activity master lists, inventory activities (with copy) and
 * their tabs, each saved, read, switched and deleted through the API, and the save rules they rest
 * on.
 */
using System.Text.Json;

namespace AdminApi.Tests;

/// <summary>
/// Tests in this class share one AdminApiFactory, and so one database, so rows saved by one test
/// can appear in lists read by another.
/// </summary>
public class InventoryActivityTests : IClassFixture<AdminApiFactory>
{
    private readonly AdminApiFactory _factory;

    public InventoryActivityTests(AdminApiFactory factory) => _factory = factory;

    /// <summary>
    /// Builds an activity save body, where id 0 asks for a new record. The contract name is the
    /// letter A followed by the rest, and the read-back expects A split off as
    /// activityContractPrefix. tourThemeList ends in a comma that the read-back drops. Passing
    /// stock 0 or supplier 0 triggers the matching save-rule errors.
    /// </summary>
    private static object Activity(string name, long supplier, long id = 0, int stock = 30) => new
    {
        iActivityMasterId = id, activityName = name, activityNameAr = "نشاط", activityContractName = "A2025-" + name,
        activityCurrency = "AED", supplierId = supplier, serviceTypeId = 1, activityStock = stock, activityRating = "4",
        activityFromDate = "2025-01-01", activityToDate = "2025-12-31", tourThemeList = "1,2,"
    };

    [Fact]
    public async Task Activity_master_lists_are_saved_joined_toggled_and_deleted()
    {
        var client = await _factory.SignIn();
        // Id() takes the new category's id so the tour type can point at it.
        var category = (await client.Post("/api/tourcategories", new { tourCategoryName = "Desert" })).Id();
        await client.Post("/api/tourtypes", new { tourTypeName = "Safari", tourCategoryId = category });
        // The tour type list carries the joined category name, not just its id.
        Assert.Equal("Desert", (await client.Post("/api/tourtypes/list")).Rows().Single().Str("tourCategoryName"));
        await client.Post("/api/themecategories", new { themeCategoryName = "Adventure", themeCategoryNameAr = "مغامرة" });
        // The id comes from the list, which is expected to hold only this one theme category.
        var themeCategory = (await client.Post("/api/themecategories/list")).Rows().Single().GetProperty("themeCategoryId").GetInt64();
        await client.Post("/api/tourthemes", new { tourThemeName = "Dunes", tourThemeNameAr = "كثبان", themeCategoryId = themeCategory, themeImage = "d.jpg" });
        Assert.Equal("Adventure", (await client.Post("/api/tourthemes/list")).Rows().Single().Str("themeCategoryName"));

        // Creates an age range for pax type 2 from 2 to 11. Resaving with its ageRangeId changes
        // it to 3 to 12 and reports Updated.
        await client.Post("/api/activityageranges", new { paxTypeId = 2, minAge = 2, maxAge = 11 });
        var range = (await client.Post("/api/activityageranges/list")).Rows().Single().GetProperty("ageRangeId").GetInt64();
        Assert.Equal("Updated", (await client.Post("/api/activityageranges", new { ageRangeId = range, paxTypeId = 2, minAge = 3, maxAge = 12 })).Message());
        Assert.Equal(12, (await client.Post("/api/activityageranges/list")).Rows().Single().GetProperty("maxAge").GetInt32());

        // Each entry pairs a route with a save body and the name of the id field its list rows
        // carry.
        var lists = new (string Route, object Body, string Id)[]
        {
            ("activityfeatures", new { iActivityFeatureName = "Guide", iActivityFeatureNameAr = "دليل" }, "iActivityFeatureMasterId"),
            ("tourcities", new { name = "Dubai" }, "tourCityMasterId"),
            ("tourregions", new { name = "Gulf" }, "tourRegionMasterId"),
            ("tourcategories", new { tourCategoryName = "Sea" }, "tourCategoryId"),
        };
        foreach (var (route, body, idName) in lists)
        {
            Assert.True((await client.Post($"/api/{route}", body)).Success(), route);
            // Last rather than Single: tourcategories already holds Desert from above, so the row
            // just saved is expected to be listed last.
            var id = (await client.Post($"/api/{route}/list")).Rows().Last().GetProperty(idName).GetInt64();
            await client.Post($"/api/{route}/{id}/toggleactive");
            // One toggle makes the active row inactive, so onlyActive filters it out.
            Assert.DoesNotContain((await client.Post($"/api/{route}/list", new { onlyActive = true })).Rows(), r => r.GetProperty(idName).GetInt64() == id);
            Assert.True((await client.Delete($"/api/{route}/{id}")).Success(), route);
            // After delete the row is gone from the unfiltered list too, not just hidden.
            Assert.DoesNotContain((await client.Post($"/api/{route}/list")).Rows(), r => r.GetProperty(idName).GetInt64() == id);
        }
        (await client.Post("/api/tourtypes", new { tourTypeName = "Orphan" })).Fails("Tour category is required");
        (await client.Post("/api/activityageranges", new { paxTypeId = 1, minAge = 10, maxAge = 5 })).Fails("Max age must be >= min age");
    }

    [Fact]
    public async Task Inventory_activity_is_saved_copied_toggled_and_deleted()
    {
        var client = await _factory.SignIn();
        // NewSupplier returns the supplier id the activity refers to; the read-back joins that
        // supplier's name.
        var supplier = await client.NewSupplier("Desert Tours");
        var id = (await client.Post("/api/inventoryactivities/save", Activity("Dune bashing", supplier))).Id();
        var row = (await client.Post($"/api/inventoryactivities/{id}")).Data();
        Assert.Equal("Desert Tours", row.Str("supplierName"));
        // Contract name A2025-Dune bashing is read back with its leading A split off as the
        // prefix.
        Assert.Equal("A", row.Str("activityContractPrefix"));
        // The trailing comma in 1,2, is gone on read-back.
        Assert.Equal("1,2", row.Str("tourThemeList"));
        Assert.Equal("4", row.Str("activityRating"));

        // Duplicate creates a second activity under a new id.
        var copy = (await client.Post($"/api/inventoryactivities/{id}/duplicate")).Id();
        Assert.NotEqual(id, copy);
        // The filter dune matches both Dune bashing and its copy, so matching ignores case and
        // accepts part of a name.
        Assert.Equal(2, (await client.Post("/api/inventoryactivities/list", new { activityName = "dune" })).Rows().Count);
        await client.Post($"/api/inventoryactivities/{copy}/toggleactive");
        // After the copy is toggled, only the original is left in the active list.
        Assert.Equal(new[] { id }, (await client.Post("/api/inventoryactivities/list", new { activityName = "dune", onlyActive = true })).Rows().Select(a => a.GetProperty("iActivityMasterId").GetInt64()));
        Assert.True((await client.Delete($"/api/inventoryactivities/{copy}")).Success());
        // Reading a deleted id gives an error result with code 404.
        Assert.Equal("404", (await client.Post($"/api/inventoryactivities/{copy}")).Str("code"));
        Assert.Contains((await client.Post("/api/inventoryactivities/lookups")).Data().GetProperty("suppliers").EnumerateArray(), s => s.Str("supplierCompanyName") == "Desert Tours");
    }

    [Fact]
    public async Task Inventory_activity_save_rules()
    {
        var client = await _factory.SignIn();
        // Each save below breaks one rule and keeps the others valid: stock 0, supplier 0, then no
        // validity dates.
        var supplier = await client.NewSupplier("Rule Tours");
        (await client.Post("/api/inventoryactivities/save", Activity("No stock", supplier, stock: 0))).Fails("Stock is required");
        (await client.Post("/api/inventoryactivities/save", Activity("No supplier", 0))).Fails("Supplier is required");
        (await client.Post("/api/inventoryactivities/save", new { activityName = "Dates", activityNameAr = "x", activityContractName = "A1", activityCurrency = "AED", supplierId = supplier, serviceTypeId = 1, activityStock = 1 })).Fails("Travel validity dates are required");
        // Id 0 is never a saved record, so reading it gives 404.
        Assert.Equal("404", (await client.Post("/api/inventoryactivities/0")).Str("code"));
    }

    [Fact]
    public async Task Activity_tabs_are_saved_toggled_and_deleted()
    {
        var client = await _factory.SignIn();
        // Tabs are saved against this fixed activity id; no activity record is created first.
        const long activity = 61;
        const string b = "/api/inventoryactivities";
        await client.Post("/api/transfersvehicles", new { transferVehicleName = "Land Cruiser", transferVehicleNameAr = "ل", paxNumber = 6, productType = 1, vehicleType = 1 });
        var vehicle = (await client.Post("/api/transfersvehicles/list")).Rows().Single().GetProperty("transferVehicleMasterId").GetInt64();
        // Each entry holds a tab route, the body to save, a field to read back and its expected
        // value. Decimals are compared as decimals and other values as strings, so the stop-sale
        // date is expected back with its time.
        var tabs = new (string Tab, object Body, string Field, object Value)[]
        {
            ("additionalinfo", new { iActivityMasterId = activity, iActivityHeading = "Bring", iActivityAdditionalInfo = "Water" }, "iActivityAdditionalInfo", "Water"),
            ("prices", new { iActivityMasterId = activity, minOccupancy = 1, maxOccupancy = 4, baseFare = 100 }, "baseFare", 100m),
            ("cancellation", new { iActivityMasterId = activity, days = "2", description = "2 days", cancellationRate = 50 }, "cancellationRate", 50m),
            ("stopsales", new { iActivityMasterId = activity, activityStopSalesFrom = "2025-03-01", activityStopSalesTo = "2025-03-05" }, "activityStopSalesTo", "2025-03-05T00:00:00"),
            ("vehicles", new { iActivityMasterId = activity, vehicleMasterId = vehicle, baseFare = 300, vehicleCount = 2 }, "vehicleMasterName", "Land Cruiser"),
        };
        foreach (var (tab, body, field, value) in tabs)
        {
            var id = (await client.Post($"{b}/{tab}", body)).Id();
            var row = (await client.Post($"{b}/{activity}/{tab}")).Rows().Single();
            // value is boxed as object. Reading the field with GetDecimal for decimal values makes
            // Assert.Equal compare two boxed decimals, so 100m matches 100.
            Assert.Equal(value, value is decimal ? (object)row.GetProperty(field).GetDecimal() : row.Str(field));
            await client.Post($"{b}/{tab}/{id}/toggleactive");
            // Each tab holds a single row for this activity, so after one toggle the onlyActive
            // list is empty.
            Assert.Empty((await client.Post($"{b}/{activity}/{tab}", new { onlyActive = true })).Rows());
            Assert.True((await client.Delete($"{b}/{tab}/{id}")).Success(), tab);
            // After delete the unfiltered list is empty too, leaving the tab clean for nothing
            // else to trip over.
            Assert.Empty((await client.Post($"{b}/{activity}/{tab}")).Rows());
        }
        // Images are checked outside the loop: they are saved, read and deleted, with no toggle
        // step.
        var image = (await client.Post($"{b}/images", new { iActivityMasterId = activity, name = "Dunes", image = "d.jpg" })).Id();
        Assert.Equal("d.jpg", (await client.Post($"{b}/{activity}/images")).Rows().Single().Str("image"));
        Assert.True((await client.Delete($"{b}/images/{image}")).Success());
        Assert.Empty((await client.Post($"{b}/{activity}/images")).Rows());
        (await client.Post($"{b}/stopsales", new { iActivityMasterId = activity, activityStopSalesFrom = "2025-03-05", activityStopSalesTo = "2025-03-01" })).Fails("To date must be >= From date");
        (await client.Post($"{b}/additionalinfo", new { iActivityMasterId = 0, iActivityHeading = "X" })).Fails("Activity is required");
    }
}
