/*
 * Pricing, discounts: account code settings, coupon codes, deals, destination-wise discounts and
 * loyalty points, each saved, read, edited, switched off and deleted through the API, and the rules
 * they rest on (required fields, duplicate coupon codes, current and previous loyalty rules).
 */
namespace AdminApi.Tests;

/// <summary>
/// xUnit builds one AdminApiFactory for this class and hands it to every test, so rows saved by one
/// test can still be there when the next one runs. Each test therefore keeps to its own agency ids,
/// codes or names, or picks its row by id, before it checks a list with Single or Empty.
/// </summary>
public class PricingDiscountsTests : IClassFixture<AdminApiFactory>
{
    /// <summary>
    /// Holds the shared fixture: its Database is seeded in the constructor, and its SignIn opens
    /// the admin session that each test posts through.
    /// </summary>
    private readonly AdminApiFactory _factory;

    public PricingDiscountsTests(AdminApiFactory factory)
    {
        _factory = factory;
        // xUnit creates a new instance of this class for every test, so this script runs again
        // before each one. INSERT OR IGNORE lets those later runs skip keys that already exist
        // instead of failing. The tests read these names back: branch 1 'Kuwait HQ', agency 4
        // 'Falcon Tours', agency 5 'Gulf Travel', agency 7 'Desert Trips', API 2 'Amadeus', API 3
        // 'Sabre' and transaction type id 1 'Flight'.
        _factory.Database.RunScript("""
            INSERT OR IGNORE INTO IATABranches (IATABranchId, BranchName) VALUES (1, 'Kuwait HQ');
            INSERT OR IGNORE INTO AgencyDetails (AgencyId, AgencyName) VALUES (4, 'Falcon Tours'), (5, 'Gulf Travel'), (7, 'Desert Trips');
            INSERT OR IGNORE INTO APIMaster (APIId, APIName) VALUES (2, 'Amadeus'), (3, 'Sabre');
            INSERT OR IGNORE INTO TransactionType (Id, TransactionTypeId, TransactionType) VALUES (1, 1, 'Flight'), (2, 3, 'Hotel');
            """);
    }

    [Fact]
    public async Task Account_code_settings_save_read_toggle_and_delete()
    {
        var admin = await _factory.SignIn();
        // A save with no id creates the row and answers "Saved successfully" along with the new
        // row's Id. The same endpoint with accountcodesettingsID filled in updates instead, and
        // the check further down tells the two apart by its "Updated successfully" message.
        var saved = await admin.Post("/api/accountcodesettings/save", new { accountCode = "ACC-1", agencyId = 5, serviceCharge = 2.5, isActive = true });
        Assert.Equal("Saved successfully", saved.Succeeded().Message());
        var id = saved.Succeeded().Id();
        // Reads are POSTs to the id path. agencyName is not part of the request; it comes back as
        // 'Gulf Travel', the name seeded for agency 5.
        var read = (await admin.Post($"/api/accountcodesettings/{id}")).Succeeded().Data();
        Assert.True(read.GetProperty("isActive").GetBoolean());
        Assert.Equal("ACC-1", read.Str("accountCode"));
        Assert.Equal(2.5m, read.GetProperty("serviceCharge").GetDecimal());
        Assert.Equal("Gulf Travel", read.Str("agencyName"));
        Assert.Equal("Updated successfully", (await admin.Post("/api/accountcodesettings/save",
            new { accountcodesettingsID = id, accountCode = "ACC-2", agencyId = 5, isActive = true })).Succeeded().Message());
        // The list may hold rows from other tests, so the row is picked by its id, which the list
        // calls acid. Neither save sent a branch, yet the row names 'Kuwait HQ', seeded as branch
        // 1.
        var listed = (await admin.Post("/api/accountcodesettings/list")).Succeeded().Rows().Single(r => r.GetProperty("acid").GetInt64() == id);
        Assert.Equal("ACC-2", listed.Str("accountCode"));
        Assert.Equal("Kuwait HQ", listed.Str("branchName"));

        // The toggle must come before the delete. After the delete, the read fails with code "404"
        // and a toggle of the same id fails with "Failed to toggle", which the last two checks
        // rely on.
        await admin.Post($"/api/accountcodesettings/{id}/toggleactive");
        Assert.False((await admin.Post($"/api/accountcodesettings/{id}")).Succeeded().Data().GetProperty("isActive").GetBoolean());
        Assert.Equal("Deleted", (await admin.Delete($"/api/accountcodesettings/{id}")).Succeeded().Message());
        Assert.Equal("404", (await admin.Post($"/api/accountcodesettings/{id}")).Failure("code"));
        Assert.Equal("Failed to toggle", (await admin.Post($"/api/accountcodesettings/{id}/toggleactive")).Failure());
    }

