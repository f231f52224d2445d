/*
 * Pricing, tax: tax configurations, tax definitions, customer and supplier tax rules and tax
 * regions, each saved, read, edited, switched off and deleted through the API, and the rules they
 * rest on (required fields, the tax type derived from the GST and VAT flags, the names a customer
 * rule takes from its region and definition).
 */
namespace AdminApi.Tests;

public class PricingTaxTests : IClassFixture<AdminApiFactory>
{
    private readonly AdminApiFactory _factory;

    public PricingTaxTests(AdminApiFactory factory) => _factory = factory;

    [Fact]
    public async Task Tax_configuration_save_list_edit_toggle_and_delete()
    {
        var admin = await _factory.SignIn();
        var id = PricingHttp.Id(await admin.Post("/api/taxconfiguration/save", new
        {
            transactionTypeId = 1, subPropertyId = 2, country = "KW", netTax = "5", isGST = true, isVAT = false, igst = "1", bookingType = "Flight"
        }));
        var row = PricingHttp.List(await admin.Post("/api/taxconfiguration/list", new { country = "KW" })).Single();
        Assert.Equal("GST", row.GetProperty("taxType").GetString());
        Assert.Equal("5", row.GetProperty("netTax").GetString());
        Assert.Equal(2, row.GetProperty("subPropertyId").GetInt32());
        Assert.Equal("0", row.GetProperty("cgst").GetString());
        Assert.Equal("admin", row.GetProperty("userName").GetString());
        Assert.Empty(PricingHttp.List(await admin.Post("/api/taxconfiguration/list", new { country = "AE" })));

        Assert.Equal(id, PricingHttp.Id(await admin.Post("/api/taxconfiguration/save", new { taxId = id, transactionTypeId = 1, subPropertyId = 2, country = "KW", netTax = "7" })));
        var detail = PricingHttp.Data(await admin.Post($"/api/taxconfiguration/{id}"));
        Assert.Equal("VAT", detail.GetProperty("taxType").GetString());

        // The toggle writes the row back with only IsActive flipped.
        await admin.Post($"/api/taxconfiguration/{id}/toggleactive");
        detail = PricingHttp.Data(await admin.Post($"/api/taxconfiguration/{id}"));
        Assert.False(detail.GetProperty("isActive").GetBoolean());
        Assert.Equal("7", detail.GetProperty("netTax").GetString());
        Assert.Equal("KW", detail.GetProperty("country").GetString());

        Assert.Equal("Deleted", PricingHttp.Message(await admin.PricingDelete($"/api/taxconfiguration/{id}")));
        Assert.Equal("404", PricingHttp.Fails(await admin.Post($"/api/taxconfiguration/{id}"), "code"));
        Assert.Equal("Failed to toggle tax config", PricingHttp.Fails(await admin.Post($"/api/taxconfiguration/{id}/toggleactive")));
    }

    [Fact]
    public async Task Tax_definition_save_list_by_type_edit_and_delete()
    {
        var admin = await _factory.SignIn();
        var saved = await admin.Post("/api/taxdefinition/save", new { code = "VAT5", title = "VAT 5%", applicablePer = 5, tax_Type = " " });
        var id = PricingHttp.Id(saved);
        var row = PricingHttp.List(await admin.Post("/api/taxdefinition/bytype/OUTPUT%20TAX")).Single(d => d.GetProperty("id").GetInt64() == id);
        Assert.Equal("Applicable", row.GetProperty("tax_Scope").GetString());
        Assert.Equal("admin", row.GetProperty("createdBy").GetString());
        Assert.DoesNotContain(PricingHttp.List(await admin.Post("/api/taxdefinition/bytype/Input%20Tax")), d => d.GetProperty("id").GetInt64() == id);

        Assert.Equal("Updated successfully", PricingHttp.Message(await admin.Post("/api/taxdefinition/save", new { id, code = "VAT5", title = "VAT five", applicablePer = 5.5, isShow_Financial_Doc = true })));
        var detail = PricingHttp.Data(await admin.Post($"/api/taxdefinition/{id}"));
        Assert.Equal("VAT five", detail.GetProperty("title").GetString());
        Assert.Equal(5.5m, detail.GetProperty("applicablePer").GetDecimal());
        Assert.True(detail.GetProperty("isShow_Financial_Doc").GetBoolean());

        await admin.PricingDelete($"/api/taxdefinition/{id}");
        Assert.DoesNotContain(PricingHttp.List(await admin.Post("/api/taxdefinition/list")), d => d.GetProperty("id").GetInt64() == id);
        Assert.Equal("Failed to delete tax definition", PricingHttp.Fails(await admin.PricingDelete($"/api/taxdefinition/{id}")));
    }

