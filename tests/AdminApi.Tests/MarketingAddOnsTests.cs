/*
 * Add-ons: add-on extras and the three levels of supplement services (categories, types, masters)
 * saved, read, switched and deleted through the API, and the required fields, charge checks,
 * duplicate key and id guards they rest on.
 */
using static AdminApi.Tests.MarketingHttp;

namespace AdminApi.Tests;

public class MarketingAddOnsTests : IClassFixture<AdminApiFactory>
{
    private readonly AdminApiFactory _factory;

    public MarketingAddOnsTests(AdminApiFactory factory) => _factory = factory;

    [Fact]
    public async Task Add_extra_is_saved_read_updated_and_deleted()
    {
        var client = await _factory.SignIn();
        const string b = "/api/addextras";
        var saved = Data(await client.Post($"{b}/save", new
        {
            extrasName = "Breakfast", arExtrasName = "فطور", propertyType = 2, airline = "EK", isAirlineIncluded = true,
            serviceCharge = 5.5, pricePerAdult = 20, pricePerChild = 10, isPerPerson = true
        }));
        Assert.Equal("Created", Str(saved, "message"));
        var id = saved.GetProperty("id").GetInt64();
        var row = Assert.Single(Rows(await client.Post($"{b}/list")), r => r.GetProperty("extrasId").GetInt64() == id);
        Assert.Equal("فطور", Str(row, "arExtrasName"));
        Assert.Equal("Any", Str(row, "travelDirection"));
        Assert.Equal(20m, row.GetProperty("pricePerAdult").GetDecimal());
        Assert.True(row.GetProperty("isAirlineIncluded").GetBoolean());

        Assert.Equal("Updated", Message(await client.Post($"{b}/save", new { extrasId = id, extrasName = "Lunch", propertyType = 3 })));
        var read = Data(await client.Post($"{b}/{id}"));
        Assert.Equal("Lunch", Str(read, "extrasName"));
        Assert.Equal(3, read.GetProperty("propertyType").GetInt32());

        Assert.Equal("Deleted", Message(await client.Post($"{b}/{id}/delete")));
        Assert.DoesNotContain(Rows(await client.Post($"{b}/list")), r => r.GetProperty("extrasId").GetInt64() == id);
        Assert.Equal("Delete failed.", Message(await client.Post($"{b}/{id}/delete")));
    }

    [Fact]
    public async Task Add_extra_needs_a_name_a_property_type_a_non_negative_charge_and_an_id()
    {
        var client = await _factory.SignIn();
        const string b = "/api/addextras";
        Assert.Equal("Extras name is required.", Message(await client.Post($"{b}/save", new { extrasName = " ", propertyType = 1 })));
        Assert.Equal("Property type is required.", Message(await client.Post($"{b}/save", new { enExtrasName = "Meal" })));
        Assert.Equal("Service charge must be non-negative.", Message(await client.Post($"{b}/save", new { enExtrasName = "Meal", propertyType = 1, serviceCharge = -5 })));
        // One of the two names is enough, and a zero charge is accepted.
        Assert.Equal("Created", Message(await client.Post($"{b}/save", new { enExtrasName = "Meal", propertyType = 1, serviceCharge = 0 })));
        Assert.Equal("Id is required.", Message(await client.Post($"{b}/0/delete")));
        Assert.Equal(System.Text.Json.JsonValueKind.Null, Data(await client.Post($"{b}/0")).ValueKind);
    }

