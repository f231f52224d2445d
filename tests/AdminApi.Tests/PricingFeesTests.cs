/*
 * Pricing, fees: after-sales payment settings, cash-on-delivery settings (airlines, time slots,
 * service charges by city and area), convenience fees, card payment time limits, hand-to-hand fees
 * and virtual cards, each saved, read, edited, switched off and deleted through the API, and the
 * rules they rest on.
 */
namespace AdminApi.Tests;

public class PricingFeesTests : IClassFixture<AdminApiFactory>
{
    private readonly AdminApiFactory _factory;

    public PricingFeesTests(AdminApiFactory factory)
    {
        _factory = factory;
        _factory.Database.RunScript("""
            INSERT OR IGNORE INTO CODCity (CityID, CityName) VALUES (1, 'Kuwait City');
            INSERT OR IGNORE INTO CODArea (AreaID, CityID, AreaName) VALUES (10, 1, 'Salmiya'), (11, 1, 'Hawally');
            INSERT OR IGNORE INTO PaymentGatewayCreditDuration (PaymentGetewayId, DisplayName) VALUES (1, 'KNET'), (2, 'Visa');
            """);
    }

    [Fact]
    public async Task After_sales_payment_setting_save_list_read_edit_and_delete()
    {
        var admin = await _factory.SignIn();
        Assert.Equal("Saved", PricingHttp.Message(await admin.Post("/api/aftersalespaymentsettings/save", new
        {
            iataBranchId = 1, agencyId = 3, apiId = 2, isActive = true, salesType = 1, companyCharge = 5, supplierCharge = 2.5,
            sIsPercentage = 1, cIsPercentage = 0
        })));
        var row = PricingHttp.List(await admin.Post("/api/aftersalespaymentsettings/list", new { apiId = 2, agencyId = 3 })).Single();
        Assert.True(row.GetProperty("sIsPercentage").GetBoolean());
        Assert.False(row.GetProperty("cIsPercentage").GetBoolean());
        Assert.Equal(2.5, row.GetProperty("supplierCharge").GetDouble());
        Assert.Empty(PricingHttp.List(await admin.Post("/api/aftersalespaymentsettings/list", new { apiId = 9 })));
        var id = row.GetProperty("afterSalePId").GetInt64();

        await admin.Post("/api/aftersalespaymentsettings/save", new { afterSalePId = id, iataBranchId = 1, agencyId = 3, apiId = 2, salesType = 2, companyCharge = 7 });
        var read = PricingHttp.Data(await admin.Post($"/api/aftersalespaymentsettings/{id}"));
        Assert.Equal(2, read.GetProperty("salesType").GetInt32());
        Assert.Equal(7, read.GetProperty("companyCharge").GetDouble());

        Assert.Equal("Deleted", PricingHttp.Message(await admin.Post($"/api/aftersalespaymentsettings/{id}/delete")));
        Assert.Empty(PricingHttp.List(await admin.Post("/api/aftersalespaymentsettings/list", new { apiId = 2 })));
        Assert.Equal("Save failed", PricingHttp.Fails(await admin.Post("/api/aftersalespaymentsettings/save", new { iataBranchId = 1, agencyId = 3, apiId = 2, salesType = 3 })));
        Assert.Equal("Delete failed", PricingHttp.Fails(await admin.Post("/api/aftersalespaymentsettings/0/delete")));
    }

    [Fact]
    public async Task Cash_on_delivery_airlines_are_replaced_per_save()
    {
        var admin = await _factory.SignIn();
        await admin.Post("/api/cashondeliverysettings/airlines", new { apiIds = "4,,7,", airlineCode = "KU,EK,", excludeAirlineCode = "QR", isActive = true });
        var rows = PricingHttp.List(await admin.Post("/api/cashondeliverysettings/airlines/list"));
        Assert.Equal(new[] { 4, 7 }, rows.Select(r => r.GetProperty("apiId").GetInt32()));
        Assert.All(rows, r => Assert.Equal("KU,EK", r.GetProperty("airlineCode").GetString()));

        await admin.Post("/api/cashondeliverysettings/airlines", new { apiIds = "9", airlineCode = "KU", isActive = false });
        Assert.False(PricingHttp.List(await admin.Post("/api/cashondeliverysettings/airlines/list")).Single().GetProperty("isActive").GetBoolean());
        Assert.Equal("Saved", PricingHttp.Message(await admin.Post("/api/cashondeliverysettings/airlines", new { apiIds = "", isActive = true })));
        Assert.Empty(PricingHttp.List(await admin.Post("/api/cashondeliverysettings/airlines/list")));
    }

