/*
 * Pricing, discounts: account code settings, coupon codes, deals, destination-wise discounts and
 * loyalty points, each saved, read, edited, switched off and deleted through the API, and the rules
 * they rest on (required fields, duplicate coupon codes, current and previous loyalty rules).
 */
namespace AdminApi.Tests;

public class PricingDiscountsTests : IClassFixture<AdminApiFactory>
{
    private readonly AdminApiFactory _factory;

    public PricingDiscountsTests(AdminApiFactory factory) => _factory = factory;

    [Fact]
    public async Task Account_code_settings_save_read_toggle_and_delete()
    {
        var admin = await _factory.SignIn();
        var saved = await admin.Post("/api/accountcodesettings/save", new { accountCode = "ACC-1", agencyId = 5, serviceCharge = 2.5, isActive = true });
        Assert.Equal("Saved successfully", PricingHttp.Message(saved));
        var id = PricingHttp.Id(saved);
        Assert.True(PricingHttp.Data(await admin.Post($"/api/accountcodesettings/{id}")).GetProperty("isActive").GetBoolean());
        Assert.Equal("Updated successfully", PricingHttp.Message(await admin.Post("/api/accountcodesettings/save",
            new { accountcodesettingsID = id, accountCode = "ACC-2", agencyId = 5, isActive = true })));

        await admin.Post($"/api/accountcodesettings/{id}/toggleactive");
        Assert.False(PricingHttp.Data(await admin.Post($"/api/accountcodesettings/{id}")).GetProperty("isActive").GetBoolean());
        Assert.Equal("Deleted", PricingHttp.Message(await admin.PricingDelete($"/api/accountcodesettings/{id}")));
        Assert.Equal("404", PricingHttp.Fails(await admin.Post($"/api/accountcodesettings/{id}"), "code"));
        Assert.Equal("Failed to toggle", PricingHttp.Fails(await admin.Post($"/api/accountcodesettings/{id}/toggleactive")));
    }

    [Fact]
    public async Task Coupon_code_generate_save_list_edit_disable_and_delete()
    {
        var admin = await _factory.SignIn();
        var code = PricingHttp.Data(await admin.Post("/api/couponcodegeneration/generate")).GetString();
        Assert.Matches("^[A-Z0-9]{8}$", code);
        Assert.False(PricingHttp.Data(await admin.Post("/api/couponcodegeneration/exists", new { code })).GetBoolean());

        Assert.Equal("Saved", PricingHttp.Message(await admin.Post("/api/couponcodegeneration/save", new
        {
            couponHeaderCode = code, couponHeaderPropertyType = 1, fromDate = "2025-06-01", toDate = "2025-08-31", discount = 10,
            descriptionEnglish = "Summer"
        })));
        Assert.True(PricingHttp.Data(await admin.Post("/api/couponcodegeneration/exists", new { code })).GetBoolean());
        var row = PricingHttp.List(await admin.Post("/api/couponcodegeneration/list", new { filterCode = code })).Single();
        Assert.Equal("admin", row.GetProperty("userName").GetString());
        Assert.True(row.GetProperty("isPercentage").GetBoolean());
        Assert.Equal(1, row.GetProperty("reusableTime").GetInt32());
        var id = row.GetProperty("couponHeaderId").GetInt64();

        await admin.Post("/api/couponcodegeneration/save", new { couponHeaderId = id, couponHeaderCode = code, couponHeaderPropertyType = 2, discount = 15, isPercentage = false });
        var edit = PricingHttp.Data(await admin.Post($"/api/couponcodegeneration/{id}"));
        Assert.Equal(15, edit.GetProperty("discount").GetDouble());
        Assert.False(edit.GetProperty("isPercentage").GetBoolean());
        Assert.Equal(2, edit.GetProperty("couponHeaderPropertyType").GetInt32());

        // Disabled coupons leave the list for the disabled-only list; a delete removes them.
        Assert.Equal("Disabled", PricingHttp.Message(await admin.Post($"/api/couponcodegeneration/{id}/disable")));
        Assert.Empty(PricingHttp.List(await admin.Post("/api/couponcodegeneration/list", new { filterCode = code })));
        Assert.Single(PricingHttp.List(await admin.Post("/api/couponcodegeneration/list", new { filterCode = code, onlyDisabled = true })));
        Assert.Equal("Deleted", PricingHttp.Message(await admin.Post($"/api/couponcodegeneration/{id}/delete")));
        Assert.Empty(PricingHttp.List(await admin.Post("/api/couponcodegeneration/list", new { filterCode = code, onlyDisabled = true })));
    }

    [Fact]
    public async Task Coupon_save_rules()
    {
        var admin = await _factory.SignIn();
        await admin.Post("/api/couponcodegeneration/save", new { couponHeaderCode = "DUPE1", couponHeaderPropertyType = 1 });
        // A new coupon may not reuse a code (trimmed); a missing property type or code fails.
        Assert.Equal("400", PricingHttp.Fails(await admin.Post("/api/couponcodegeneration/save", new { couponHeaderCode = " DUPE1 ", couponHeaderPropertyType = 1 }), "code"));
        PricingHttp.Fails(await admin.Post("/api/couponcodegeneration/save", new { couponHeaderCode = "NEW1", couponHeaderPropertyType = 0 }));
        PricingHttp.Fails(await admin.Post("/api/couponcodegeneration/save", new { couponHeaderCode = "", couponHeaderPropertyType = 1 }));
        Assert.Equal("Disable failed", PricingHttp.Fails(await admin.Post("/api/couponcodegeneration/0/disable")));
    }