    [Fact]
    public async Task Coupon_code_generate_save_list_edit_disable_and_delete()
    {
        var admin = await _factory.SignIn();
        // The generated code comes back as the Data string itself and must be eight upper-case
        // letters or digits. Until it is saved, exists reports false for it; after the save below
        // it reports true.
        var code = (await admin.Post("/api/couponcodegeneration/generate")).Succeeded().Data().GetString();
        Assert.Matches("^[A-Z0-9]{8}$", code);
        Assert.False((await admin.Post("/api/couponcodegeneration/exists", new { code })).Succeeded().Data().GetBoolean());

        Assert.Equal("Saved", (await admin.Post("/api/couponcodegeneration/save", new
        {
            couponHeaderCode = code, couponHeaderPropertyType = 1, fromDate = "2025-06-01", toDate = "2025-08-31", discount = 10,
            descriptionEnglish = "Summer"
        })).Succeeded().Message());
        Assert.True((await admin.Post("/api/couponcodegeneration/exists", new { code })).Succeeded().Data().GetBoolean());
        // filterCode narrows the list to this one code. Neither isPercentage nor reusableTime was
        // sent, yet the row shows true and 1. userName is the signed-in "admin", and property type
        // 1 shows as 'Flight', the name seeded for transaction type id 1.
        var row = (await admin.Post("/api/couponcodegeneration/list", new { filterCode = code })).Succeeded().Rows().Single();
        Assert.Equal("admin", row.GetProperty("userName").GetString());
        Assert.Equal("Flight", row.Str("couponHeaderPropertyTypeText"));
        Assert.True(row.GetProperty("isPercentage").GetBoolean());
        Assert.Equal(1, row.GetProperty("reusableTime").GetInt32());
        var id = row.GetProperty("couponHeaderId").GetInt64();

        // Sending couponHeaderId turns this save into an edit. The discount goes from 10 to 15,
        // the property type from 1 to 2 and isPercentage from true to false, and the read below
        // checks each change.
        await admin.Post("/api/couponcodegeneration/save", new { couponHeaderId = id, couponHeaderCode = code, couponHeaderPropertyType = 2, discount = 15, isPercentage = false });
        var edit = (await admin.Post($"/api/couponcodegeneration/{id}")).Succeeded().Data();
        Assert.Equal(15, edit.GetProperty("discount").GetDouble());
        Assert.False(edit.GetProperty("isPercentage").GetBoolean());
        Assert.Equal(2, edit.GetProperty("couponHeaderPropertyType").GetInt32());

        // Disabled coupons leave the list for the disabled-only list; a delete removes them.
        Assert.Equal("Disabled", (await admin.Post($"/api/couponcodegeneration/{id}/disable")).Succeeded().Message());
        Assert.Empty((await admin.Post("/api/couponcodegeneration/list", new { filterCode = code })).Succeeded().Rows());
        Assert.Single((await admin.Post("/api/couponcodegeneration/list", new { filterCode = code, onlyDisabled = true })).Succeeded().Rows());
        // Coupons are disabled and deleted by POSTs to their own sub-paths, whereas account codes,
        // deals, destination discounts and loyalty points use HTTP DELETE.
        Assert.Equal("Deleted", (await admin.Post($"/api/couponcodegeneration/{id}/delete")).Succeeded().Message());
        Assert.Empty((await admin.Post("/api/couponcodegeneration/list", new { filterCode = code, onlyDisabled = true })).Succeeded().Rows());
    }

    [Fact]
    public async Task Coupon_save_rules()
    {
        var admin = await _factory.SignIn();
        // This save's answer is not checked. It only puts DUPE1 in place, so that " DUPE1 ", once
        // trimmed, collides with it and gets code "400".
        await admin.Post("/api/couponcodegeneration/save", new { couponHeaderCode = "DUPE1", couponHeaderPropertyType = 1 });
        // A new coupon may not reuse a code (trimmed); a missing property type or code fails.
        Assert.Equal("400", (await admin.Post("/api/couponcodegeneration/save", new { couponHeaderCode = " DUPE1 ", couponHeaderPropertyType = 1 })).Failure("code"));
        (await admin.Post("/api/couponcodegeneration/save", new { couponHeaderCode = "NEW1", couponHeaderPropertyType = 0 })).Failure();
        (await admin.Post("/api/couponcodegeneration/save", new { couponHeaderCode = "", couponHeaderPropertyType = 1 })).Failure();
        // No coupon has id 0, so disabling it fails with the message "Disable failed".
        Assert.Equal("Disable failed", (await admin.Post("/api/couponcodegeneration/0/disable")).Failure());
    }