    [Fact]
    public async Task Cash_on_delivery_time_slot_save_read_edit_and_delete()
    {
        var admin = await _factory.SignIn();
        await admin.Post("/api/cashondeliverysettings/timeslots", new { fromTime = " 09:00 ", toTime = "12:00", capacity = 5 });
        var slot = PricingHttp.List(await admin.Post("/api/cashondeliverysettings/timeslots/list")).Single();
        Assert.Equal("09:00", slot.GetProperty("fromTime").GetString());
        Assert.Equal(5, slot.GetProperty("availability").GetInt32());
        var id = slot.GetProperty("timeId").GetInt64();

        await admin.Post("/api/cashondeliverysettings/timeslots", new { timeId = id, fromTime = "10:00", toTime = "12:00", capacity = 8 });
        Assert.Equal(8, PricingHttp.Data(await admin.Post($"/api/cashondeliverysettings/timeslots/{id}")).GetProperty("capacity").GetInt32());
        Assert.Equal("Save failed", PricingHttp.Fails(await admin.Post("/api/cashondeliverysettings/timeslots", new { fromTime = "", toTime = "12:00", capacity = 5 })));
        Assert.Equal("Save failed", PricingHttp.Fails(await admin.Post("/api/cashondeliverysettings/timeslots", new { fromTime = "08:00", toTime = "09:00", capacity = 0 })));

        await admin.Post($"/api/cashondeliverysettings/timeslots/{id}/delete");
        Assert.Empty(PricingHttp.List(await admin.Post("/api/cashondeliverysettings/timeslots/list")));
    }

    [Fact]
    public async Task Cash_on_delivery_service_charges_by_city_and_area()
    {
        var admin = await _factory.SignIn();
        Assert.Equal("Kuwait City", PricingHttp.List(await admin.Post("/api/cashondeliverysettings/cities")).Single().GetProperty("name").GetString());
        Assert.Equal(new[] { "Hawally", "Salmiya" }, PricingHttp.List(await admin.Post("/api/cashondeliverysettings/areas/1")).Select(a => a.GetProperty("name").GetString()));
        Assert.Empty(PricingHttp.List(await admin.Post("/api/cashondeliverysettings/areas/0")));

        await admin.Post("/api/cashondeliverysettings/servicecharges", new { cityID = 1, areaID = 10, serviceCharge = 1.5 });
        await admin.Post("/api/cashondeliverysettings/servicecharges", new { cityID = 1, areaID = 10, serviceCharge = 2 });
        // The newer charge of the area is the current one; the earlier one is listed as previous.
        var current = PricingHttp.List(await admin.Post("/api/cashondeliverysettings/servicecharges/list", new { })).Single();
        Assert.Equal(2m, current.GetProperty("serviceCharge").GetDecimal());
        Assert.Equal("Salmiya", current.GetProperty("areaName").GetString());
        Assert.Equal(1.5m, PricingHttp.List(await admin.Post("/api/cashondeliverysettings/servicecharges/list", new { previousOnly = true })).Single().GetProperty("serviceCharge").GetDecimal());
        var id = current.GetProperty("serviceID").GetInt32();
        Assert.Equal("Kuwait City", PricingHttp.Data(await admin.Post($"/api/cashondeliverysettings/servicecharges/{id}")).GetProperty("cityName").GetString());

        await admin.Post($"/api/cashondeliverysettings/servicecharges/{id}/delete");
        Assert.Empty(PricingHttp.List(await admin.Post("/api/cashondeliverysettings/servicecharges/list", new { })));
        Assert.Equal("Save failed", PricingHttp.Fails(await admin.Post("/api/cashondeliverysettings/servicecharges", new { cityID = 0, areaID = 10, serviceCharge = 2 })));
        Assert.Equal("Save failed", PricingHttp.Fails(await admin.Post("/api/cashondeliverysettings/servicecharges", new { cityID = 1, areaID = 10, serviceCharge = 0 })));
    }

