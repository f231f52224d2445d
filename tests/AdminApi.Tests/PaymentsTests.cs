/*
 * Payments: gateways, gateway charge settings, gateway credentials and pay-later rules
 * (PaymentsGatewayTests); agency top-ups, credit deposits, wallet deductions, pending payments and
 * direct payment links (PaymentsFinanceTests), each saved, read, switched and deleted through the API,
 * and the rules and balances they rest on.
 */
using System.Net;
using System.Net.Http.Json;
using System.Text.Json;

namespace AdminApi.Tests;

/// <summary>
/// These tests share one database, and each test leaves the rows it relies on in a known state for
/// the others.
/// </summary>
public class PaymentsGatewayTests : IClassFixture<AdminApiFactory>
{
    private readonly AdminApiFactory _factory;

    public PaymentsGatewayTests(AdminApiFactory factory)
    {
        _factory = factory;
        // The constructor seeds gateways 2 and 24 as active and 30 as inactive, with no display
        // name on 24. The TransactionType Id and TransactionTypeId columns differ for the second
        // type, which has Id 2 and TransactionTypeId 3. API 8 points at 3, so APIs are keyed by
        // TransactionTypeId. INSERT OR IGNORE keeps reruns before each test from failing on
        // duplicates.
        _factory.Database.RunScript(PartnersHttp.Seed + """
            INSERT OR IGNORE INTO PaymentGateway (PaymentGatewayId, Name, DisplayName, IsActive) VALUES
              (2, 'KnetPaymentGateway', 'KNET', 1), (24, 'NBKPaymentGateway', NULL, 1), (30, 'Retired', 'Retired', 0);
            INSERT OR IGNORE INTO TransactionType (Id, TransactionTypeId, TransactionType) VALUES (1, 1, 'Flight'), (2, 3, 'Hotel');
            INSERT OR IGNORE INTO APIMaster (APIId, APIName, TransactionTypeId) VALUES (7, 'Amadeus', 1), (8, 'Hotelbeds', 3);
            """);
    }

    [Fact]
    public async Task Payment_gateways_list_and_toggle_topup_and_direct_payment()
    {
        var admin = await _factory.SignIn();
        var gateways = (await admin.Post("/api/paymentgateways/list")).Rows();
        // Only active gateways are listed, so gateway 30 is missing and the order is 2 then 24.
        Assert.Equal(new[] { "KnetPaymentGateway", "NBKPaymentGateway" }, gateways.Select(g => g.GetProperty("name").GetString()));
        // Gateway 24 has a NULL DisplayName, so its displayName comes back as its Name.
        Assert.Equal("NBKPaymentGateway", gateways[1].GetProperty("displayName").GetString());

        // Each toggle replies with the new state. Top-up goes on, direct payment goes on, and the
        // second top-up toggle turns top-up off again.
        Assert.True((await admin.Post("/api/paymentgateways/2/toggletopup")).Data().GetProperty("isEnabled").GetBoolean());
        Assert.True((await admin.Post("/api/paymentgateways/2/toggledirectpayment")).Data().GetProperty("isEnabled").GetBoolean());
        Assert.False((await admin.Post("/api/paymentgateways/2/toggletopup")).Data().GetProperty("isEnabled").GetBoolean());
        // First() is gateway 2, given the order checked above.
        var knet = (await admin.Post("/api/paymentgateways/list")).Rows().First();
        Assert.False(knet.GetProperty("isActiveForAgencyTopUp").GetBoolean());
        // After three toggles, top-up is off and direct payment is on, and the list agrees with
        // the toggle replies.
        Assert.True(knet.GetProperty("isActiveForDirectPayment").GetBoolean());

        // Inactive and unknown gateways are not found.
        (await admin.Post("/api/paymentgateways/30/toggletopup")).Fails("Payment gateway 30 not found");
        (await admin.Post("/api/paymentgateways/0/toggledirectpayment")).Fails("Payment gateway 0 not found");
    }

