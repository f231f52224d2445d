/*
 * Pricing, tax: tax configurations, tax definitions, customer and supplier tax rules and tax
 * regions, each saved, read, edited, switched off and deleted through the API, and the rules they
 * rest on (required fields, the tax type derived from the GST and VAT flags, the names a customer
 * rule takes from its region and definition).
 */
namespace AdminApi.Tests;

/// <summary>
/// One AdminApiFactory and its database are shared by every test here through the xUnit class
/// fixture, so rows saved by one test can still be present in another; lookups in the shared tables
/// pick rows by id or code rather than by position.
/// </summary>
public class PricingTaxTests : IClassFixture<AdminApiFactory>
{
    private readonly AdminApiFactory _factory;

    public PricingTaxTests(AdminApiFactory factory)
    {
        _factory = factory;
        // The constructor runs before each test, so INSERT OR IGNORE lets branch 1, agency 5 and
        // transaction types 1 and 2 go in once and be skipped afterwards instead of failing on
        // their keys; these rows supply the branch, agency and transaction type names the
        // configuration list reports.
        _factory.Database.RunScript("""
            INSERT OR IGNORE INTO IATABranches (IATABranchId, BranchName) VALUES (1, 'Kuwait City');
            INSERT OR IGNORE INTO AgencyDetails (AgencyId, AgencyName, IATABranchId) VALUES (5, 'Blue Sky', 1);
            INSERT OR IGNORE INTO TransactionType (Id, TransactionTypeId, TransactionType) VALUES (1, 1, 'Flight'), (2, 2, 'Hotel');
            """);
    }

    [Fact]
    public async Task Tax_configuration_save_list_edit_toggle_and_delete()
    {
        var admin = await _factory.SignIn();
        // The save sends isGST true and isVAT false with only igst filled, and the returned id is
        // used for every later call in this test.
        var id = (await admin.Post("/api/taxconfiguration/save", new
        {
            transactionTypeId = 1, subPropertyId = 2, agencyId = 5, country = "KW", netTax = "5", isGST = true, isVAT = false, igst = "1", bookingType = "Flight"
        })).Succeeded().Id();
        // Single throws unless exactly one configuration has country KW. The row should show
        // taxType "GST" from the flags, cgst "0" because only igst was sent, the signed-in user as
        // userName, and the names joined from the seed: agency 5, its branch 1 and transaction
        // type 1.
        var row = (await admin.Post("/api/taxconfiguration/list", new { country = "KW" })).Succeeded().Rows().Single();
        Assert.Equal("GST", row.GetProperty("taxType").GetString());
        Assert.Equal("5", row.GetProperty("netTax").GetString());
        Assert.Equal(2, row.GetProperty("subPropertyId").GetInt32());
        Assert.Equal("0", row.GetProperty("cgst").GetString());
        Assert.Equal("admin", row.GetProperty("userName").GetString());
        Assert.Equal(("Kuwait City", "Blue Sky", "Flight"), (row.GetProperty("iataBranchName").GetString(), row.GetProperty("agencyName").GetString(), row.GetProperty("transactionTypeName").GetString()));
        // A country with no configurations gives a successful empty list, not a failure.
        Assert.Empty((await admin.Post("/api/taxconfiguration/list", new { country = "AE" })).Succeeded().Rows());

        // Sending taxId edits the same row and returns its id. This edit sends neither isGST nor
        // isVAT, and the detail then reads "VAT", so without the GST flag the derived type is VAT.
        Assert.Equal(id, (await admin.Post("/api/taxconfiguration/save", new { taxId = id, transactionTypeId = 1, subPropertyId = 2, country = "KW", netTax = "7" })).Succeeded().Id());
        var detail = (await admin.Post($"/api/taxconfiguration/{id}")).Succeeded().Data();
        Assert.Equal("VAT", detail.GetProperty("taxType").GetString());

        // The toggle writes the row back with only IsActive flipped.
        await admin.Post($"/api/taxconfiguration/{id}/toggleactive");
        detail = (await admin.Post($"/api/taxconfiguration/{id}")).Succeeded().Data();
        Assert.False(detail.GetProperty("isActive").GetBoolean());
        // "7" is the edited rate, not the first "5", so the toggle kept the values of the latest
        // save.
        Assert.Equal("7", detail.GetProperty("netTax").GetString());
        Assert.Equal("KW", detail.GetProperty("country").GetString());

        // After the delete, a read answers with code "404" and a toggle fails with its own
        // message, so neither call brings the row back.
        Assert.Equal("Deleted", (await admin.Delete($"/api/taxconfiguration/{id}")).Succeeded().Message());
        Assert.Equal("404", (await admin.Post($"/api/taxconfiguration/{id}")).Failure("code"));
        Assert.Equal("Failed to toggle tax config", (await admin.Post($"/api/taxconfiguration/{id}/toggleactive")).Failure());
    }

