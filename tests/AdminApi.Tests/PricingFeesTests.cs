/*
 * Pricing, fees: after-sales payment settings, cash-on-delivery settings (airlines, time slots,
 * service charges by city and area), convenience fees, card payment time limits, hand-to-hand fees
 * and virtual cards, each saved, read, edited, switched off and deleted through the API, and the
 * rules they rest on.
 */
namespace AdminApi.Tests;

/// <summary>
/// xUnit builds one AdminApiFactory for this class and shares it across all its tests. The
/// time-slot, service-charge, card-duration, hand-to-hand fee and virtual-card tests check lists
/// with Single or Empty and no filter, so each relies on being the only test in this class that
/// saves rows of its kind.
/// </summary>
public class PricingFeesTests : IClassFixture<AdminApiFactory>
{
    private readonly AdminApiFactory _factory;

    public PricingFeesTests(AdminApiFactory factory)
    {
        _factory = factory;
        // The seed reruns before each test and uses INSERT OR IGNORE, so existing keys are
        // skipped. The names read back later come from here: areas 10 'Salmiya' and 11 'Hawally'
        // in city 1, gateway 2 shown as 'Visa', agencies 2 and 3, APIs 2, 4 and 7, and airlines
        // KU, EK and QR.
        _factory.Database.RunScript("""
            INSERT OR IGNORE INTO CODCity (CityID, CityName) VALUES (1, 'Kuwait City');
            INSERT OR IGNORE INTO CODArea (AreaID, CityID, AreaName) VALUES (10, 1, 'Salmiya'), (11, 1, 'Hawally');
            INSERT OR IGNORE INTO PaymentGateway (PaymentGatewayId, Name, DisplayName) VALUES (1, 'knet', 'KNET'), (2, 'visa', 'Visa');
            INSERT OR IGNORE INTO IATABranches (IATABranchId, BranchName) VALUES (1, 'Kuwait HQ');
            INSERT OR IGNORE INTO AgencyDetails (AgencyId, AgencyName) VALUES (2, 'Falcon Tours'), (3, 'Gulf Travel');
            INSERT OR IGNORE INTO APIMaster (APIId, APIName) VALUES (2, 'Amadeus'), (4, 'Sabre'), (7, 'Galileo');
            INSERT OR IGNORE INTO TransactionType (Id, TransactionTypeId, TransactionType) VALUES (1, 1, 'Flight');
            INSERT OR IGNORE INTO AirlineMaster (ID, Code, Name) VALUES (1, 'KU', 'Kuwait Airways'), (2, 'EK', 'Emirates'), (3, 'QR', 'Qatar Airways');
            """);
    }

    [Fact]
    public async Task After_sales_payment_setting_save_list_read_edit_and_delete()
    {
        var admin = await _factory.SignIn();
        // sIsPercentage and cIsPercentage are sent as 1 and 0, and the list row below returns them
        // as true and false. The save answers only "Saved", so the row and its afterSalePId have
        // to be found through the list.
        Assert.Equal("Saved", (await admin.Post("/api/aftersalespaymentsettings/save", new
        {
            iataBranchId = 1, agencyId = 3, apiId = 2, isActive = true, salesType = 1, companyCharge = 5, supplierCharge = 2.5,
            sIsPercentage = 1, cIsPercentage = 0
        })).Succeeded().Message());
        var row = (await admin.Post("/api/aftersalespaymentsettings/list", new { apiId = 2, agencyId = 3 })).Succeeded().Rows().Single();
        Assert.True(row.GetProperty("sIsPercentage").GetBoolean());
        Assert.False(row.GetProperty("cIsPercentage").GetBoolean());
        Assert.Equal(2.5, row.GetProperty("supplierCharge").GetDouble());
        Assert.Equal(new[] { "Amadeus", "Kuwait HQ", "Gulf Travel" }, new[] { row.Str("apiName"), row.Str("branchName"), row.Str("agencyName") });
        // apiId 9 matches no saved setting, so its list is empty.
        Assert.Empty((await admin.Post("/api/aftersalespaymentsettings/list", new { apiId = 9 })).Succeeded().Rows());
        var id = row.GetProperty("afterSalePId").GetInt64();

        // Sending afterSalePId edits the row: salesType goes from 1 to 2 and companyCharge from 5
        // to 7, as the read checks.
        await admin.Post("/api/aftersalespaymentsettings/save", new { afterSalePId = id, iataBranchId = 1, agencyId = 3, apiId = 2, salesType = 2, companyCharge = 7 });
        var read = (await admin.Post($"/api/aftersalespaymentsettings/{id}")).Succeeded().Data();
        Assert.Equal(2, read.GetProperty("salesType").GetInt32());
        Assert.Equal(7, read.GetProperty("companyCharge").GetDouble());

        // Deletes here are POSTs to the /delete sub-path, and the apiId 2 list is empty
        // afterwards.
        Assert.Equal("Deleted", (await admin.Post($"/api/aftersalespaymentsettings/{id}/delete")).Succeeded().Message());
        Assert.Empty((await admin.Post("/api/aftersalespaymentsettings/list", new { apiId = 2 })).Succeeded().Rows());
        // A new save with salesType 3 is refused with "Save failed", and a delete of id 0 is
        // refused with "Delete failed".
        Assert.Equal("Save failed", (await admin.Post("/api/aftersalespaymentsettings/save", new { iataBranchId = 1, agencyId = 3, apiId = 2, salesType = 3 })).Failure());
        Assert.Equal("Delete failed", (await admin.Post("/api/aftersalespaymentsettings/0/delete")).Failure());
    }