    [Fact]
    public async Task Gateway_settings_save_list_read_edit_and_delete()
    {
        var admin = await _factory.SignIn();
        // The lookups name the seeded transaction types.
        var lookups = (await admin.Post("/api/paymentgatewaysettings/lookups")).Data();
        Assert.Contains("Flight", lookups.GetProperty("transactionTypes").EnumerateArray().Select(t => t.GetProperty("transactionType").GetString()));
        // apitypes/1 filters APIs by TransactionTypeId 1, so API 8, which is tied to 3, is left
        // out.
        Assert.Equal(new[] { "Amadeus" }, (await admin.Post("/api/paymentgatewaysettings/apitypes/1")).Rows().Select(a => a.GetProperty("apiName").GetString()));

        // With no paymentGatewaySettingsId in the body, the save inserts a new row and returns its
        // id.
        var saved = await admin.Post("/api/paymentgatewaysettings/save", new
        {
            iataBranchId = 1, agencyId = 10, transactionTypeId = 1, transactionSubTypeId = 1, apiId = 7, paymentGetewayId = 2,
            serviceCharge = 2.5, isPercentage = true, bookingType = "Normal", searchType = "Direct"
        });
        var id = saved.Data().GetProperty("id").GetInt32();
        Assert.Equal("Details are saved", saved.GetProperty("message").GetString());

        // The list is filtered by booking type and agency, and its row shows names joined from the
        // stored ids.
        var row = (await admin.Post("/api/paymentgatewaysettings/list", new { bookingType = "Normal", agencyId = 10 })).Rows().Single();
        Assert.Equal("Flight", row.GetProperty("transactionType").GetString());
        // Sub-type id 1 also reads back as Flight.
        Assert.Equal("Flight", row.GetProperty("transactionSubType").GetString());
        Assert.Equal("Amadeus", row.GetProperty("apiName").GetString());
        Assert.Equal("Sky Travels", row.GetProperty("agencyName").GetString());
        // Gateway 2 has a DisplayName, so the list shows that rather than the Name.
        Assert.Equal("KNET", row.GetProperty("paymentGatewayName").GetString());
        Assert.Equal(2.5m, row.GetProperty("serviceCharge").GetDecimal());

        // The same id edits the row, moving it to type 3, API 8 and gateway 24 with a flat charge;
        // transactionSubTypeId is not sent.
        await admin.Post("/api/paymentgatewaysettings/save", new
        {
            paymentGatewaySettingsId = id, iataBranchId = 1, agencyId = 10, transactionTypeId = 3, apiId = 8, paymentGetewayId = 24,
            serviceCharge = 3, isPercentage = false, isDefault = true, bookingType = "Normal", searchType = "WegoHotel"
        });
        var detail = (await admin.Post($"/api/paymentgatewaysettings/{id}")).Data();
        // The single-row read returns raw ids, unlike the list, which returns names.
        Assert.Equal(1, detail.GetProperty("iataBranchId").GetInt32());
        Assert.Equal(3, detail.GetProperty("transactionTypeId").GetInt32());
        Assert.Equal(24, detail.GetProperty("paymentGetewayId").GetInt32());
        Assert.False(detail.GetProperty("isPercentage").GetBoolean());
        Assert.Equal("WegoHotel", detail.GetProperty("searchType").GetString());

        // The list with an empty filter no longer holds the deleted id, and reading that id
        // afterwards fails with a not-found message.
        Assert.True((await admin.Post($"/api/paymentgatewaysettings/{id}/delete")).Success());
        Assert.DoesNotContain((await admin.Post("/api/paymentgatewaysettings/list", new { })).Rows(), r => r.GetProperty("paymentGatewaySettingsId").GetInt32() == id);
        (await admin.Post($"/api/paymentgatewaysettings/{id}")).Fails($"Setting {id} not found");
    }