    [Fact]
    public async Task Tax_region_save_list_edit_toggle_and_delete()
    {
        var admin = await _factory.SignIn();
        // A new region reports the id it was sent with, 0.
        Assert.Equal(0, PricingHttp.Id(await admin.Post("/api/taxregion/save", new { regionCode = "GCC", regionName = "Gulf", countries = "KW,AE,SA" })));
        var region = PricingHttp.List(await admin.Post("/api/taxregion/list")).Single(r => r.GetProperty("regionCode").GetString() == "GCC");
        Assert.Equal("KW,AE,SA", region.GetProperty("countries").GetString());
        var id = region.GetProperty("regionId").GetInt32();

        await admin.Post($"/api/taxregion/{id}/toggleactive");
        var read = PricingHttp.Data(await admin.Post($"/api/taxregion/{id}"));
        Assert.False(read.GetProperty("isActive").GetBoolean());
        Assert.Equal("Gulf", read.GetProperty("regionName").GetString());
        Assert.Equal(id, PricingHttp.Id(await admin.Post("/api/taxregion/save", new { regionId = id, regionCode = "GCC", regionName = "Gulf states", countries = "KW,AE" })));
        read = PricingHttp.Data(await admin.Post($"/api/taxregion/{id}"));
        Assert.Equal("Gulf states", read.GetProperty("regionName").GetString());
        Assert.True(read.GetProperty("isActive").GetBoolean());

        await admin.PricingDelete($"/api/taxregion/{id}");
        Assert.Equal("404", PricingHttp.Fails(await admin.Post($"/api/taxregion/{id}"), "code"));
    }

    [Fact]
    public async Task Tax_customer_rule_save_list_edit_and_delete_with_region_and_definition_names()
    {
        var admin = await _factory.SignIn();
        await admin.Post("/api/taxregion/save", new { regionCode = "KW", regionName = "Kuwait", countries = "KW" });
        var regionId = PricingHttp.List(await admin.Post("/api/taxregion/list")).Single(r => r.GetProperty("regionCode").GetString() == "KW").GetProperty("regionId").GetInt32();
        var taxId = PricingHttp.Id(await admin.Post("/api/taxdefinition/save", new { code = "ST", title = "Service tax" }));

        var id = PricingHttp.Id(await admin.Post("/api/taxmanagementcustomer/save", new
        {
            propertyId = 1, placeOfSupply = regionId, supplierLocation = regionId, applyTax = 1, priceTo = 1000, taxAppliedOn = 2,
            applicableTax = taxId, taxType = 2, hapId = 4, validityFrom = "2025-01-01T00:00:00"
        }));
        var row = PricingHttp.List(await admin.Post("/api/taxmanagementcustomer/list/2")).Single();
        Assert.Equal("Kuwait", row.GetProperty("placeOfSupplyName").GetString());
        Assert.Equal("Service tax", row.GetProperty("applicableTaxName").GetString());
        Assert.Equal("Markup", row.GetProperty("taxApplied").GetString());
        Assert.Equal(4, row.GetProperty("hapId").GetInt32());
        Assert.Empty(PricingHttp.List(await admin.Post("/api/taxmanagementcustomer/list/1")));

        Assert.Equal(id, PricingHttp.Id(await admin.Post("/api/taxmanagementcustomer/save", new { id, propertyId = 2, placeOfSupply = regionId, taxAppliedOn = 3, applicableTax = taxId, taxType = 2 })));
        var detail = PricingHttp.Data(await admin.Post($"/api/taxmanagementcustomer/{id}"));
        Assert.Equal("PaymentGatewayCharge", detail.GetProperty("taxApplied").GetString());
        Assert.Equal("admin", detail.GetProperty("modifiedBy").GetString());

        await admin.PricingDelete($"/api/taxmanagementcustomer/{id}");
        Assert.Equal("404", PricingHttp.Fails(await admin.Post($"/api/taxmanagementcustomer/{id}"), "code"));
        Assert.Equal("Failed to delete tax customer", PricingHttp.Fails(await admin.PricingDelete($"/api/taxmanagementcustomer/{id}")));
    }

    [Fact]
    public async Task Tax_required_fields()
    {
        var admin = await _factory.SignIn();
        Assert.Equal("Property is required", PricingHttp.Fails(await admin.Post("/api/taxconfiguration/save", new { netTax = "5" })));
        Assert.Equal("Tax rate is required", PricingHttp.Fails(await admin.Post("/api/taxconfiguration/save", new { transactionTypeId = 1, netTax = " " })));
        Assert.Equal("Code is required", PricingHttp.Fails(await admin.Post("/api/taxdefinition/save", new { title = "x" })));
        Assert.Equal("Title is required", PricingHttp.Fails(await admin.Post("/api/taxdefinition/save", new { code = "x" })));
        Assert.Equal("Please add country", PricingHttp.Fails(await admin.Post("/api/taxregion/save", new { regionCode = "EU", regionName = "Europe" })));
        Assert.Equal("Place of Supply is required", PricingHttp.Fails(await admin.Post("/api/taxmanagementcustomer/save", new { propertyId = 1, applicableTax = 1, taxAppliedOn = 1 })));
        Assert.Equal("TaxType must be 1 (Customer) or 2 (Supplier)", PricingHttp.Fails(await admin.Post("/api/taxmanagementcustomer/save",
            new { propertyId = 1, placeOfSupply = 1, applicableTax = 1, taxAppliedOn = 1, taxType = 3 })));
    }
}