    [Fact]
    public async Task Cash_on_delivery_airlines_are_replaced_per_save()
    {
        var admin = await _factory.SignIn();
        // apiIds "4,,7," has empty entries, which are dropped, leaving one row for API 4 and one
        // for API 7, in that order. The trailing comma of "KU,EK," is dropped too, so every row
        // gets "KU,EK". The airline names come from AirlineMaster joined with ", ", and the
        // excluded names come from QR.
        await admin.Post("/api/cashondeliverysettings/airlines", new { apiIds = "4,,7,", airlineCode = "KU,EK,", excludeAirlineCode = "QR", isActive = true });
        var rows = (await admin.Post("/api/cashondeliverysettings/airlines/list")).Succeeded().Rows();
        Assert.Equal(new[] { 4, 7 }, rows.Select(r => r.GetProperty("apiId").GetInt32()));
        Assert.All(rows, r => Assert.Equal("KU,EK", r.GetProperty("airlineCode").GetString()));
        Assert.Equal(new[] { "Sabre", "Galileo" }, rows.Select(r => r.Str("apiName")));
        Assert.Equal(new[] { "Kuwait Airways, Emirates", "Qatar Airways" }, new[] { rows[0].Str("airlineName"), rows[0].Str("exAirlineName") });

        // This save names only API 9, and the list then holds a single inactive row, so each save
        // replaces the whole set instead of adding to it. API 9 is not seeded, yet its row is
        // still listed.
        await admin.Post("/api/cashondeliverysettings/airlines", new { apiIds = "9", airlineCode = "KU", isActive = false });
        Assert.False((await admin.Post("/api/cashondeliverysettings/airlines/list")).Succeeded().Rows().Single().GetProperty("isActive").GetBoolean());
        // An empty apiIds still answers "Saved" and leaves no rows at all.
        Assert.Equal("Saved", (await admin.Post("/api/cashondeliverysettings/airlines", new { apiIds = "", isActive = true })).Succeeded().Message());
        Assert.Empty((await admin.Post("/api/cashondeliverysettings/airlines/list")).Succeeded().Rows());
    }

    [Fact]
    public async Task Cash_on_delivery_time_slot_save_read_edit_and_delete()
    {
        var admin = await _factory.SignIn();
        // fromTime " 09:00 " is stored trimmed, and the list reports the capacity of 5 as
        // availability.
        await admin.Post("/api/cashondeliverysettings/timeslots", new { fromTime = " 09:00 ", toTime = "12:00", capacity = 5 });
        var slot = (await admin.Post("/api/cashondeliverysettings/timeslots/list")).Succeeded().Rows().Single();
        Assert.Equal("09:00", slot.GetProperty("fromTime").GetString());
        Assert.Equal(5, slot.GetProperty("availability").GetInt32());
        var id = slot.GetProperty("timeId").GetInt64();

        // With timeId the save edits the slot; the read by id calls the value capacity, which is
        // now 8.
        await admin.Post("/api/cashondeliverysettings/timeslots", new { timeId = id, fromTime = "10:00", toTime = "12:00", capacity = 8 });
        Assert.Equal(8, (await admin.Post($"/api/cashondeliverysettings/timeslots/{id}")).Succeeded().Data().GetProperty("capacity").GetInt32());
        // A slot with an empty fromTime, or with capacity 0, is refused with "Save failed".
        Assert.Equal("Save failed", (await admin.Post("/api/cashondeliverysettings/timeslots", new { fromTime = "", toTime = "12:00", capacity = 5 })).Failure());
        Assert.Equal("Save failed", (await admin.Post("/api/cashondeliverysettings/timeslots", new { fromTime = "08:00", toTime = "09:00", capacity = 0 })).Failure());

        // The delete's answer is not checked; the empty list afterwards is what shows it worked.
        await admin.Post($"/api/cashondeliverysettings/timeslots/{id}/delete");
        Assert.Empty((await admin.Post("/api/cashondeliverysettings/timeslots/list")).Succeeded().Rows());
    }