    [Fact]
    public async Task Gateway_setting_rules()
    {
        // Booking type AgencyTopup is saved here with a type and an API, to show that they are
        // dropped.
        var admin = await _factory.SignIn();
        // A top-up row keeps no transaction type or API.
        var id = (await admin.Post("/api/paymentgatewaysettings/save", new
        {
            iataBranchId = 1, transactionTypeId = 1, apiId = 7, paymentGetewayId = 24, serviceCharge = 1, bookingType = "AgencyTopup"
        })).Data().GetProperty("id").GetInt32();
        var detail = (await admin.Post($"/api/paymentgatewaysettings/{id}")).Data();
        // The type 1 and API 7 that were sent are stored as 0 on a top-up row.
        Assert.Equal(0, detail.GetProperty("transactionTypeId").GetInt32());
        Assert.Equal(0, detail.GetProperty("apiId").GetInt32());
        // Gateway 24 has no display name, so the list falls back to its Name.
        Assert.Equal("NBKPaymentGateway", (await admin.Post("/api/paymentgatewaysettings/list", new { bookingType = "AgencyTopup" })).Rows()
            .Single().GetProperty("paymentGatewayName").GetString());

        // An iataBranchId of 0 is refused with HTTP 400, checked on the raw response rather than
        // through the helper.
        Assert.Equal(HttpStatusCode.BadRequest, (await admin.PostAsJsonAsync("/api/paymentgatewaysettings/save", new { iataBranchId = 0, transactionTypeId = 1 })).StatusCode);
        (await admin.Post("/api/paymentgatewaysettings/0/delete")).Fails("Failed to delete setting 0");
    }

    [Fact]
    public async Task Payment_credentials_save_list_read_edit_and_delete()
    {
        var admin = await _factory.SignIn();
        // Gateway types come back as a list whose first name is BankTransfer.
        Assert.Equal("BankTransfer", (await admin.Post("/api/paymentcredentials/gatewaytypes")).Rows()[0].GetProperty("name").GetString());
        // A credential saved without IDPGcred is a new row.
        Assert.Equal("Saved", (await admin.Post("/api/paymentcredentials/save", new
        {
            idPaymetGateway = 2, aliasName = "Knet main", merchantID = "M-1", apiKey = "key", pgCurrency = "KWD", limitAmount = 500, isActive = true
        })).GetProperty("message").GetString());

        // Single() holds because the rules test below saves no credential and this test deletes
        // its own row at the end.
        var credential = (await admin.Post("/api/paymentcredentials/list")).Rows().Single();
        // credentialName is the Name of the chosen gateway, not the alias that was sent.
        Assert.Equal("KnetPaymentGateway", credential.GetProperty("credentialName").GetString());
        Assert.Equal("M-1", credential.GetProperty("merchantID").GetString());
        Assert.Equal(500, credential.GetProperty("limitAmount").GetDecimal());
        // createdBy records the signed-in admin, whose id is 1.
        Assert.Equal(1, credential.GetProperty("createdBy").GetInt64());
        var id = credential.GetProperty("idpGcred").GetInt32();

        // Sending the credential's id makes the save edit that row, switching it to gateway 24 and
        // making it inactive.
        await admin.Post("/api/paymentcredentials/save", new { IDPGcred = id, idPaymetGateway = 24, aliasName = "NBK", isActive = false });
        var edited = (await admin.Post($"/api/paymentcredentials/{id}")).Data();
        // The edit moves credentialName to gateway 24's Name and records the editor in modifiedBy.
        Assert.Equal("NBKPaymentGateway", edited.GetProperty("credentialName").GetString());
        Assert.Equal("NBK", edited.GetProperty("aliasName").GetString());
        Assert.False(edited.GetProperty("isActive").GetBoolean());
        Assert.Equal(1, edited.GetProperty("modifiedBy").GetInt64());

        // A deleted credential can no longer be read.
        Assert.True((await admin.Post($"/api/paymentcredentials/{id}/delete")).Success());
        (await admin.Post($"/api/paymentcredentials/{id}")).Fails($"Credential {id} not found");
    }

    [Fact]
    public async Task Payment_credential_rules()
    {
        // Gateway type id 22 is not a known type and fails with a message, while id 0 fails
        // earlier as HTTP 400.
        var admin = await _factory.SignIn();
        (await admin.Post("/api/paymentcredentials/save", new { idPaymetGateway = 22 })).Fails("Unknown gateway type id 22");
        Assert.Equal(HttpStatusCode.BadRequest, (await admin.PostAsJsonAsync("/api/paymentcredentials/save", new { idPaymetGateway = 0 })).StatusCode);
        (await admin.Post("/api/paymentcredentials/0/delete")).Fails("Failed to delete credential 0");
    }