    [Fact]
    public async Task Tax_definition_save_list_by_type_edit_and_delete()
    {
        var admin = await _factory.SignIn();
        // tax_Type is a single space, yet the definition is listed under "OUTPUT TAX" and not
        // under "Input Tax", so a blank type is stored as output tax. The space in the path
        // segment is sent URL-encoded as %20.
        var saved = await admin.Post("/api/taxdefinition/save", new { code = "VAT5", title = "VAT 5%", applicablePer = 5, tax_Type = " " });
        var id = saved.Succeeded().Id();
        // The predicate on id is needed because other tests save definitions into the same shared
        // table.
        var row = (await admin.Post("/api/taxdefinition/bytype/OUTPUT%20TAX")).Succeeded().Rows().Single(d => d.GetProperty("id").GetInt64() == id);
        Assert.Equal("Applicable", row.GetProperty("tax_Scope").GetString());
        Assert.Equal("admin", row.GetProperty("createdBy").GetString());
        Assert.DoesNotContain((await admin.Post("/api/taxdefinition/bytype/Input%20Tax")).Succeeded().Rows(), d => d.GetProperty("id").GetInt64() == id);

        // A save that carries an id is an update and answers with a message instead of an id; 5.5
        // checks that the rate keeps its fraction when read back as a decimal.
        Assert.Equal("Updated successfully", (await admin.Post("/api/taxdefinition/save", new { id, code = "VAT5", title = "VAT five", applicablePer = 5.5, isShow_Financial_Doc = true })).Succeeded().Message());
        var detail = (await admin.Post($"/api/taxdefinition/{id}")).Succeeded().Data();
        Assert.Equal("VAT five", detail.GetProperty("title").GetString());
        Assert.Equal(5.5m, detail.GetProperty("applicablePer").GetDecimal());
        Assert.True(detail.GetProperty("isShow_Financial_Doc").GetBoolean());

        // Once deleted, the definition leaves the list, and deleting the same id again fails with
        // a message.
        await admin.Delete($"/api/taxdefinition/{id}");
        Assert.DoesNotContain((await admin.Post("/api/taxdefinition/list")).Succeeded().Rows(), d => d.GetProperty("id").GetInt64() == id);
        Assert.Equal("Failed to delete tax definition", (await admin.Delete($"/api/taxdefinition/{id}")).Failure());
    }

    [Fact]
    public async Task Tax_region_save_list_edit_toggle_and_delete()
    {
        var admin = await _factory.SignIn();
        // A new region reports the id it was sent with, 0.
        Assert.Equal(0, (await admin.Post("/api/taxregion/save", new { regionCode = "GCC", regionName = "Gulf", countries = "KW,AE,SA" })).Succeeded().Id());
        // The save reply gives no usable id for a new region, so the id comes from the list by
        // region code, which must be unique in the shared table.
        var region = (await admin.Post("/api/taxregion/list")).Succeeded().Rows().Single(r => r.GetProperty("regionCode").GetString() == "GCC");
        Assert.Equal("KW,AE,SA", region.GetProperty("countries").GetString());
        var id = region.GetProperty("regionId").GetInt32();

        await admin.Post($"/api/taxregion/{id}/toggleactive");
        var read = (await admin.Post($"/api/taxregion/{id}")).Succeeded().Data();
        Assert.False(read.GetProperty("isActive").GetBoolean());
        Assert.Equal("Gulf", read.GetProperty("regionName").GetString());
        // This edit sends no isActive, yet the read after it is active although the toggle had
        // left the region inactive, so a save sets the region active again.
        Assert.Equal(id, (await admin.Post("/api/taxregion/save", new { regionId = id, regionCode = "GCC", regionName = "Gulf states", countries = "KW,AE" })).Succeeded().Id());
        read = (await admin.Post($"/api/taxregion/{id}")).Succeeded().Data();
        Assert.Equal("Gulf states", read.GetProperty("regionName").GetString());
        Assert.True(read.GetProperty("isActive").GetBoolean());

        await admin.Delete($"/api/taxregion/{id}");
        // A deleted region reads as failure code "404".
        Assert.Equal("404", (await admin.Post($"/api/taxregion/{id}")).Failure("code"));
    }

