/*
 * Flight bookings (seeded as the sites make them) through the stand-in: the detail, the actions a
 * booking allows (005 FlightBookingActionResolver), the ticket links, and the after-sales actions
 * that go through the GDS adapter, payment gateway, wallet and Traacs stubs and change the
 * booking's status, which the detail's edit history then shows.
 */
using System.Net.Http.Json;
using System.Text.Json;

namespace AdminApi.Tests;

public class BookingFlightFactory : AdminApiFactory
{
    /// <summary>
    /// A new dictionary is built on every read of this property. It supplies the B2B site URL and a
    /// Traacs push URL on top of the base factory's configuration.
    /// </summary>
    protected override IDictionary<string, string?> Settings => new Dictionary<string, string?>
    {
        ["AppSettings:B2BSiteUrl"] = "https://b2b.test/",
        ["AppSettings:TraacsPushUrl"] = "https://traacs.test/push",
    };
}

/// <summary>
/// xUnit gives every test in this class the same BookingFlightFactory instance, and with it the
/// same database. Each test therefore seeds its bookings under its own ids (10, 20, 30 to 35, 40,
/// 50 to 53), so rows from one test do not mix with those of another.
/// </summary>
public class BookingFlightTests : IClassFixture<BookingFlightFactory>
{
    private readonly BookingFlightFactory _factory;

    /// <summary>
    /// xUnit builds a new instance of the class for each test, so this constructor runs before
    /// every test.
    /// </summary>
    public BookingFlightTests(BookingFlightFactory factory)
    {
        _factory = factory;
        // INSERT OR IGNORE leaves these reference rows as they are on the second and later runs.
        // The rows let the detail resolve the seeded codes to names: airline 'EK' becomes
        // "Emirates", agency 7 becomes "Gulf Travel" and gateway 1 becomes "KNET".
        _factory.Database.RunScript("""
            INSERT OR IGNORE INTO AirlineMaster (ID, Code, Name) VALUES (1, 'EK', 'Emirates');
            INSERT OR IGNORE INTO AgencyDetails (AgencyId, AgencyName, IATABranchId) VALUES (7, 'Gulf Travel', 2);
            INSERT OR IGNORE INTO PaymentGateway (PaymentGatewayId, Name, DisplayName) VALUES (1, 'KNET', 'Knet');
            """);
    }

    /// <summary>A ticketed booking: FlightBookingId id, TransactionId id*10, TransactionTypeDetailId id*10+1, two passengers.</summary>
    private void SeedBooking(int id, int status = 3, int api = 0)
    {
        // Every key is derived from id. For id 10 the rows are TransactionId 100,
        // TransactionTypeDetailId 101, UserTransactionId 'FLT-10', PNR 'PNR10', and tickets
        // '176-101' and '176-102' for the adult and the child. With the default status of 3 the
        // detail reports the booking as "Ticketed".
        _factory.Database.RunScript($"""
            INSERT INTO FlightBookingDetail (FlightBookingId, TransactionId, TransactionTypeDetailId, UserTransactionId, TransactionStatus,
              SupplierPNR, AirlineCode, StartPoint, EndPoint, TripDate, agencyid, iatabranchid, TotalAmount, Currency, HapID, APIId,
              TransactionDate, Email, IsOfflineEntry)
            VALUES ({id}, {id * 10}, {id * 10 + 1}, 'FLT-{id}', {status}, 'PNR{id}', 'EK', 'KWI', 'DXB', '2026-07-01', 7, 2, 250,
              'KWD', 5, {api}, '2026-01-10 10:00:00', 'g@x.com', 0);
            INSERT INTO FlightPassengerDetails (TransactionId, PaxType, Title, FirstName, LastName, TicketNumber, TicketStatus, FareAmount, TaxAmount, TotalAmount)
            VALUES ({id * 10}, 'ADT', 'Mr', 'Adam', 'Smith', '176-{id}1', 1, 200, 50, 250),
                   ({id * 10}, 'CHD', 'Miss', 'Lily', 'Smith', '176-{id}2', 1, 100, 20, 120);
            """);
    }

    /// <summary>
    /// Sends the TransactionId that SeedBooking derives (id*10) and unwraps the response with
    /// Data(). The tests read the header, passengers, payments, fare summary and edit history from
    /// the result.
    /// </summary>
    private async Task<JsonElement> Detail(HttpClient client, int id) =>
        (await client.Post($"/api/flightbookings/{id}", new { transactionId = id * 10 })).Data();