    [Fact]
    public async Task Pay_later_settings_save_read_edit_toggle_and_delete()
    {
        // The body sends destination DXB together with isAllCountryDestination and no journeyType.
        var admin = await _factory.SignIn();
        Assert.Equal("Saved", (await admin.Post("/api/paylater/settings", new
        {
            airlineCode = "KU", source = "KWI", destination = "DXB", isAllCountryDestination = true, payLaterCharge = 5, payLaterChargeIsPercentage = true,
            downPayment = 10, downPaymentIsPercentage = true, isActive = true
        })).GetProperty("message").GetString());
        // The list is filtered to KU because the rules test saves EK rows into the same database.
        var rule = (await admin.Post("/api/paylater/settings/list")).Rows().Single(r => r.GetProperty("airlineCode").GetString() == "KU");
        Assert.Equal("KWI", rule.GetProperty("source").GetString());
        // With the all-country flag set, the stored destination reads All instead of the DXB that
        // was sent.
        Assert.Equal("All", rule.GetProperty("destination").GetString());
        // A rule saved without journeyType reads Oneway.
        Assert.Equal("Oneway", rule.GetProperty("journeyType").GetString());
        var id = rule.GetProperty("payLaterID").GetInt32();

        // Sending payLaterID edits the rule, and without the all-country flag the destination BOM
        // is kept.
        await admin.Post("/api/paylater/settings", new { payLaterID = id, airlineCode = "KU", source = "KWI", destination = "BOM", payLaterCharge = 7, journeyType = "Return", isActive = true });
        rule = (await admin.Post($"/api/paylater/settings/{id}")).Data();
        Assert.Equal("BOM", rule.GetProperty("destination").GetString());
        Assert.Equal(7, rule.GetProperty("payLaterCharge").GetDouble());
        Assert.Equal("Return", rule.GetProperty("journeyType").GetString());

        // The rule was saved active, so one toggle leaves it inactive.
        await admin.Post($"/api/paylater/settings/{id}/toggle");
        Assert.False((await admin.Post($"/api/paylater/settings/{id}")).Data().GetProperty("isActive").GetBoolean());
        Assert.True((await admin.Post($"/api/paylater/settings/{id}/delete")).Success());
        // Reading a deleted rule returns null data rather than a failure.
        Assert.Equal(JsonValueKind.Null, (await admin.Post($"/api/paylater/settings/{id}")).Data().ValueKind);
    }

    [Fact]
    public async Task Pay_later_credentials_additional_settings_and_auto_ticket_days()
    {
        // isPercentage is sent as the number 1 and comes back as payLaterChargeIsPercentage true.
        var admin = await _factory.SignIn();
        await admin.Post("/api/paylater/credentials", new { airlineCode = "QR", excludeAirlineCode = "EK", amount = 3, isPercentage = 1, isActive = true });
        // Single() holds because the only other credential save, in the rules test, fails.
        var credential = (await admin.Post("/api/paylater/credentials/list")).Rows().Single();
        Assert.Equal("QR", credential.GetProperty("airlineCode").GetString());
        // A credential saved without a journey type reads All.
        Assert.Equal("All", credential.GetProperty("journeyType").GetString());
        Assert.True(credential.GetProperty("payLaterChargeIsPercentage").GetBoolean());
        var id = credential.GetProperty("payLaterID").GetInt32();
        await admin.Post($"/api/paylater/credentials/{id}/toggle");
        // The credential was saved active, so one toggle makes it inactive.
        Assert.False((await admin.Post("/api/paylater/credentials/list")).Rows().Single().GetProperty("isActive").GetBoolean());
        await admin.Post($"/api/paylater/credentials/{id}/delete");
        // Delete removes the row, leaving the list empty.
        Assert.Empty((await admin.Post("/api/paylater/credentials/list")).Rows());

        // Two saves in a row: the read returns the second one's values, so the later save replaces
        // the earlier one.
        await admin.Post("/api/paylater/additional/save", new { payLaterAvilable = 12.5, payLaterValidity = 3, payLaterNotificationMail = 1 });
        await admin.Post("/api/paylater/additional/save", new { payLaterAvilable = 24, payLaterValidity = 5, payLaterNotificationMail = 2 });
        var additional = (await admin.Post("/api/paylater/additional")).Data();
        Assert.Equal(24, additional.GetProperty("payLaterAvilable").GetDouble());
        Assert.Equal(5, additional.GetProperty("payLaterValidity").GetInt32());

        // The day count is saved and then read back as a bare number in data.
        Assert.True((await admin.Post("/api/paylater/autoticketdays/save", new { days = 4 })).Success());
        Assert.Equal(4, (await admin.Post("/api/paylater/autoticketdays")).Data().GetInt32());
    }