    [Fact]
    public async Task Cash_on_delivery_service_charges_by_city_and_area()
    {
        var admin = await _factory.SignIn();
        // Area names for city 1 come back as 'Hawally', then 'Salmiya', in name order even though
        // Salmiya has the lower id, 10. City 0 has no areas and gives an empty list rather than a
        // failure.
        Assert.Equal("Kuwait City", (await admin.Post("/api/cashondeliverysettings/cities")).Succeeded().Rows().Single().GetProperty("name").GetString());
        Assert.Equal(new[] { "Hawally", "Salmiya" }, (await admin.Post("/api/cashondeliverysettings/areas/1")).Succeeded().Rows().Select(a => a.GetProperty("name").GetString()));
        Assert.Empty((await admin.Post("/api/cashondeliverysettings/areas/0")).Succeeded().Rows());

        await admin.Post("/api/cashondeliverysettings/servicecharges", new { cityID = 1, areaID = 10, serviceCharge = 1.5 });
        await admin.Post("/api/cashondeliverysettings/servicecharges", new { cityID = 1, areaID = 10, serviceCharge = 2 });
        // The newer charge of the area is the current one; the earlier one is listed as previous.
        var current = (await admin.Post("/api/cashondeliverysettings/servicecharges/list", new { })).Succeeded().Rows().Single();
        Assert.Equal(2m, current.GetProperty("serviceCharge").GetDecimal());
        Assert.Equal("Salmiya", current.GetProperty("areaName").GetString());
        // previousOnly true lists only the earlier charge, 1.5.
        Assert.Equal(1.5m, (await admin.Post("/api/cashondeliverysettings/servicecharges/list", new { previousOnly = true })).Succeeded().Rows().Single().GetProperty("serviceCharge").GetDecimal());
        var id = current.GetProperty("serviceID").GetInt32();
        Assert.Equal("Kuwait City", (await admin.Post($"/api/cashondeliverysettings/servicecharges/{id}")).Succeeded().Data().GetProperty("cityName").GetString());

        // Deleting the current charge leaves the current list empty: the earlier 1.5 charge is not
        // made current again.
        await admin.Post($"/api/cashondeliverysettings/servicecharges/{id}/delete");
        Assert.Empty((await admin.Post("/api/cashondeliverysettings/servicecharges/list", new { })).Succeeded().Rows());
        // City 0 and a charge of 0 are each refused with "Save failed".
        Assert.Equal("Save failed", (await admin.Post("/api/cashondeliverysettings/servicecharges", new { cityID = 0, areaID = 10, serviceCharge = 2 })).Failure());
        Assert.Equal("Save failed", (await admin.Post("/api/cashondeliverysettings/servicecharges", new { cityID = 1, areaID = 10, serviceCharge = 0 })).Failure());
    }