    /// <summary>
    /// Always sends the two ids SeedBooking gave the booking. It then copies each public property
    /// of the optional anonymous object into the body under its own name, so new { reason = "x" }
    /// adds "reason". The whole response is returned, not Data(), because callers also read the
    /// top-level "message" or "code".
    /// </summary>
    private async Task<JsonElement> Act(HttpClient client, int id, string action, object? extra = null)
    {
        var body = new Dictionary<string, object?> { ["transactionId"] = id * 10, ["transactionTypeDetailId"] = id * 10 + 1 };
        // When extra is null only the two ids are posted, as in the second cancel and in
        // retrievebooking.
        if (extra != null)
            foreach (var p in extra.GetType().GetProperties()) body[p.Name] = p.GetValue(extra);
        return await client.Post($"/api/flightbookings/{id}/actions/{action}", body);
    }

    /// <summary>
    /// Covers the read side of one ticketed booking: the detail with its joined names, the allowed
    /// actions, the two ticket links, and an action that answers with a code instead of doing work.
    /// </summary>
    [Fact]
    public async Task Flight_booking_detail_allowed_actions_and_ticket_links()
    {
        SeedBooking(10);
        // TransactionId 100 is the booking seeded as 10, so this gateway row shows up in the
        // detail's payments. Its gateway name comes from the PaymentGateway row inserted by the
        // constructor.
        _factory.Database.RunScript("INSERT INTO PaymentGatewayDetails (TransactionId, PaymentGatewayId, TransactionReference, Amount, Currency, BaseFare, Tax, TotalAmount) VALUES (100, 1, 'PG-100', 250, 'KWD', 200, 50, 250)");
        var client = await _factory.SignIn();

        var detail = await Detail(client, 10);
        var header = detail.GetProperty("header");
        Assert.Equal("PNR10", header.GetProperty("supplierPNR").GetString());
        Assert.Equal("Ticketed", header.GetProperty("transactionStatusName").GetString());
        Assert.Equal(101, header.GetProperty("transactionTypeDetailId").GetInt64());
        Assert.Equal("Emirates", header.GetProperty("airlineName").GetString());
        Assert.Equal("Gulf Travel", header.GetProperty("agencyName").GetString());
        Assert.Equal(2, detail.GetProperty("passengers").GetArrayLength());
        Assert.Equal("PG-100", detail.GetProperty("payments")[0].GetProperty("transactionReference").GetString());
        Assert.Equal("KNET", detail.GetProperty("payments")[0].GetProperty("paymentGatewayName").GetString());
        Assert.Equal(200, detail.GetProperty("fareSummary").GetProperty("baseFare").GetDecimal());

        // Ticketed, with the admin's permissions: split PNR (Reissue) and amend request.
        var actions = (await client.GetFromJsonAsync<JsonElement>("/api/flightbookings/10/actions?transactionId=100")).Data();
        // The actions list is read with GET and a transactionId query parameter, while the other
        // endpoints are POSTs. The order 118 then 47 is asserted, not just the set.
        Assert.Equal(new[] { 118, 47 }, actions.EnumerateArray().Select(a => a.GetProperty("id").GetInt32()));

        // The print link is the factory's B2B site URL plus the two ids and fixed flags. The view
        // link differs in its tail: it carries hidePrice from the request (true here) and
        // amountStatus=false, and it has no ViewPrint or combination flag.
        var print = (await client.Post("/api/flightbookings/10/actions/printticket", new { transactionId = 100, transactionTypeDetailId = 101 })).Data();
        Assert.Equal("https://b2b.test/External/GetTicket?TransactionID=100&TransactionDetailID=101&TransactionTypeID=1&Culture=en&HidePrice=false"
            + "&IsFixedPackage=false&Isb2bTicket=true&ViewPrint=true&IsFlightCombinationFlow=false", print.GetProperty("url").GetString());
        var view = (await client.Post("/api/flightbookings/10/actions/viewticket", new { transactionId = 100, transactionTypeDetailId = 101, hidePrice = true })).Data();
        Assert.EndsWith("HidePrice=true&IsFixedPackage=false&Isb2bTicket=true&amountStatus=false", view.GetProperty("url").GetString());

        // reprice answers with the top-level NOT_PORTED code even for an empty body, so the code
        // is read from the whole response.
        Assert.Equal("NOT_PORTED", (await client.Post("/api/flightbookings/10/actions/reprice", new { })).GetProperty("code").GetString());
    }