    [Fact]
    public async Task Pay_later_rules()
    {
        // The following saves fail on an airline code that is only a space, on a percentage charge
        // above 100, on an empty credential airline code, on a toggle of id 0 and on negative
        // days.
        var admin = await _factory.SignIn();
        (await admin.Post("/api/paylater/settings", new { airlineCode = " " })).Fails("Save failed");
        (await admin.Post("/api/paylater/settings", new { airlineCode = "EK", payLaterCharge = 100.5, payLaterChargeIsPercentage = true })).Fails("Save failed");
        // A percentage charge of 100.5 is refused, but a larger flat charge of 150 saves.
        Assert.True((await admin.Post("/api/paylater/settings", new { airlineCode = "EK", payLaterCharge = 150, payLaterChargeIsPercentage = false })).Success());
        (await admin.Post("/api/paylater/credentials", new { airlineCode = "" })).Fails("Save failed");
        (await admin.Post("/api/paylater/settings/0/toggle")).Fails("Toggle failed");
        (await admin.Post("/api/paylater/autoticketdays/save", new { days = -1 })).Fails("Save failed");
    }
}

/// <summary>
/// Top-ups, deposits and deductions change agency balances that later tests in this class also
/// read, so each test measures a balance before the change and checks only the difference.
/// </summary>
public class PaymentsFinanceTests : IClassFixture<AdminApiFactory>
{
    private readonly AdminApiFactory _factory;

    public PaymentsFinanceTests(AdminApiFactory factory)
    {
        _factory = factory;
        // Transaction 500 is stored with a negative outstanding balance of -120.5 and a trip date.
        // Transaction 501, for the same agency, has nothing outstanding and no trip date.
        _factory.Database.RunScript(PartnersHttp.Seed + """
            INSERT OR IGNORE INTO PendingPaymentTransactions (TransactionId, AgencyId, BookingRefNumber, OutstandingBalance, TripDate, TransactionDate, TotalAmount, Currency, ServiceType)
              VALUES (500, 11, 'BK500', -120.5, '2027-02-01', '2026-12-01 10:00:00', 300, 'AED', 'Flight'), (501, 11, 'BK501', 0, NULL, '2026-12-02', 80, 'AED', 'Hotel');
            """);
    }

    /// <summary>
    /// Reads an agency's deposit balance through the wallet-deduction balance endpoint, so that the
    /// effect of top-ups, deposits and deductions can be measured.
    /// </summary>
    private static async Task<decimal> Deposit(HttpClient admin, int agencyId)
        => (await admin.Post($"/api/paymentmanagement/walletdeduction/balance/{agencyId}")).Data().GetProperty("availableDepositBalance").GetDecimal();