    [Fact]
    public async Task Convenience_fee_save_list_read_edit_disable_and_delete()
    {
        var admin = await _factory.SignIn();
        // The save's answer is not checked; the row is found afterwards through the list, filtered
        // by bookingType and gateway 2.
        await admin.Post("/api/conveniencefeesettings/save", new
        {
            iataBranchId = 1, agencyId = 2, transactionTypeId = 1, paymentGetewayId = 2, apiId = 4, serviceCharge = 1.25, isPercentage = true,
            isActive = true, bookingType = "Flight", origin = "KWI", destinationCode = "DXB", airlineCode = "KU", isTotal = true
        });
        var row = (await admin.Post("/api/conveniencefeesettings/list", new { bookingType = "Flight", paymentGetewayId = 2 })).Succeeded().Rows().Single();
        Assert.Equal(2, row.GetProperty("paymentGetewayId").GetInt32());
        // The names come from the seeded rows: agency 2, API 4, gateway 2 by its DisplayName
        // 'Visa' rather than its Name 'visa', and transaction type 1. userName is the signed-in
        // "admin".
        Assert.Equal(new[] { "Falcon Tours", "Sabre", "Visa", "Flight" },
            new[] { row.Str("agencyName"), row.Str("apiName"), row.Str("paymentGatewayName"), row.Str("transactionType") });
        Assert.Equal("admin", row.GetProperty("userName").GetString());
        // A Hotel filter finds nothing, because the fee was saved for Flight.
        Assert.Empty((await admin.Post("/api/conveniencefeesettings/list", new { bookingType = "Hotel" })).Succeeded().Rows());
        var id = row.GetProperty("id").GetInt32();
        var detail = (await admin.Post($"/api/conveniencefeesettings/{id}")).Succeeded().Data();
        Assert.Equal("KWI", detail.GetProperty("origin").GetString());
        Assert.True(detail.GetProperty("isTotal").GetBoolean());

        // A zero charge is allowed, a negative one or a missing branch is not.
        await admin.Post("/api/conveniencefeesettings/save", new { id, iataBranchId = 1, serviceCharge = 0, bookingType = "Hotel", hotelName = "Hilton", isAllDestination = true, isActive = true });
        detail = (await admin.Post($"/api/conveniencefeesettings/{id}")).Succeeded().Data();
        Assert.Equal("Hilton", detail.GetProperty("hotelName").GetString());
        Assert.True(detail.GetProperty("isAllDestination").GetBoolean());
        // A new fee with a charge of -1, or with no iataBranchId, is refused with "Save failed".
        Assert.Equal("Save failed", (await admin.Post("/api/conveniencefeesettings/save", new { iataBranchId = 1, serviceCharge = -1 })).Failure());
        Assert.Equal("Save failed", (await admin.Post("/api/conveniencefeesettings/save", new { serviceCharge = 1 })).Failure());

        // Disabling only switches isActive off. The row leaves the unfiltered list through the
        // delete that follows, and a delete of id 0 fails with "Delete failed".
        await admin.Post($"/api/conveniencefeesettings/{id}/disable");
        Assert.False((await admin.Post($"/api/conveniencefeesettings/{id}")).Succeeded().Data().GetProperty("isActive").GetBoolean());
        await admin.Post($"/api/conveniencefeesettings/{id}/delete");
        Assert.Empty((await admin.Post("/api/conveniencefeesettings/list", new { })).Succeeded().Rows());
        Assert.Equal("Delete failed", (await admin.Post("/api/conveniencefeesettings/0/delete")).Failure());
    }

    [Fact]
    public async Task Card_time_duration_and_non_refundable_hotel_per_gateway()
    {
        var admin = await _factory.SignIn();
        // The gateway lookup returns both seeded gateways by their display names.
        Assert.Equal(new[] { "KNET", "Visa" }, (await admin.Post("/api/creditcardtimeduration/paymentgateways")).Succeeded().Rows().Select(g => g.GetProperty("displayName").GetString()));
        await admin.Post("/api/creditcardtimeduration/durations", new { paymentGetewayId = 1, time = 30, note = "KNET window", active = true });
        var knet = (await admin.Post("/api/creditcardtimeduration/durations/list")).Succeeded().Rows().Single();
        Assert.Equal(30, knet.GetProperty("time").GetDouble());
        Assert.Equal("KNET window", knet.GetProperty("note").GetString());

        // Moving the setting to another gateway clears the edited one.
        await admin.Post("/api/creditcardtimeduration/durations", new { paymentGetewayId = 2, time = 45, active = true, editedPaymentGetewayIdFlight = 1 });
        Assert.Equal("Visa", (await admin.Post("/api/creditcardtimeduration/durations/list")).Succeeded().Rows().Single().GetProperty("displayName").GetString());

        // The non-refundable flag has its own list, which still holds a row for gateway 1 even
        // though gateway 1's duration was cleared above. The read of /2 takes a gateway id and
        // returns that gateway's time, 45.
        await admin.Post("/api/creditcardtimeduration/nonrefundable", new { paymentGetewayId = 1, nonRefundableHotel = true });
        Assert.True((await admin.Post("/api/creditcardtimeduration/nonrefundable/list")).Succeeded().Rows().Single().GetProperty("nonRefundableHotel").GetBoolean());
        Assert.Equal(45, (await admin.Post("/api/creditcardtimeduration/2")).Succeeded().Data().GetProperty("time").GetDouble());

        // A negative time, gateway 99 (which is not seeded) and gateway 0 are each refused with
        // "Save failed".
        Assert.Equal("Save failed", (await admin.Post("/api/creditcardtimeduration/durations", new { paymentGetewayId = 1, time = -1 })).Failure());
        Assert.Equal("Save failed", (await admin.Post("/api/creditcardtimeduration/durations", new { paymentGetewayId = 99, time = 5 })).Failure());
        Assert.Equal("Save failed", (await admin.Post("/api/creditcardtimeduration/nonrefundable", new { paymentGetewayId = 0 })).Failure());
    }