    [Fact]
    public async Task Deal_save_list_read_edit_toggle_and_delete()
    {
        var admin = await _factory.SignIn();
        var saved = await admin.Post("/api/dealmanagement/save", new
        {
            dealName = "Gulf deal", dealCode = "gf10", airlineCode = "KU", agencyId = 7, apiid = 3, discount = "5", markup = "2",
            origin = "KWI", destination = "DXB", isRoundTrip = true, isChild = true, fop = "cc", isMetaSearch = false, metaType = 4
        });
        Assert.Equal("Saved successfully", PricingHttp.Message(saved));
        var deal = PricingHttp.List(await admin.Post("/api/dealmanagement/list")).Single(d => d.GetProperty("dealName").GetString() == "Gulf deal");
        Assert.Equal("GF10", deal.GetProperty("dealCode").GetString());
        Assert.Equal("CC", deal.GetProperty("fop").GetString());
        Assert.Equal("0,1", deal.GetProperty("passengerTypeValue").GetString());
        Assert.Equal("AgencyContract", deal.GetProperty("contractType").GetString());
        Assert.True(deal.GetProperty("isRoundTrip").GetBoolean());
        Assert.Equal(0, deal.GetProperty("metaType").GetInt32());
        Assert.Equal(1, deal.GetProperty("iataBranchId").GetInt32());
        var id = deal.GetProperty("dealId").GetInt64();

        Assert.Equal(id, PricingHttp.Id(await admin.Post("/api/dealmanagement/save", new { dealId = id, dealName = "Gulf deal 2", dealCode = "GF11", airlineCode = "KU", agencyId = 7, apiid = 3 })));
        Assert.Equal("Gulf deal 2", PricingHttp.Data(await admin.Post($"/api/dealmanagement/{id}")).GetProperty("dealName").GetString());

        await admin.Post($"/api/dealmanagement/{id}/toggleactive");
        Assert.False(PricingHttp.Data(await admin.Post($"/api/dealmanagement/{id}")).GetProperty("isActive").GetBoolean());
        await admin.Post($"/api/dealmanagement/{id}/toggleactive");
        Assert.True(PricingHttp.Data(await admin.Post($"/api/dealmanagement/{id}")).GetProperty("isActive").GetBoolean());
        await admin.PricingDelete($"/api/dealmanagement/{id}");
        Assert.Equal("404", PricingHttp.Fails(await admin.Post($"/api/dealmanagement/{id}"), "code"));
    }

    [Fact]
    public async Task Deal_and_account_code_required_fields()
    {
        var admin = await _factory.SignIn();
        Assert.Equal("Airline Code is required", PricingHttp.Fails(await admin.Post("/api/dealmanagement/save", new { dealCode = "X", agencyId = 7, apiid = 3 })));
        Assert.Equal("Deal Code is required", PricingHttp.Fails(await admin.Post("/api/dealmanagement/save", new { airlineCode = "KU", agencyId = 7, apiid = 3 })));
        Assert.Equal("Agency is required", PricingHttp.Fails(await admin.Post("/api/dealmanagement/save", new { dealCode = "X", airlineCode = "KU", apiid = 3 })));
        Assert.Equal("API is required", PricingHttp.Fails(await admin.Post("/api/dealmanagement/save", new { dealCode = "X", airlineCode = "KU", agencyId = 7 })));
        Assert.Equal("Account Code is required", PricingHttp.Fails(await admin.Post("/api/accountcodesettings/save", new { accountCode = " ", agencyId = 5 })));
        Assert.Equal("Agency is required", PricingHttp.Fails(await admin.Post("/api/accountcodesettings/save", new { accountCode = "A" })));
    }

