/*
 * Add-ons: add-on extras and the three levels of supplement services (categories, types, masters)
 * saved, read, switched and deleted through the API, and the required fields, charge checks,
 * duplicate key and id guards they rest on.
 */

namespace AdminApi.Tests;

public class MarketingAddOnsTests : IClassFixture<AdminApiFactory>
{
    /// <summary>
    /// One fixture instance is shared by all tests in the class, and so is its database.
    /// </summary>
    private readonly AdminApiFactory _factory;

    public MarketingAddOnsTests(AdminApiFactory factory)
    {
        _factory = factory;
        // xUnit runs the constructor before every test, so the seed uses INSERT OR IGNORE and
        // repeated runs change nothing. The add-extra test reads the type names and the master
        // test reads the supplier name from these rows.
        _factory.Database.RunScript("""
            INSERT OR IGNORE INTO TransactionType (Id, TransactionTypeId, TransactionType) VALUES (1, 1, 'Flight'), (2, 3, 'Hotel');
            INSERT OR IGNORE INTO InventorySupplierMaster (Id, SupplierManagementId, SupplierCompanyName) VALUES (1, 61, 'Gulf Lounges');
            """);
    }

    [Fact]
    public async Task Add_extra_is_saved_read_updated_and_deleted()
    {
        var client = await _factory.SignIn();
        const string b = "/api/addextras";
        // The body has no extrasId, so the save creates a row. propertyType 1 is matched against
        // TransactionTypeId, not against the row Id.
        var saved = (await client.Post($"{b}/save", new
        {
            extrasName = "Breakfast", arExtrasName = "فطور", propertyType = 1, airline = "EK", isAirlineIncluded = true,
            serviceCharge = 5.5, pricePerAdult = 20, pricePerChild = 10, isPerPerson = true
        })).Data();
        // A create answers "Created" and returns the new id in the same data object.
        Assert.Equal("Created", saved.Str("message"));
        var id = saved.GetProperty("id").GetInt64();
        // The predicate selects this extra by id, because other tests in the class also create
        // extras in the shared database.
        var row = Assert.Single((await client.Post($"{b}/list")).Rows(), r => r.GetProperty("extrasId").GetInt64() == id);
        Assert.Equal("فطور", row.Str("arExtrasName"));
        // travelDirection was not sent and reads back as "Any".
        Assert.Equal("Any", row.Str("travelDirection"));
        // Worked example: propertyType 1 matches the seeded row whose TransactionTypeId is 1, and
        // the list shows "Flight".
        Assert.Equal("Flight", row.Str("propertyTypeText"));
        Assert.Equal(20m, row.GetProperty("pricePerAdult").GetDecimal());
        Assert.True(row.GetProperty("isAirlineIncluded").GetBoolean());

        // extrasId makes this save an update. The body sends only a new name and type.
        Assert.Equal("Updated", (await client.Post($"{b}/save", new { extrasId = id, extrasName = "Lunch", propertyType = 3 })).DataMessage());
        var read = (await client.Post($"{b}/{id}")).Data();
        Assert.Equal("Lunch", read.Str("extrasName"));
        // propertyType 3 gives "Hotel" even though that seeded row's Id is 2, which shows the text
        // is looked up by TransactionTypeId 3.
        Assert.Equal((3, "Hotel"), (read.GetProperty("propertyType").GetInt32(), read.Str("propertyTypeText")));

        Assert.Equal("Deleted", (await client.Post($"{b}/{id}/delete")).DataMessage());
        Assert.DoesNotContain((await client.Post($"{b}/list")).Rows(), r => r.GetProperty("extrasId").GetInt64() == id);
        // Deleting the same id a second time answers "Delete failed." instead of "Deleted".
        Assert.Equal("Delete failed.", (await client.Post($"{b}/{id}/delete")).DataMessage());
    }