    [Fact]
    public async Task Agency_topups_save_list_read_and_authorize_once()
    {
        var admin = await _factory.SignIn();
        (await admin.Post("/api/paymentmanagement/agencytopup/save", new { agencyId = 11, amount = 250, currency = "AED", remark = "Transfer 1" })).Result(true, "Top-up saved.");
        // A second top-up for the same agency, sent without a remark, is later rejected.
        await admin.Post("/api/paymentmanagement/agencytopup/save", new { agencyId = 11, amount = 75, currency = "AED" });

        // The agencyCsv and status 1 filters return both pending top-ups, with the 75 top-up saved
        // second listed ahead of the 250 one.
        var list = (await admin.Post("/api/paymentmanagement/agencytopup/list", new { agencyCsv = "11", status = 1 })).Rows();
        Assert.Equal(new[] { 75.0, 250.0 }, list.Select(t => t.GetProperty("amount").GetDouble()));
        Assert.Equal("Authorization Pending", list[1].GetProperty("statusText").GetString());
        // first is the 250 top-up and second is the 75 one.
        var first = list[1].GetProperty("bankPaymentID").GetInt64();
        var second = list[0].GetProperty("bankPaymentID").GetInt64();
        var topup = (await admin.Post($"/api/paymentmanagement/agencytopup/{first}")).Data();
        Assert.Equal("Desert Tours", topup.GetProperty("agencyName").GetString());
        Assert.Equal("Transfer 1", topup.GetProperty("remark").GetString());

        var before = await Deposit(admin, 11);
        (await admin.Post("/api/paymentmanagement/agencytopup/approve", new { bankPaymentId = first, status = 2, remark = "ok" })).Result(true, "Top-up authorized.");
        // Authorizing the same top-up a second time is sent without checking its reply.
        await admin.Post("/api/paymentmanagement/agencytopup/approve", new { bankPaymentId = first, status = 2 });
        (await admin.Post("/api/paymentmanagement/agencytopup/approve", new { bankPaymentId = second, status = 3 })).Result(true, "Top-up rejected.");
        // Only 250 is added: the repeated authorization adds nothing and the rejected 75 adds
        // nothing.
        Assert.Equal(before + 250, await Deposit(admin, 11));
        Assert.Equal("Authorized", (await admin.Post($"/api/paymentmanagement/agencytopup/{first}")).Data().GetProperty("statusText").GetString());
        // Filtering by status 3 returns only the rejected top-up.
        Assert.Equal(new[] { second }, (await admin.Post("/api/paymentmanagement/agencytopup/list", new { status = 3 })).Rows().Select(t => t.GetProperty("bankPaymentID").GetInt64()));
    }

    [Fact]
    public async Task Agency_topup_rules()
    {
        // Each call below breaks one rule and gets its own message; bankPaymentId 999 passes
        // validation and fails on the update.
        var admin = await _factory.SignIn();
        (await admin.Post("/api/paymentmanagement/agencytopup/save", new { agencyId = 0, amount = 5, currency = "KWD" })).Result(false, "Agency is required.");
        (await admin.Post("/api/paymentmanagement/agencytopup/save", new { agencyId = 10, amount = 0, currency = "KWD" })).Result(false, "Amount must be greater than zero.");
        (await admin.Post("/api/paymentmanagement/agencytopup/approve", new { bankPaymentId = 1, status = 4 })).Result(false, "Status must be 2 (Authorized) or 3 (Rejected).");
        (await admin.Post("/api/paymentmanagement/agencytopup/approve", new { bankPaymentId = 0, status = 2 })).Result(false, "BankPaymentId is required.");
        (await admin.Post("/api/paymentmanagement/agencytopup/approve", new { bankPaymentId = 999, status = 2 })).Result(false, "Update failed.");
    }

    [Fact]
    public async Task Credit_deposit_and_wallet_deduction_move_the_balance()
    {
        var admin = await _factory.SignIn();
        // Agency 10's credit balance reads 100 here.
        var balance = (await admin.Post("/api/paymentmanagement/walletdeduction/balance/10")).Data();
        Assert.Equal(100, balance.GetProperty("availableCreditBalance").GetDecimal());
        var before = balance.GetProperty("availableDepositBalance").GetDecimal();

        (await admin.Post("/api/admin/creditdeposit/save", new { agencyId = 10, transactionMode = "Cash", amount = 100, remarks = "cash in" })).Result(true, "Deposit recorded.");
        // A cash deposit of 100 raises the deposit balance by exactly 100.
        Assert.Equal(before + 100, await Deposit(admin, 10));

        // Usable is deposit plus credit: one over is refused, exactly that much is taken.
        var usable = before + 100 + 100;
        (await admin.Post("/api/paymentmanagement/walletdeduction/save", new { agencyId = 10, amount = usable + 1, remarks = "too much" })).Result(false, "Deduction exceeds the agency's available balance.");
        (await admin.Post("/api/paymentmanagement/walletdeduction/save", new { agencyId = 10, amount = usable, remarks = "penalty" })).Result(true, "Deduction recorded.");
        // With a starting deposit b, the deposit is b+100 after the cash deposit. Deducting b+200
        // leaves b+100-(b+200) = -100, which is the part drawn against the credit of 100.
        Assert.Equal(-100, await Deposit(admin, 10));
    }