    [Fact]
    public async Task Destination_discount_save_list_filter_edit_toggle_and_delete()
    {
        var admin = await _factory.SignIn();
        var id = PricingHttp.Id(await admin.Post("/api/destinationdiscount/save", new
        {
            name = "KWI-DXB 5%", transactionTypeId = 1, apiId = 2, originCode = "KWI", destinationCode = "DXB,AUH", discount = "5%",
            preferredAirlines = "KU,EK", maxApplicableDiscount = 20.5, isDomesticOrIn = "I", discountApplicableFrom = "2025-01-01T00:00:00"
        }));
        var detail = PricingHttp.Data(await admin.Post($"/api/destinationdiscount/{id}"));
        Assert.Equal("DXB,AUH", detail.GetProperty("destinationCode").GetString());
        Assert.Equal("KU,EK", detail.GetProperty("preferredAirlines").GetString());
        Assert.Equal(20.5m, detail.GetProperty("maxApplicableDiscount").GetDecimal());
        Assert.Equal("I", detail.GetProperty("isDomestic").GetString());
        Assert.Equal("2025-01-01T00:00:00", detail.GetProperty("discountApplicableFrom").GetString());
        Assert.Equal(1, detail.GetProperty("iataBranchId").GetInt32());

        Assert.Single(PricingHttp.List(await admin.Post("/api/destinationdiscount/list", new { apiId = 2, search = "DXB" })));
        Assert.Empty(PricingHttp.List(await admin.Post("/api/destinationdiscount/list", new { apiId = 9 })));
        Assert.Equal("Updated successfully", PricingHttp.Message(await admin.Post("/api/destinationdiscount/save",
            new { discountId = id, name = "KWI-DXB 6%", transactionTypeId = 1, apiId = 2, discount = "6%" })));
        Assert.Equal("6%", PricingHttp.Data(await admin.Post($"/api/destinationdiscount/{id}")).GetProperty("discount").GetString());

        await admin.Post($"/api/destinationdiscount/{id}/toggleactive");
        Assert.False(PricingHttp.Data(await admin.Post($"/api/destinationdiscount/{id}")).GetProperty("isActive").GetBoolean());
        await admin.PricingDelete($"/api/destinationdiscount/{id}");
        Assert.Empty(PricingHttp.List(await admin.Post("/api/destinationdiscount/list", new { apiId = 2 })));
        Assert.Equal("Failed to delete discount", PricingHttp.Fails(await admin.PricingDelete($"/api/destinationdiscount/{id}")));
        Assert.Equal("Property is required", PricingHttp.Fails(await admin.Post("/api/destinationdiscount/save", new { name = "x", apiId = 2 })));
        Assert.Equal("Name is required", PricingHttp.Fails(await admin.Post("/api/destinationdiscount/save", new { transactionTypeId = 1, apiId = 2 })));
    }

    [Fact]
    public async Task Loyalty_points_save_list_read_disable_and_delete()
    {
        var admin = await _factory.SignIn();
        var id = PricingHttp.Id(await admin.Post("/api/loyaltypoints/save", new
        {
            agencyId = 4, transactionTypeId = 1, loyaltyPrice = 100, loyaltyPoints = 10, loyaltyValue = 1.5, validDays = 30, loyaltyType = 0
        }));
        var row = PricingHttp.Data(await admin.Post($"/api/loyaltypoints/{id}"));
        Assert.Equal(10m, row.GetProperty("loyaltyPoints").GetDecimal());
        Assert.Equal(1, row.GetProperty("loyaltyType").GetInt32());
        Assert.Equal(30, (row.GetProperty("expiryDate").GetDateTime() - row.GetProperty("loyaltyDate").GetDateTime()).TotalDays, 0);
        Assert.Equal(id, PricingHttp.List(await admin.Post("/api/loyaltypoints/list", new { agencyId = 4 })).Single().GetProperty("loyaltyId").GetInt64());

        Assert.Equal("Disabled", PricingHttp.Message(await admin.Post($"/api/loyaltypoints/{id}/disable")));
        Assert.Empty(PricingHttp.List(await admin.Post("/api/loyaltypoints/list", new { agencyId = 4 })));
        Assert.False(PricingHttp.Data(await admin.Post($"/api/loyaltypoints/{id}")).GetProperty("isActive").GetBoolean());
        Assert.Equal("Deleted", PricingHttp.Message(await admin.PricingDelete($"/api/loyaltypoints/{id}")));
        Assert.Equal("404", PricingHttp.Fails(await admin.Post($"/api/loyaltypoints/{id}"), "code"));
    }

    [Fact]
    public async Task Loyalty_new_rule_makes_the_earlier_one_previous_and_rules()
    {
        var admin = await _factory.SignIn();
        var first = PricingHttp.Id(await admin.Post("/api/loyaltypoints/save", new { agencyId = 8, transactionTypeId = 2, loyaltyPoints = 5 }));
        var second = PricingHttp.Id(await admin.Post("/api/loyaltypoints/save", new { agencyId = 8, transactionTypeId = 2, loyaltyPoints = 7 }));
        Assert.Equal(second, PricingHttp.List(await admin.Post("/api/loyaltypoints/list", new { agencyId = 8 })).Single().GetProperty("loyaltyId").GetInt64());
        // Neither current nor previous asked for: current ones.
        Assert.Equal(second, PricingHttp.List(await admin.Post("/api/loyaltypoints/list", new { agencyId = 8, showCurrent = false })).Single().GetProperty("loyaltyId").GetInt64());
        Assert.Equal(first, PricingHttp.List(await admin.Post("/api/loyaltypoints/list", new { agencyId = 8, showCurrent = false, showPrevious = true })).Single().GetProperty("loyaltyId").GetInt64());
        Assert.Equal(2, PricingHttp.List(await admin.Post("/api/loyaltypoints/list", new { agencyId = 8, showPrevious = true })).Count);

        Assert.Equal("Property is required", PricingHttp.Fails(await admin.Post("/api/loyaltypoints/save", new { agencyId = 8 })));
    }
}