    [Fact]
    public async Task Add_extra_needs_a_name_a_property_type_a_non_negative_charge_and_an_id()
    {
        var client = await _factory.SignIn();
        const string b = "/api/addextras";
        // A name made only of a space counts as missing, so blank text is rejected the same way as
        // empty text.
        Assert.Equal("Extras name is required.", (await client.Post($"{b}/save", new { extrasName = " ", propertyType = 1 })).DataMessage());
        // enExtrasName on its own satisfies the name rule, so the error reported is the missing
        // property type.
        Assert.Equal("Property type is required.", (await client.Post($"{b}/save", new { enExtrasName = "Meal" })).DataMessage());
        Assert.Equal("Service charge must be non-negative.", (await client.Post($"{b}/save", new { enExtrasName = "Meal", propertyType = 1, serviceCharge = -5 })).DataMessage());
        // One of the two names is enough, and a zero charge is accepted.
        Assert.Equal("Created", (await client.Post($"{b}/save", new { enExtrasName = "Meal", propertyType = 1, serviceCharge = 0 })).DataMessage());
        // Id 0 is rejected with its own message before any delete is attempted.
        Assert.Equal("Id is required.", (await client.Post($"{b}/0/delete")).DataMessage());
        // Reading id 0 returns null data rather than an error message.
        Assert.Equal(System.Text.Json.JsonValueKind.Null, (await client.Post($"{b}/0")).Data().ValueKind);
    }

    [Fact]
    public async Task Supplement_services_categories_types_and_masters_are_saved_listed_and_deleted()
    {
        var client = await _factory.SignIn();
        const string b = "/api/supplementservices";
        // Categories use one route for both create and update. Without supplementServiceCategoryId
        // the save creates, and the reply carries the new id.
        var categoryId = (await client.Post($"{b}/categories", new { serviceCategoryName = "Meals", serviceCategoryCode = "ML" })).Data().GetProperty("id").GetInt64();
        Assert.Equal("Updated", (await client.Post($"{b}/categories", new { supplementServiceCategoryId = categoryId, serviceCategoryName = "Meals+", serviceCategoryCode = "ML" })).DataMessage());
        // Filtering by id narrows the list to one row, which shows the rename to "Meals+" was
        // stored.
        Assert.Equal("Meals+", Assert.Single((await client.Post($"{b}/categories/list", new { id = categoryId })).Rows()).Str("serviceCategoryName"));

        // The shorthand `categoryId` makes a body member named categoryId from the local variable.
        var typeId = (await client.Post($"{b}/types", new { categoryId, serviceTypeName = "Veg", serviceTypeCode = "V", serviceTypeImageUrl = "v.png" })).Data().GetProperty("id").GetInt64();
        var type = Assert.Single((await client.Post($"{b}/types/bycategory", new { categoryId })).Rows());
        // categoryName comes from the parent category, so it already shows the renamed "Meals+".
        Assert.Equal("Meals+", type.Str("categoryName"));
        Assert.Equal("V", type.Str("serviceTypeCode"));
        Assert.Equal("v.png", type.Str("serviceTypeImageUrl"));

        var master = new
        {
            supplementServiceCategory = categoryId, supplementServiceType = typeId, supplementServiceName = "Veg meal", destinationAirport = "DXB",
            supplierManagementId = 61, isPerPax = true, supplementAmount = 12.5, supplementCosting = 10, salesValidityFrom = "2025-01-01T00:00:00"
        };
        // supplementServiceType is the type id just created, and supplierManagementId 61 refers to
        // the seeded supplier's SupplierManagementId.
        var masterId = (await client.Post($"{b}/masters", master)).Data().GetProperty("id").GetInt64();
        var row = Assert.Single((await client.Post($"{b}/masters/list", new { id = masterId })).Rows());
        // The list row carries related names: the type id resolves to "Veg" and supplier 61
        // resolves to "Gulf Lounges".
        Assert.Equal(("Veg", "Gulf Lounges"), (row.Str("supplementServiceTypeName"), row.Str("supplierName")));
        Assert.Equal("DXB", row.Str("destinationAirport"));
        Assert.Equal(12.5m, row.GetProperty("supplementAmount").GetDecimal());
        Assert.Equal(new DateTime(2025, 1, 1), row.GetProperty("salesValidityFrom").GetDateTime());

        // With soft=true the delete route only switches the row off. The next check finds the row
        // still listed, with isActive false.
        Assert.Equal("Status changed", (await client.Post($"{b}/masters/{masterId}/delete?soft=true")).DataMessage());
        Assert.False(Assert.Single((await client.Post($"{b}/masters/list", new { id = masterId })).Rows()).GetProperty("isActive").GetBoolean());
        // Without soft, the same route removes the row completely.
        Assert.Equal("Deleted", (await client.Post($"{b}/masters/{masterId}/delete")).DataMessage());
        Assert.Empty((await client.Post($"{b}/masters/list", new { id = masterId })).Rows());
        // The rows are removed child first: the master, then the type, then the category.
        Assert.Equal("Deleted", (await client.Post($"{b}/types/{typeId}/delete")).DataMessage());
        Assert.Empty((await client.Post($"{b}/types/list", new { id = typeId })).Rows());
        Assert.Equal("Deleted", (await client.Post($"{b}/categories/{categoryId}/delete")).DataMessage());
        Assert.Empty((await client.Post($"{b}/categories/list", new { id = categoryId })).Rows());
    }