    [Fact]
    public async Task Deal_save_list_read_edit_toggle_and_delete()
    {
        var admin = await _factory.SignIn();
        // discount and markup are sent as strings. The list row below shows how the save changes
        // the input: dealCode gf10 and fop cc come back upper-cased, isChild true gives
        // passengerTypeValue "0,1", and metaType 4 comes back as 0 with isMetaSearch false. A deal
        // with an agency is listed as an "AgencyContract".
        var saved = await admin.Post("/api/dealmanagement/save", new
        {
            dealName = "Gulf deal", dealCode = "gf10", airlineCode = "KU", agencyId = 7, apiid = 3, discount = "5", markup = "2",
            origin = "KWI", destination = "DXB", isRoundTrip = true, isChild = true, fop = "cc", isMetaSearch = false, metaType = 4
        });
        Assert.Equal("Saved successfully", saved.Succeeded().Message());
        var deal = (await admin.Post("/api/dealmanagement/list")).Succeeded().Rows().Single(d => d.GetProperty("dealName").GetString() == "Gulf deal");
        Assert.Equal("GF10", deal.GetProperty("dealCode").GetString());
        Assert.Equal("CC", deal.GetProperty("fop").GetString());
        Assert.Equal("0,1", deal.GetProperty("passengerTypeValue").GetString());
        Assert.Equal("AgencyContract", deal.GetProperty("contractType").GetString());
        Assert.True(deal.GetProperty("isRoundTrip").GetBoolean());
        Assert.Equal(0, deal.GetProperty("metaType").GetInt32());
        // No branch was sent, yet the deal carries branch 1. The three names come from the seeded
        // branch 1, agency 7 and API 3.
        Assert.Equal(1, deal.GetProperty("iataBranchId").GetInt32());
        Assert.Equal(new[] { "Kuwait HQ", "Desert Trips", "Sabre" }, new[] { deal.Str("iataBranchName"), deal.Str("agencyName"), deal.Str("apiName") });
        var id = deal.GetProperty("dealId").GetInt64();

        // Saving with dealId edits the same row: the Id in the answer equals the one sent, and the
        // read shows the new name.
        Assert.Equal(id, (await admin.Post("/api/dealmanagement/save", new { dealId = id, dealName = "Gulf deal 2", dealCode = "GF11", airlineCode = "KU", agencyId = 7, apiid = 3 })).Succeeded().Id());
        Assert.Equal("Gulf deal 2", (await admin.Post($"/api/dealmanagement/{id}")).Succeeded().Data().GetProperty("dealName").GetString());

        // Two toggles in a row bring the deal back to active, so each toggle flips isActive rather
        // than only switching it off.
        await admin.Post($"/api/dealmanagement/{id}/toggleactive");
        Assert.False((await admin.Post($"/api/dealmanagement/{id}")).Succeeded().Data().GetProperty("isActive").GetBoolean());
        await admin.Post($"/api/dealmanagement/{id}/toggleactive");
        Assert.True((await admin.Post($"/api/dealmanagement/{id}")).Succeeded().Data().GetProperty("isActive").GetBoolean());
        // The delete's answer is not checked; instead, the read after it must fail with code
        // "404".
        await admin.Delete($"/api/dealmanagement/{id}");
        Assert.Equal("404", (await admin.Post($"/api/dealmanagement/{id}")).Failure("code"));
    }