    [Fact]
    public async Task Convenience_fee_save_list_read_edit_disable_and_delete()
    {
        var admin = await _factory.SignIn();
        await admin.Post("/api/conveniencefeesettings/save", new
        {
            iataBranchId = 1, agencyId = 2, transactionTypeId = 1, paymentGetewayId = 3, apiId = 4, serviceCharge = 1.25, isPercentage = true,
            isActive = true, bookingType = "Flight", origin = "KWI", destinationCode = "DXB", airlineCode = "KU", isTotal = true
        });
        var row = PricingHttp.List(await admin.Post("/api/conveniencefeesettings/list", new { bookingType = "Flight", paymentGetewayId = 3 })).Single();
        Assert.Equal(3, row.GetProperty("paymentGetewayId").GetInt32());
        Assert.Equal("admin", row.GetProperty("userName").GetString());
        Assert.Empty(PricingHttp.List(await admin.Post("/api/conveniencefeesettings/list", new { bookingType = "Hotel" })));
        var id = row.GetProperty("id").GetInt32();
        var detail = PricingHttp.Data(await admin.Post($"/api/conveniencefeesettings/{id}"));
        Assert.Equal("KWI", detail.GetProperty("origin").GetString());
        Assert.True(detail.GetProperty("isTotal").GetBoolean());

        // A zero charge is allowed, a negative one or a missing branch is not.
        await admin.Post("/api/conveniencefeesettings/save", new { id, iataBranchId = 1, serviceCharge = 0, bookingType = "Hotel", hotelName = "Hilton", isAllDestination = true, isActive = true });
        detail = PricingHttp.Data(await admin.Post($"/api/conveniencefeesettings/{id}"));
        Assert.Equal("Hilton", detail.GetProperty("hotelName").GetString());
        Assert.True(detail.GetProperty("isAllDestination").GetBoolean());
        Assert.Equal("Save failed", PricingHttp.Fails(await admin.Post("/api/conveniencefeesettings/save", new { iataBranchId = 1, serviceCharge = -1 })));
        Assert.Equal("Save failed", PricingHttp.Fails(await admin.Post("/api/conveniencefeesettings/save", new { serviceCharge = 1 })));

        await admin.Post($"/api/conveniencefeesettings/{id}/disable");
        Assert.False(PricingHttp.Data(await admin.Post($"/api/conveniencefeesettings/{id}")).GetProperty("isActive").GetBoolean());
        await admin.Post($"/api/conveniencefeesettings/{id}/delete");
        Assert.Empty(PricingHttp.List(await admin.Post("/api/conveniencefeesettings/list", new { })));
        Assert.Equal("Delete failed", PricingHttp.Fails(await admin.Post("/api/conveniencefeesettings/0/delete")));
    }

    [Fact]
    public async Task Card_time_duration_and_non_refundable_hotel_per_gateway()
    {
        var admin = await _factory.SignIn();
        Assert.Equal(new[] { "KNET", "Visa" }, PricingHttp.List(await admin.Post("/api/creditcardtimeduration/paymentgateways")).Select(g => g.GetProperty("displayName").GetString()));
        await admin.Post("/api/creditcardtimeduration/durations", new { paymentGetewayId = 1, time = 30, note = "KNET window", active = true });
        var knet = PricingHttp.List(await admin.Post("/api/creditcardtimeduration/durations/list")).Single();
        Assert.Equal(30, knet.GetProperty("time").GetDouble());
        Assert.Equal("KNET window", knet.GetProperty("note").GetString());

        // Moving the setting to another gateway clears the edited one.
        await admin.Post("/api/creditcardtimeduration/durations", new { paymentGetewayId = 2, time = 45, active = true, editedPaymentGetewayIdFlight = 1 });
        Assert.Equal("Visa", PricingHttp.List(await admin.Post("/api/creditcardtimeduration/durations/list")).Single().GetProperty("displayName").GetString());

        await admin.Post("/api/creditcardtimeduration/nonrefundable", new { paymentGetewayId = 1, nonRefundableHotel = true });
        Assert.True(PricingHttp.List(await admin.Post("/api/creditcardtimeduration/nonrefundable/list")).Single().GetProperty("nonRefundableHotel").GetBoolean());
        Assert.Equal(45, PricingHttp.Data(await admin.Post("/api/creditcardtimeduration/2")).GetProperty("time").GetDouble());

        Assert.Equal("Save failed", PricingHttp.Fails(await admin.Post("/api/creditcardtimeduration/durations", new { paymentGetewayId = 1, time = -1 })));
        Assert.Equal("Save failed", PricingHttp.Fails(await admin.Post("/api/creditcardtimeduration/durations", new { paymentGetewayId = 99, time = 5 })));
        Assert.Equal("Save failed", PricingHttp.Fails(await admin.Post("/api/creditcardtimeduration/nonrefundable", new { paymentGetewayId = 0 })));
    }