    [Fact]
    public async Task Tax_customer_rule_save_list_edit_and_delete_with_region_and_definition_names()
    {
        var admin = await _factory.SignIn();
        await admin.Post("/api/taxregion/save", new { regionCode = "KW", regionName = "Kuwait", countries = "KW" });
        // As with any new region, the id is looked up in the list by its code "KW".
        var regionId = (await admin.Post("/api/taxregion/list")).Succeeded().Rows().Single(r => r.GetProperty("regionCode").GetString() == "KW").GetProperty("regionId").GetInt32();
        // A definition with only code and title is enough to serve as the applicable tax; its
        // title is what the rule reports as applicableTaxName.
        var taxId = (await admin.Post("/api/taxdefinition/save", new { code = "ST", title = "Service tax" })).Succeeded().Id();

        // The same region is both place of supply and supplier location. taxAppliedOn 2 is
        // expected back as "Markup", and property 1 is named "Flight" from the seeded transaction
        // type row.
        var id = (await admin.Post("/api/taxmanagementcustomer/save", new
        {
            propertyId = 1, placeOfSupply = regionId, supplierLocation = regionId, applyTax = 1, priceTo = 1000, taxAppliedOn = 2,
            applicableTax = taxId, taxType = 2, hapId = 4, validityFrom = "2025-01-01T00:00:00"
        })).Succeeded().Id();
        // The last path segment is the rule's taxType: the rule saved with taxType 2 is the only
        // row under list/2, and list/1 is empty.
        var row = (await admin.Post("/api/taxmanagementcustomer/list/2")).Succeeded().Rows().Single();
        Assert.Equal("Kuwait", row.GetProperty("placeOfSupplyName").GetString());
        Assert.Equal("Service tax", row.GetProperty("applicableTaxName").GetString());
        Assert.Equal("Markup", row.GetProperty("taxApplied").GetString());
        Assert.Equal(4, row.GetProperty("hapId").GetInt32());
        Assert.Equal("Flight", row.GetProperty("propertyName").GetString());
        Assert.Empty((await admin.Post("/api/taxmanagementcustomer/list/1")).Succeeded().Rows());

        // Editing by id returns the same id; taxAppliedOn 3 then reads "PaymentGatewayCharge" and
        // modifiedBy holds the signed-in user.
        Assert.Equal(id, (await admin.Post("/api/taxmanagementcustomer/save", new { id, propertyId = 2, placeOfSupply = regionId, taxAppliedOn = 3, applicableTax = taxId, taxType = 2 })).Succeeded().Id());
        var detail = (await admin.Post($"/api/taxmanagementcustomer/{id}")).Succeeded().Data();
        Assert.Equal("PaymentGatewayCharge", detail.GetProperty("taxApplied").GetString());
        Assert.Equal("admin", detail.GetProperty("modifiedBy").GetString());

        await admin.Delete($"/api/taxmanagementcustomer/{id}");
        // After the delete, a read gives code "404" and a second delete fails with a message.
        Assert.Equal("404", (await admin.Post($"/api/taxmanagementcustomer/{id}")).Failure("code"));
        Assert.Equal("Failed to delete tax customer", (await admin.Delete($"/api/taxmanagementcustomer/{id}")).Failure());
    }

    [Fact]
    public async Task Tax_required_fields()
    {
        var admin = await _factory.SignIn();
        // Each save leaves out one required field. With no transactionTypeId the check fails on
        // the property even though a rate is sent, and a rate of one space counts as missing.
        Assert.Equal("Property is required", (await admin.Post("/api/taxconfiguration/save", new { netTax = "5" })).Failure());
        Assert.Equal("Tax rate is required", (await admin.Post("/api/taxconfiguration/save", new { transactionTypeId = 1, netTax = " " })).Failure());
        Assert.Equal("Code is required", (await admin.Post("/api/taxdefinition/save", new { title = "x" })).Failure());
        Assert.Equal("Title is required", (await admin.Post("/api/taxdefinition/save", new { code = "x" })).Failure());
        // A region with code and name but no countries is refused.
        Assert.Equal("Please add country", (await admin.Post("/api/taxregion/save", new { regionCode = "EU", regionName = "Europe" })).Failure());
        Assert.Equal("Place of Supply is required", (await admin.Post("/api/taxmanagementcustomer/save", new { propertyId = 1, applicableTax = 1, taxAppliedOn = 1 })).Failure());
        // This call fills every field checked before taxType, so only the value 3, outside 1 and
        // 2, fails.
        Assert.Equal("TaxType must be 1 (Customer) or 2 (Supplier)", (await admin.Post("/api/taxmanagementcustomer/save",
            new { propertyId = 1, placeOfSupply = 1, applicableTax = 1, taxAppliedOn = 1, taxType = 3 })).Failure());
    }
}