    [Fact]
    public async Task Credit_deposit_and_deduction_rules()
    {
        // Empty remarks, an empty transaction mode, a negative amount and agency 0 each fail with
        // their own message.
        var admin = await _factory.SignIn();
        (await admin.Post("/api/admin/creditdeposit/save", new { agencyId = 10, transactionMode = "Cash", amount = 5, remarks = "" })).Result(false, "Remarks are required.");
        (await admin.Post("/api/admin/creditdeposit/save", new { agencyId = 10, transactionMode = "", amount = 5, remarks = "r" })).Result(false, "Transaction type is required.");
        (await admin.Post("/api/paymentmanagement/walletdeduction/save", new { agencyId = 10, amount = -5, remarks = "r" })).Result(false, "Amount must be greater than zero.");
        (await admin.Post("/api/paymentmanagement/walletdeduction/save", new { agencyId = 0, amount = 5, remarks = "r" })).Result(false, "Agency is required.");
        // The balance of agency 0 comes back as null data.
        Assert.Equal(JsonValueKind.Null, (await admin.Post("/api/paymentmanagement/walletdeduction/balance/0")).Data().ValueKind);
    }

    [Fact]
    public async Task Pending_payments_balances_transactions_and_allocation()
    {
        var admin = await _factory.SignIn();
        // With an empty filter, agencies 10, 11 and 12 are listed in that order.
        Assert.Equal(new[] { 10, 11, 12 }, (await admin.Post("/api/paymentmanagement/pendingpayment/agencies", new { })).Rows()
            .Select(a => a.GetProperty("agencyId").GetInt32()));
        // Filtering by agencyId returns one agency with its credit flag and account number.
        var sky = (await admin.Post("/api/paymentmanagement/pendingpayment/agencies", new { agencyId = 10 })).Rows().Single();
        Assert.True(sky.GetProperty("isActiveCreditLimit").GetBoolean());
        Assert.Equal("ACC10", sky.GetProperty("accountNumber").GetString());

        // Only 500 is listed for agency 11, because 501 has nothing outstanding.
        var open = (await admin.Post("/api/paymentmanagement/pendingpayment/transactions/agency/11")).Rows().Single();
        Assert.Equal("BK500", open.GetProperty("bookingRefNumber").GetString());
        // The stored -120.5 is reported as an outstanding 120.5.
        Assert.Equal(120.5m, open.GetProperty("outstandingBalance").GetDecimal());
        // The trip date 2027-02-01 is returned as day/month/year text.
        Assert.Equal("01/02/2027", open.GetProperty("tripDate").GetString());

        // Allocating 20.5 against 120.5 leaves 100 outstanding.
        var allocated = await admin.Post("/api/paymentmanagement/pendingpayment/allocate", new { agencyId = 11, transactionId = 500, allocatedAmount = 20.5, payCurrency = "AED", referenceNumber = "R1" });
        Assert.Equal("Payment allocated.", allocated.DataMessage());
        Assert.Equal(100m, (await admin.Post("/api/paymentmanagement/pendingpayment/transactions/500")).Rows().Single().GetProperty("outstandingBalance").GetDecimal());
        // Allocating the remaining 100 clears the transaction, so agency 11 has nothing left to
        // list.
        await admin.Post("/api/paymentmanagement/pendingpayment/allocate", new { agencyId = 11, transactionId = 500, allocatedAmount = 100 });
        Assert.Empty((await admin.Post("/api/paymentmanagement/pendingpayment/transactions/agency/11")).Rows());
    }