    [Fact]
    public async Task Cancel_goes_through_the_stubs_and_the_booking_shows_cancelled()
    {
        SeedBooking(20);
        var client = await _factory.SignIn();
        // The reason sent here becomes the remarks of the second edit-history entry. The first
        // entry is "Cancel Booking started".
        var cancelled = await Act(client, 20, "cancel", new { reason = "customer asked" });
        Assert.Equal("Booking Cancelled successfully", cancelled.GetProperty("message").GetString());
        Assert.StartsWith("STUB-", cancelled.Data().GetProperty("refundReferenceId").GetString());
        Assert.StartsWith("PNR cancelled (stub)", cancelled.Data().GetProperty("gdsMessage").GetString());

        var detail = await Detail(client, 20);
        // After the cancel the booking's status moves from the seeded 3 to 8.
        Assert.Equal(8, detail.GetProperty("header").GetProperty("transactionStatus").GetInt32());
        var history = detail.GetProperty("editHistory").EnumerateArray().ToList();
        Assert.Equal(new[] { "Cancel Booking started", "customer asked" }, history.Select(h => h.GetProperty("remarks").GetString()));
        Assert.Equal("admin", history[1].GetProperty("modifiedBy").GetString());

        // A second cancel is answered with a message. The history staying at two entries shows
        // that this answer wrote no new history.
        var again = await Act(client, 20, "cancel");
        Assert.Equal("Booking Cancellation already done", again.GetProperty("message").GetString());
        Assert.Equal(2, (await Detail(client, 20)).GetProperty("editHistory").GetArrayLength());
    }

    [Fact]
    public async Task Each_after_sales_action_reaches_its_stub_and_sets_its_status()
    {
        var client = await _factory.SignIn();
        // Local helper that reads only the header status. Each action below gets its own freshly
        // seeded booking, so one action's status change never becomes another action's starting
        // status.
        async Task<int> Status(int id) => (await Detail(client, id)).GetProperty("header").GetProperty("transactionStatus").GetInt32();

        SeedBooking(30);
        var voided = await Act(client, 30, "void", new { reason = "duplicate" });
        Assert.Equal("Ticket Voided Successfully", voided.GetProperty("message").GetString());
        Assert.StartsWith("STUB-GV-", voided.Data().GetProperty("voidReferenceId").GetString());
        Assert.Equal(104, await Status(30));

        SeedBooking(31);
        var refund = await Act(client, 31, "refund", new { refundAmount = 100 });
        Assert.Equal(100, refund.Data().GetProperty("refundedAmount").GetDecimal());
        Assert.Equal(19, await Status(31));

        SeedBooking(32);
        var offline = await Act(client, 32, "refundoffline", new { totalRefundAmount = 50 });
        Assert.Equal("PartialRefund", offline.Data().GetProperty("finalStatus").GetString());
        Assert.Equal(123, await Status(32));

        // Seeded with status 4 because refundtocustomer refuses a booking in status 3, as the
        // validation test below shows.
        SeedBooking(33, status: 4);
        var toCustomer = await Act(client, 33, "refundtocustomer", new { refundAmount = 40 });
        // With no payment mode on the booking the refund goes to the wallet.
        Assert.Equal("wallet", toCustomer.Data().GetProperty("creditPath").GetString());
        Assert.NotNull(toCustomer.Data().GetProperty("walletReferenceId").GetString());
        Assert.Equal(7, await Status(33));
        // Once the booking has been refunded to the customer (status 7), refundamount is turned
        // away with a message.
        var amount = await Act(client, 33, "refundamount", new { totalRefundAmount = 30 });
        Assert.Equal("Already Refunded To Customer", amount.GetProperty("message").GetString());

        SeedBooking(34);
        Assert.Equal("Amend Requested Successfully", (await Act(client, 34, "amendrequest", new { reason = "date change" })).GetProperty("message").GetString());
        Assert.Equal(47, await Status(34));
        Assert.Equal("Amend Request Sent Successfully", (await Act(client, 34, "sendamendrequest", new { reason = "date change" })).GetProperty("message").GetString());
        Assert.Equal(17, await Status(34));

        SeedBooking(35);
        var retrieved = await Act(client, 35, "retrievebooking");
        Assert.StartsWith("STUB-GR-", retrieved.Data().GetProperty("gdsReferenceId").GetString());
        var pushed = await Act(client, 35, "pushtotraacs");
        Assert.Equal("BookingPush", pushed.Data().GetProperty("payloadKind").GetString());
        // The id of the booking's second passenger (the child) is taken from the detail, so one
        // passenger out of two is split. The status stays at 3 afterwards.
        var split = await Act(client, 35, "splitpnr", new { passengerIdsToSplit = new[] { (await Detail(client, 35)).GetProperty("passengers")[1].GetProperty("passengerId").GetInt64() } });
        Assert.Equal(1, split.Data().GetProperty("passengersSplit").GetInt32());
        Assert.Equal(3, await Status(35));
    }