    [Fact]
    public async Task Supplement_services_categories_types_and_masters_are_saved_listed_and_deleted()
    {
        var client = await _factory.SignIn();
        const string b = "/api/supplementservices";
        var categoryId = Data(await client.Post($"{b}/categories", new { serviceCategoryName = "Meals", serviceCategoryCode = "ML" })).GetProperty("id").GetInt64();
        Assert.Equal("Updated", Message(await client.Post($"{b}/categories", new { supplementServiceCategoryId = categoryId, serviceCategoryName = "Meals+", serviceCategoryCode = "ML" })));
        Assert.Equal("Meals+", Str(Assert.Single(Rows(await client.Post($"{b}/categories/list", new { id = categoryId }))), "serviceCategoryName"));

        var typeId = Data(await client.Post($"{b}/types", new { categoryId, serviceTypeName = "Veg", serviceTypeCode = "V", serviceTypeImageUrl = "v.png" })).GetProperty("id").GetInt64();
        var type = Assert.Single(Rows(await client.Post($"{b}/types/bycategory", new { categoryId })));
        Assert.Equal("Meals+", Str(type, "categoryName"));
        Assert.Equal("V", Str(type, "serviceTypeCode"));
        Assert.Equal("v.png", Str(type, "serviceTypeImageUrl"));

        var master = new
        {
            supplementServiceCategory = categoryId, supplementServiceType = typeId, supplementServiceName = "Veg meal", destinationAirport = "DXB",
            isPerPax = true, supplementAmount = 12.5, supplementCosting = 10, salesValidityFrom = "2025-01-01T00:00:00"
        };
        var masterId = Data(await client.Post($"{b}/masters", master)).GetProperty("id").GetInt64();
        var row = Assert.Single(Rows(await client.Post($"{b}/masters/list", new { id = masterId })));
        Assert.Equal("Veg", Str(row, "supplementServiceTypeName"));
        Assert.Equal("DXB", Str(row, "destinationAirport"));
        Assert.Equal(12.5m, row.GetProperty("supplementAmount").GetDecimal());
        Assert.Equal(new DateTime(2025, 1, 1), row.GetProperty("salesValidityFrom").GetDateTime());

        Assert.Equal("Status changed", Message(await client.Post($"{b}/masters/{masterId}/delete?soft=true")));
        Assert.False(Assert.Single(Rows(await client.Post($"{b}/masters/list", new { id = masterId }))).GetProperty("isActive").GetBoolean());
        Assert.Equal("Deleted", Message(await client.Post($"{b}/masters/{masterId}/delete")));
        Assert.Empty(Rows(await client.Post($"{b}/masters/list", new { id = masterId })));
        Assert.Equal("Deleted", Message(await client.Post($"{b}/types/{typeId}/delete")));
        Assert.Empty(Rows(await client.Post($"{b}/types/list", new { id = typeId })));
        Assert.Equal("Deleted", Message(await client.Post($"{b}/categories/{categoryId}/delete")));
        Assert.Empty(Rows(await client.Post($"{b}/categories/list", new { id = categoryId })));
    }

    [Fact]
    public async Task Supplement_service_rules_active_filters_and_duplicate_key()
    {
        var client = await _factory.SignIn();
        const string b = "/api/supplementservices";
        Assert.Equal("Category name is required.", Message(await client.Post($"{b}/categories", new { serviceCategoryName = "" })));
        Assert.Equal("Category is required.", Message(await client.Post($"{b}/types", new { serviceTypeName = "Gold" })));
        Assert.Equal("Id is required.", Message(await client.Post($"{b}/types/0/delete")));

        var categoryId = Data(await client.Post($"{b}/categories", new { serviceCategoryName = "Lounges" })).GetProperty("id").GetInt64();
        var typeId = Data(await client.Post($"{b}/types", new { categoryId, serviceTypeName = "Gold" })).GetProperty("id").GetInt64();
        // A soft delete switches the row off: active-only lists leave it out, full lists keep it.
        Assert.Equal("Status changed", Message(await client.Post($"{b}/types/{typeId}/delete?soft=true")));
        Assert.Empty(Rows(await client.Post($"{b}/types/bycategory", new { categoryId })));
        Assert.Single(Rows(await client.Post($"{b}/types/bycategory", new { categoryId, activeOnly = false })));
        Assert.Equal("Status changed", Message(await client.Post($"{b}/categories/{categoryId}/delete?soft=true")));
        Assert.DoesNotContain(Rows(await client.Post($"{b}/categories/list", new { activeOnly = true })), r => r.GetProperty("supplementServiceCategoryId").GetInt64() == categoryId);

        var master = new { supplementServiceCategory = categoryId, supplementServiceType = typeId, supplementServiceName = "Lounge pass", supplementAmount = 50.0 };
        Assert.Equal("Type is required.", Message(await client.Post($"{b}/masters", master with { supplementServiceType = 0L })));
        Assert.Equal("Amount and costing must be non-negative.", Message(await client.Post($"{b}/masters", master with { supplementAmount = -0.01 })));
        Assert.Equal("Created", Message(await client.Post($"{b}/masters", master)));
        Assert.Equal("A supplement service with the same key already exists.", Message(await client.Post($"{b}/masters", master)));
    }
}