    [Fact]
    public async Task Deal_and_account_code_required_fields()
    {
        var admin = await _factory.SignIn();
        // Each save leaves out one required field and expects the message naming it. For account
        // codes, a code of a single space counts as missing.
        Assert.Equal("Airline Code is required", (await admin.Post("/api/dealmanagement/save", new { dealCode = "X", agencyId = 7, apiid = 3 })).Failure());
        Assert.Equal("Deal Code is required", (await admin.Post("/api/dealmanagement/save", new { airlineCode = "KU", agencyId = 7, apiid = 3 })).Failure());
        Assert.Equal("Agency is required", (await admin.Post("/api/dealmanagement/save", new { dealCode = "X", airlineCode = "KU", apiid = 3 })).Failure());
        Assert.Equal("API is required", (await admin.Post("/api/dealmanagement/save", new { dealCode = "X", airlineCode = "KU", agencyId = 7 })).Failure());
        Assert.Equal("Account Code is required", (await admin.Post("/api/accountcodesettings/save", new { accountCode = " ", agencyId = 5 })).Failure());
        Assert.Equal("Agency is required", (await admin.Post("/api/accountcodesettings/save", new { accountCode = "A" })).Failure());
    }

    [Fact]
    public async Task Destination_discount_save_list_filter_edit_toggle_and_delete()
    {
        var admin = await _factory.SignIn();
        // The discount is sent as the string "5%". isDomesticOrIn comes back from the read under
        // the name isDomestic. No branch was sent, yet the read shows branch 1, 'Kuwait HQ'.
        var id = (await admin.Post("/api/destinationdiscount/save", new
        {
            name = "KWI-DXB 5%", transactionTypeId = 1, apiId = 2, agencyId = 5, originCode = "KWI", destinationCode = "DXB,AUH", discount = "5%",
            preferredAirlines = "KU,EK", maxApplicableDiscount = 20.5, isDomesticOrIn = "I", discountApplicableFrom = "2025-01-01T00:00:00"
        })).Succeeded().Id();
        var detail = (await admin.Post($"/api/destinationdiscount/{id}")).Succeeded().Data();
        Assert.Equal("DXB,AUH", detail.GetProperty("destinationCode").GetString());
        Assert.Equal("KU,EK", detail.GetProperty("preferredAirlines").GetString());
        Assert.Equal(20.5m, detail.GetProperty("maxApplicableDiscount").GetDecimal());
        Assert.Equal("I", detail.GetProperty("isDomestic").GetString());
        Assert.Equal("2025-01-01T00:00:00", detail.GetProperty("discountApplicableFrom").GetString());
        Assert.Equal(1, detail.GetProperty("iataBranchId").GetInt32());
        Assert.Equal("Kuwait HQ", detail.Str("branchName"));

        // Filtering by apiId 2 and searching for "DXB" finds this one row, with its API, agency
        // and transaction type given by name. apiId 9 matches no saved discount, so its list is
        // empty.
        var listed = (await admin.Post("/api/destinationdiscount/list", new { apiId = 2, search = "DXB" })).Succeeded().Rows().Single();
        Assert.Equal(new[] { "Amadeus", "Gulf Travel", "Flight" }, new[] { listed.Str("apiName"), listed.Str("agencyName"), listed.Str("transactionType") });
        Assert.Empty((await admin.Post("/api/destinationdiscount/list", new { apiId = 9 })).Succeeded().Rows());
        // With discountId the save updates the row and answers "Updated successfully"; the read
        // below shows the discount string changed from "5%" to "6%".
        Assert.Equal("Updated successfully", (await admin.Post("/api/destinationdiscount/save",
            new { discountId = id, name = "KWI-DXB 6%", transactionTypeId = 1, apiId = 2, discount = "6%" })).Succeeded().Message());
        Assert.Equal("6%", (await admin.Post($"/api/destinationdiscount/{id}")).Succeeded().Data().GetProperty("discount").GetString());

        await admin.Post($"/api/destinationdiscount/{id}/toggleactive");
        Assert.False((await admin.Post($"/api/destinationdiscount/{id}")).Succeeded().Data().GetProperty("isActive").GetBoolean());
        // After the delete the apiId 2 list is empty, and a second delete of the same id fails
        // with "Failed to delete discount".
        await admin.Delete($"/api/destinationdiscount/{id}");
        Assert.Empty((await admin.Post("/api/destinationdiscount/list", new { apiId = 2 })).Succeeded().Rows());
        Assert.Equal("Failed to delete discount", (await admin.Delete($"/api/destinationdiscount/{id}")).Failure());
        // A save without transactionTypeId fails with "Property is required", and one without a
        // name fails with "Name is required".
        Assert.Equal("Property is required", (await admin.Post("/api/destinationdiscount/save", new { name = "x", apiId = 2 })).Failure());
        Assert.Equal("Name is required", (await admin.Post("/api/destinationdiscount/save", new { transactionTypeId = 1, apiId = 2 })).Failure());
    }