    /// <summary>
    /// Each request here is refused. The last assertion checks that none of these refusals moved
    /// the booking off status 3.
    /// </summary>
    [Fact]
    public async Task After_sales_actions_check_the_booking_and_the_passengers()
    {
        SeedBooking(40);
        var client = await _factory.SignIn();
        // Posted directly, not through Act, because Act always adds transactionTypeDetailId.
        var noDetailId = await client.Post("/api/flightbookings/40/actions/cancel", new { transactionId = 400 });
        Assert.Equal("MISSING_TRANSACTION_DETAIL_ID", noDetailId.GetProperty("code").GetString());

        // 999 does not match the seeded detail id 401, so no booking is found even though the
        // transaction id 400 exists.
        var unknown = await client.Post("/api/flightbookings/40/actions/void", new { transactionId = 400, transactionTypeDetailId = 999 });
        Assert.Equal("BOOKING_NOT_FOUND", unknown.GetProperty("code").GetString());

        var passengers = (await Detail(client, 40)).GetProperty("passengers").EnumerateArray().Select(p => p.GetProperty("passengerId").GetInt64()).ToArray();
        // Sending the ids of both passengers is refused, because a split must leave at least one
        // passenger behind. An id that belongs to no passenger gets a different code.
        Assert.Equal("ALL_PASSENGERS_SELECTED", (await Act(client, 40, "splitpnr", new { passengerIdsToSplit = passengers })).GetProperty("code").GetString());
        Assert.Equal("INVALID_PASSENGER_IDS", (await Act(client, 40, "splitpnr", new { passengerIdsToSplit = new[] { 9999L } })).GetProperty("code").GetString());
        // A refund to the customer needs a cancel-and-refund status first.
        Assert.Equal("INVALID_SOURCE_STATUS", (await Act(client, 40, "refundtocustomer", new { refundAmount = 40 })).GetProperty("code").GetString());
        Assert.Equal(3, (await Detail(client, 40)).GetProperty("header").GetProperty("transactionStatus").GetInt32());
    }

    [Fact]
    public async Task Allowed_actions_follow_the_status_and_the_api()
    {
        var client = await _factory.SignIn();
        // Reads just the action ids, in order, for the booking seeded under id.
        async Task<int[]> Actions(int id) =>
            (await client.GetFromJsonAsync<JsonElement>($"/api/flightbookings/{id}/actions?transactionId={id * 10}")).Data()
                .EnumerateArray().Select(a => a.GetProperty("id").GetInt32()).ToArray();

        // Booked: the admin may cancel. Cancelled: refunds need a permission the admin lacks.
        SeedBooking(50, status: 1);
        // With status 1 only action 8 is offered. With status 8 the list is empty.
        Assert.Equal(new[] { 8 }, await Actions(50));
        SeedBooking(51, status: 8);
        Assert.Empty(await Actions(51));
        // Cancel-and-refund requested to the supplier: refund to customer.
        SeedBooking(52, status: 4);
        Assert.Equal(new[] { 7 }, await Actions(52));
        // A booking whose every passenger was reissued offers no further reissue.
        SeedBooking(53);
        // The booking is marked as a parent with a reissued count of 2, which equals its two
        // passengers. Compared with booking 10, which offers 118 and 47, this removes 118 and
        // leaves 47.
        _factory.Database.RunScript("UPDATE FlightBookingDetail SET IsParent = 1, ReissuedPaxCount = 2 WHERE FlightBookingId = 53");
        Assert.Equal(new[] { 47 }, await Actions(53));
    }
}