    [Fact]
    public async Task Hand_to_hand_fee_save_list_edit_and_toggle()
    {
        var admin = await _factory.SignIn();
        // chargeId 0 creates a new fee, which is listed as active even though no active flag was
        // sent.
        await admin.Post("/api/handtohandfees/save", new { chargeId = 0, charge = 2.5 });
        var fee = (await admin.Post("/api/handtohandfees/list")).Succeeded().Rows().Single();
        Assert.True(fee.GetProperty("active").GetBoolean());
        var id = fee.GetProperty("chargeId").GetInt32();

        await admin.Post("/api/handtohandfees/save", new { chargeId = id, charge = 3 });
        Assert.Equal(3, (await admin.Post($"/api/handtohandfees/{id}")).Succeeded().Data().GetProperty("charge").GetDouble());
        // Each toggle flips active: the first makes it false in the list, and the second makes it
        // true again in the read.
        Assert.Equal("Status changed", (await admin.Post($"/api/handtohandfees/{id}/toggle")).Succeeded().Message());
        Assert.False((await admin.Post("/api/handtohandfees/list")).Succeeded().Rows().Single().GetProperty("active").GetBoolean());
        await admin.Post($"/api/handtohandfees/{id}/toggle");
        Assert.True((await admin.Post($"/api/handtohandfees/{id}")).Succeeded().Data().GetProperty("active").GetBoolean());

        // A new fee of 0 is refused with "Save failed", and toggling id 999 fails with "Toggle
        // failed".
        Assert.Equal("Save failed", (await admin.Post("/api/handtohandfees/save", new { chargeId = 0, charge = 0 })).Failure());
        Assert.Equal("Toggle failed", (await admin.Post("/api/handtohandfees/999/toggle")).Failure());
    }

    [Fact]
    public async Task Virtual_card_save_list_edit_disable_and_delete()
    {
        var admin = await _factory.SignIn();
        // The card number is sent as a 64-bit number and read back the same through GetInt64. The
        // new card is listed as active without any flag being sent.
        await admin.Post("/api/golitevirtualcard/save", new { tordarexVCNumber = 4111111111111111, tordarexVCDesc = "Ops card", tordarexVCYear = 2027, tordarexVCMonth = 5 });
        var card = (await admin.Post("/api/golitevirtualcard/list", new { })).Succeeded().Rows().Single();
        Assert.Equal(4111111111111111, card.GetProperty("tordarexVCNumber").GetInt64());
        Assert.True(card.GetProperty("isActive").GetBoolean());
        var id = card.GetProperty("tordarexVCId").GetInt64();

        // Sending tordarexVCId edits the card; the read shows the year moved from 2027 to 2028.
        await admin.Post("/api/golitevirtualcard/save", new { tordarexVCId = id, tordarexVCNumber = 4111111111111111, tordarexVCDesc = "Ops", tordarexVCYear = 2028, tordarexVCMonth = 6 });
        Assert.Equal(2028, (await admin.Post($"/api/golitevirtualcard/{id}")).Succeeded().Data().GetProperty("tordarexVCYear").GetInt32());
        // The disable endpoint answers "Status toggled". Afterwards, onlyActive gives an empty
        // list while the unfiltered list still holds the card, so disabling keeps the row.
        Assert.Equal("Status toggled", (await admin.Post($"/api/golitevirtualcard/{id}/disable")).Succeeded().Message());
        Assert.Empty((await admin.Post("/api/golitevirtualcard/list", new { onlyActive = true })).Succeeded().Rows());
        Assert.Single((await admin.Post("/api/golitevirtualcard/list", new { })).Succeeded().Rows());

        await admin.Post($"/api/golitevirtualcard/{id}/delete");
        Assert.Empty((await admin.Post("/api/golitevirtualcard/list", new { })).Succeeded().Rows());
        // Month 13 is refused with "Save failed", and a second delete of the already deleted card
        // fails with "Delete failed".
        Assert.Equal("Save failed", (await admin.Post("/api/golitevirtualcard/save", new { tordarexVCNumber = 1, tordarexVCYear = 2027, tordarexVCMonth = 13 })).Failure());
        Assert.Equal("Delete failed", (await admin.Post($"/api/golitevirtualcard/{id}/delete")).Failure());
    }
}