    [Fact]
    public async Task Supplement_service_rules_active_filters_and_duplicate_key()
    {
        var client = await _factory.SignIn();
        const string b = "/api/supplementservices";
        Assert.Equal("Category name is required.", (await client.Post($"{b}/categories", new { serviceCategoryName = "" })).DataMessage());
        Assert.Equal("Category is required.", (await client.Post($"{b}/types", new { serviceTypeName = "Gold" })).DataMessage());
        Assert.Equal("Id is required.", (await client.Post($"{b}/types/0/delete")).DataMessage());

        var categoryId = (await client.Post($"{b}/categories", new { serviceCategoryName = "Lounges" })).Data().GetProperty("id").GetInt64();
        var typeId = (await client.Post($"{b}/types", new { categoryId, serviceTypeName = "Gold" })).Data().GetProperty("id").GetInt64();
        // A soft delete switches the row off: active-only lists leave it out, full lists keep it.
        Assert.Equal("Status changed", (await client.Post($"{b}/types/{typeId}/delete?soft=true")).DataMessage());
        // bycategory lists only active types by default, so the soft-deleted type is left out.
        Assert.Empty((await client.Post($"{b}/types/bycategory", new { categoryId })).Rows());
        Assert.Single((await client.Post($"{b}/types/bycategory", new { categoryId, activeOnly = false })).Rows());
        Assert.Equal("Status changed", (await client.Post($"{b}/categories/{categoryId}/delete?soft=true")).DataMessage());
        Assert.DoesNotContain((await client.Post($"{b}/categories/list", new { activeOnly = true })).Rows(), r => r.GetProperty("supplementServiceCategoryId").GetInt64() == categoryId);

        // This master points at a type and a category that were both switched off above.
        var master = new { supplementServiceCategory = categoryId, supplementServiceType = typeId, supplementServiceName = "Lounge pass", supplementAmount = 50.0 };
        // 0L keeps the member's type as long, matching typeId, so the `with` copy compiles.
        Assert.Equal("Type is required.", (await client.Post($"{b}/masters", master with { supplementServiceType = 0L })).DataMessage());
        Assert.Equal("Amount and costing must be non-negative.", (await client.Post($"{b}/masters", master with { supplementAmount = -0.01 })).DataMessage());
        // The create succeeds even though its type and category are inactive, so the master save
        // does not check whether its parents are active.
        Assert.Equal("Created", (await client.Post($"{b}/masters", master)).DataMessage());
        // Sending the identical body a second time breaks the duplicate-key rule.
        Assert.Equal("A supplement service with the same key already exists.", (await client.Post($"{b}/masters", master)).DataMessage());
    }
}