    [Fact]
    public async Task Pending_payment_rules()
    {
        // Agency 0 and a zero amount fail with messages, and a transaction of another agency fails
        // as a failed allocation.
        var admin = await _factory.SignIn();
        (await admin.Post("/api/paymentmanagement/pendingpayment/allocate", new { agencyId = 0, transactionId = 500, allocatedAmount = 5 })).Result(false, "Agency is required.");
        (await admin.Post("/api/paymentmanagement/pendingpayment/allocate", new { agencyId = 11, transactionId = 500, allocatedAmount = 0 })).Result(false, "Allocated amount must be greater than zero.");
        // The transaction belongs to another agency.
        (await admin.Post("/api/paymentmanagement/pendingpayment/allocate", new { agencyId = 10, transactionId = 501, allocatedAmount = 5 })).Result(false, "Allocation failed.");
        // Agency 0 has no open transactions.
        Assert.Empty((await admin.Post("/api/paymentmanagement/pendingpayment/transactions/agency/0")).Rows());
    }

    [Fact]
    public async Task Direct_payments_generate_list_and_delete()
    {
        var admin = await _factory.SignIn();
        // The request sends no currency.
        var generated = (await admin.Post("/api/paymentmanagement/directpayment/generate", new
        {
            customerName = "Ann", email = "ann@example.com", phone = "555", serviceType = "Flight", amount = 99.5, transactionId = "12345", isArabic = true
        })).Data();
        var id = generated.GetProperty("paymentId").GetInt32();
        // isArabic puts the link under /ar/, and the new payment id goes in its paymentid query.
        Assert.Equal($"/ar/Shared/DirectPayment?paymentid={id}", generated.GetProperty("paymentUrl").GetString());

        // The list is filtered to this id because the rules test also generates payments in the
        // same database.
        var payment = (await admin.Post("/api/paymentmanagement/directpayment/list")).Rows().Single(p => p.GetProperty("paymentId").GetInt32() == id);
        Assert.Equal("Ann", payment.GetProperty("customerName").GetString());
        // With no currency sent, the signed-in user's base currency (its branch's) applies.
        Assert.Equal("KWD", payment.GetProperty("currency").GetString());
        // employeeName is the signed-in user who generated the link.
        Assert.Equal("admin", payment.GetProperty("employeeName").GetString());
        Assert.True(payment.GetProperty("isFilled").GetBoolean());
        Assert.Equal($"/ar/Shared/DirectPayment?paymentid={id}", payment.GetProperty("paymentUrl").GetString());

        // A deleted payment no longer appears in the list.
        Assert.True((await admin.Post($"/api/paymentmanagement/directpayment/{id}/delete")).Success());
        Assert.DoesNotContain((await admin.Post("/api/paymentmanagement/directpayment/list")).Rows(), p => p.GetProperty("paymentId").GetInt32() == id);
    }

    [Fact]
    public async Task Direct_payment_rules()
    {
        // An empty email and a zero amount are refused with messages.
        var admin = await _factory.SignIn();
        (await admin.Post("/api/paymentmanagement/directpayment/generate", new { customerName = "Bo", email = "", phone = "1", serviceType = "Hotel", amount = 1 })).Result(false, "Email is required.");
        (await admin.Post("/api/paymentmanagement/directpayment/generate", new { customerName = "Bo", email = "b@x", phone = "1", serviceType = "Hotel", amount = 0 })).Result(false, "Amount must be greater than zero.");
        // A currency sent with the request is stored as given, instead of the user's base
        // currency.
        var usd = (await admin.Post("/api/paymentmanagement/directpayment/generate", new { customerName = "Bo", email = "b@x", phone = "1", serviceType = "Hotel", amount = 3, currency = "USD" })).Data();
        Assert.Equal("USD", (await admin.Post("/api/paymentmanagement/directpayment/list")).Rows()
            .Single(p => p.GetProperty("paymentId").GetInt32() == usd.GetProperty("paymentId").GetInt32()).GetProperty("currency").GetString());
        (await admin.Post("/api/paymentmanagement/directpayment/0/delete")).Fails("Delete failed");
    }
}