    [Fact]
    public async Task Loyalty_points_save_list_read_disable_and_delete()
    {
        var admin = await _factory.SignIn();
        // loyaltyType is sent as 0 and the read shows 1. The read also places expiryDate validDays
        // (30 days) after loyaltyDate; the gap in days is compared rounded to a whole number.
        var id = (await admin.Post("/api/loyaltypoints/save", new
        {
            agencyId = 4, transactionTypeId = 1, loyaltyPrice = 100, loyaltyPoints = 10, loyaltyValue = 1.5, validDays = 30, loyaltyType = 0
        })).Succeeded().Id();
        var row = (await admin.Post($"/api/loyaltypoints/{id}")).Succeeded().Data();
        Assert.Equal(10m, row.GetProperty("loyaltyPoints").GetDecimal());
        Assert.Equal(1, row.GetProperty("loyaltyType").GetInt32());
        // No branch was sent, yet 'Kuwait HQ' comes back; agency 4 and transaction type 1 come
        // back as the seeded 'Falcon Tours' and 'Flight'.
        Assert.Equal(new[] { "Kuwait HQ", "Falcon Tours", "Flight" }, new[] { row.Str("iataBranchName"), row.Str("agencyName"), row.Str("transactionTypeName") });
        Assert.Equal(30, (row.GetProperty("expiryDate").GetDateTime() - row.GetProperty("loyaltyDate").GetDateTime()).TotalDays, 0);
        // Only this test uses agency 4, so that agency's list holds just this rule.
        Assert.Equal(id, (await admin.Post("/api/loyaltypoints/list", new { agencyId = 4 })).Succeeded().Rows().Single().GetProperty("loyaltyId").GetInt64());

        // Disabling takes the rule out of the agency's list, but a read by id still finds it with
        // isActive false. The delete after that makes the same read fail with code "404".
        Assert.Equal("Disabled", (await admin.Post($"/api/loyaltypoints/{id}/disable")).Succeeded().Message());
        Assert.Empty((await admin.Post("/api/loyaltypoints/list", new { agencyId = 4 })).Succeeded().Rows());
        Assert.False((await admin.Post($"/api/loyaltypoints/{id}")).Succeeded().Data().GetProperty("isActive").GetBoolean());
        Assert.Equal("Deleted", (await admin.Delete($"/api/loyaltypoints/{id}")).Succeeded().Message());
        Assert.Equal("404", (await admin.Post($"/api/loyaltypoints/{id}")).Failure("code"));
    }

    [Fact]
    public async Task Loyalty_new_rule_makes_the_earlier_one_previous_and_rules()
    {
        var admin = await _factory.SignIn();
        // Only this test uses agency 8. Both rules share agency 8 and transaction type 2, and the
        // second save turns the first into a previous rule, so the plain list shows only the
        // second.
        var first = (await admin.Post("/api/loyaltypoints/save", new { agencyId = 8, transactionTypeId = 2, loyaltyPoints = 5 })).Succeeded().Id();
        var second = (await admin.Post("/api/loyaltypoints/save", new { agencyId = 8, transactionTypeId = 2, loyaltyPoints = 7 })).Succeeded().Id();
        Assert.Equal(second, (await admin.Post("/api/loyaltypoints/list", new { agencyId = 8 })).Succeeded().Rows().Single().GetProperty("loyaltyId").GetInt64());
        // Neither current nor previous asked for: current ones.
        Assert.Equal(second, (await admin.Post("/api/loyaltypoints/list", new { agencyId = 8, showCurrent = false })).Succeeded().Rows().Single().GetProperty("loyaltyId").GetInt64());
        // Asking for previous rules only returns the first rule. Asking for previous rules with
        // showCurrent left at its default returns both, current and previous.
        Assert.Equal(first, (await admin.Post("/api/loyaltypoints/list", new { agencyId = 8, showCurrent = false, showPrevious = true })).Succeeded().Rows().Single().GetProperty("loyaltyId").GetInt64());
        Assert.Equal(2, (await admin.Post("/api/loyaltypoints/list", new { agencyId = 8, showPrevious = true })).Succeeded().Rows().Count);

        // A save with an agency but no transactionTypeId fails with "Property is required".
        Assert.Equal("Property is required", (await admin.Post("/api/loyaltypoints/save", new { agencyId = 8 })).Failure());
    }
}