    [Fact]
    public async Task Hand_to_hand_fee_save_list_edit_and_toggle()
    {
        var admin = await _factory.SignIn();
        await admin.Post("/api/handtohandfees/save", new { chargeId = 0, charge = 2.5 });
        var fee = PricingHttp.List(await admin.Post("/api/handtohandfees/list")).Single();
        Assert.True(fee.GetProperty("active").GetBoolean());
        var id = fee.GetProperty("chargeId").GetInt32();

        await admin.Post("/api/handtohandfees/save", new { chargeId = id, charge = 3 });
        Assert.Equal(3, PricingHttp.Data(await admin.Post($"/api/handtohandfees/{id}")).GetProperty("charge").GetDouble());
        Assert.Equal("Status changed", PricingHttp.Message(await admin.Post($"/api/handtohandfees/{id}/toggle")));
        Assert.False(PricingHttp.List(await admin.Post("/api/handtohandfees/list")).Single().GetProperty("active").GetBoolean());
        await admin.Post($"/api/handtohandfees/{id}/toggle");
        Assert.True(PricingHttp.Data(await admin.Post($"/api/handtohandfees/{id}")).GetProperty("active").GetBoolean());

        Assert.Equal("Save failed", PricingHttp.Fails(await admin.Post("/api/handtohandfees/save", new { chargeId = 0, charge = 0 })));
        Assert.Equal("Toggle failed", PricingHttp.Fails(await admin.Post("/api/handtohandfees/999/toggle")));
    }

    [Fact]
    public async Task Virtual_card_save_list_edit_disable_and_delete()
    {
        var admin = await _factory.SignIn();
        await admin.Post("/api/golitevirtualcard/save", new { tordarexVCNumber = 4111111111111111, tordarexVCDesc = "Ops card", tordarexVCYear = 2027, tordarexVCMonth = 5 });
        var card = PricingHttp.List(await admin.Post("/api/golitevirtualcard/list", new { })).Single();
        Assert.Equal(4111111111111111, card.GetProperty("tordarexVCNumber").GetInt64());
        Assert.True(card.GetProperty("isActive").GetBoolean());
        var id = card.GetProperty("tordarexVCId").GetInt64();

        await admin.Post("/api/golitevirtualcard/save", new { tordarexVCId = id, tordarexVCNumber = 4111111111111111, tordarexVCDesc = "Ops", tordarexVCYear = 2028, tordarexVCMonth = 6 });
        Assert.Equal(2028, PricingHttp.Data(await admin.Post($"/api/golitevirtualcard/{id}")).GetProperty("tordarexVCYear").GetInt32());
        Assert.Equal("Status toggled", PricingHttp.Message(await admin.Post($"/api/golitevirtualcard/{id}/disable")));
        Assert.Empty(PricingHttp.List(await admin.Post("/api/golitevirtualcard/list", new { onlyActive = true })));
        Assert.Single(PricingHttp.List(await admin.Post("/api/golitevirtualcard/list", new { })));

        await admin.Post($"/api/golitevirtualcard/{id}/delete");
        Assert.Empty(PricingHttp.List(await admin.Post("/api/golitevirtualcard/list", new { })));
        Assert.Equal("Save failed", PricingHttp.Fails(await admin.Post("/api/golitevirtualcard/save", new { tordarexVCNumber = 1, tordarexVCYear = 2027, tordarexVCMonth = 13 })));
        Assert.Equal("Delete failed", PricingHttp.Fails(await admin.Post($"/api/golitevirtualcard/{id}/delete")));
    }
}
