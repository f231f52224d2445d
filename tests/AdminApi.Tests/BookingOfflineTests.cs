/*
 * Offline bookings made through the admin (flight, hotel, activity, package, transfer) and the
 * offline flight seat block-out deals, through the stand-in: each save then shows in its list (or
 * detail), and the services' checks refuse what they must.
 */
using System.Net.Http.Json;
using System.Text.Json;

namespace AdminApi.Tests;

/// <summary>
/// Runs on the base factory shared by all tests in the class. Most lookups pick rows out by the id
/// a save returned, but the seat block-out test expects its deal to be the only one in the list.
/// </summary>
public class BookingOfflineTests : IClassFixture<AdminApiFactory>
{
    private readonly AdminApiFactory _factory;

    /// <summary>
    /// The rows seeded here are what the flight list row resolves to. TransactionType 1 gives
    /// "Flight" and status 1 gives "On hold", which is the status the first flight test saves with.
    /// </summary>
    public BookingOfflineTests(AdminApiFactory factory)
    {
        _factory = factory;
        _factory.Database.RunScript("""
            INSERT OR IGNORE INTO TransactionType (Id, TransactionTypeId, TransactionType) VALUES (1, 1, 'Flight');
            INSERT OR IGNORE INTO AirlineMaster (ID, Code, Name) VALUES (1, 'EK', 'Emirates');
            INSERT OR IGNORE INTO TransactionStatusNames (propertyID, TransactionStatusID, NewTransName) VALUES (1, 1, 'On hold');
            """);
    }

    /// <summary>
    /// Posts an empty filter to the list of the given kind and picks the row whose transactionId
    /// equals id. Single throws when there is no match or more than one, so the saved booking must
    /// appear in the list that the empty filter returns.
    /// </summary>
    private static async Task<JsonElement> Row(HttpClient client, string kind, long id) =>
        (await client.Post($"/api/offlinebooking/{kind}/list", new { })).Data().EnumerateArray()
            .Single(r => r.GetProperty("transactionId").GetInt64() == id);

    [Fact]
    public async Task Offline_flight_header_passengers_and_itinerary_show_in_list_and_detail()
    {
        var client = await _factory.SignIn();
        // A save without flightBookingId creates a new booking and returns its bookingId. The
        // passengers and itinerary calls below need that id.
        var saved = (await client.Post("/api/offlinebooking/flight/save", new
        {
            supplierPNR = "ABC123", airlinePNR = "XY9", startPoint = "KWI", endPoint = "DXB", tripDate = "2026-07-01",
            bookingStatus = 1, customerCode = "C1", apiId = 2
        })).Data();
        Assert.Equal("Offline flight booking created.", saved.GetProperty("message").GetString());
        var id = saved.GetProperty("bookingId").GetInt64();

        // The second passenger has no last name. The list's customer column shows "Ann Lee", the
        // first passenger's full name.
        var pax = (await client.Post("/api/offlinebooking/flight/passengers", new
        {
            bookingId = id, leadPhone = "5551", leadPhoneCode = "965", leadEmail = "l@x.com",
            passengers = new object[] { new { firstName = "Ann", lastName = "Lee", passengerType = 0 }, new { firstName = "Bo", passengerType = 1 } }
        })).Data();
        Assert.Equal("Saved 2 passenger(s).", pax.GetProperty("message").GetString());
        // The itinerary is keyed by flightBookingId, while the passengers endpoint takes
        // bookingId.
        var segments = (await client.Post("/api/offlinebooking/flight/itinerary", new
        {
            flightBookingId = id,
            segments = new[] { new { flightCode = "EK", flightNumber = "858", startPoint = "KWI", endPoint = "DXB", startDate = "2026-07-01", endDate = "2026-07-01" } }
        })).Data();
        Assert.Equal("Saved 1 segment(s).", segments.GetProperty("message").GetString());

        // The list row carries the supplier PNR as the confirmation number and "start-end" as
        // types. The employee is the signed-in "admin", and the status name comes from the
        // TransactionStatusNames row seeded by the constructor.
        var row = await Row(client, "flight", id);
        Assert.Equal("ABC123", row.GetProperty("confirmationNumber").GetString());
        Assert.Equal("Ann Lee", row.GetProperty("customer").GetString());
        Assert.Equal("KWI-DXB", row.GetProperty("types").GetString());
        Assert.Equal("admin", row.GetProperty("employee").GetString());
        Assert.Equal("Flight", row.GetProperty("transactionType").GetString());
        Assert.Equal("On hold", row.GetProperty("transactionNameStatus").GetString());

        // Passing flightBookingId updates the same booking. Its new PNR and status 3 are then read
        // through the regular flight booking detail endpoint.
        await client.Post("/api/offlinebooking/flight/save", new
        {
            flightBookingId = id, supplierPNR = "ABC124", startPoint = "KWI", endPoint = "DXB", tripDate = "2026-07-02", bookingStatus = 3
        });
        // No transactionId is posted here, unlike the Detail helper in the flight tests. The
        // response still resolves "orginCode" from the saved start point.
        var header = (await client.Post($"/api/flightbookings/{id}", new { })).Data().GetProperty("header");
        Assert.Equal("ABC124", header.GetProperty("supplierPNR").GetString());
        Assert.Equal("Ticketed", header.GetProperty("transactionStatusName").GetString());
        Assert.Equal("KWI", header.GetProperty("orginCode").GetString());
        // The segment's airline name "Emirates" is resolved from flightCode 'EK' through the
        // AirlineMaster row seeded by the constructor.
        var segment = (await client.Post($"/api/flightbookings/{id}", new { })).Data().GetProperty("itinerary").EnumerateArray().Single();
        Assert.Equal("858", segment.GetProperty("flightNumber").GetString());
        Assert.Equal("Emirates", segment.GetProperty("airlineName").GetString());
    }

    [Fact]
    public async Task Offline_flight_checks_status_header_and_passengers()
    {
        var client = await _factory.SignIn();
        // bookingStatus 2 is refused, while 1 and 3 are accepted in the test above. Refusals come
        // back inside Data() as a message, not as a top-level code.
        var badStatus = (await client.Post("/api/offlinebooking/flight/save", new { supplierPNR = "A", startPoint = "KWI", endPoint = "DXB", tripDate = "2026-07-01", bookingStatus = 2 })).Data();
        Assert.Equal("Booking status must be Booked or Ticketed.", badStatus.GetProperty("message").GetString());
        // bookingId 0 means no header has been saved yet.
        var noHeader = (await client.Post("/api/offlinebooking/flight/passengers", new { bookingId = 0, passengers = new[] { new { firstName = "A" } } })).Data();
        Assert.Equal("Save the booking header before adding passengers.", noHeader.GetProperty("message").GetString());
        // Passengers are numbered from 1 in the message. Type 3 is refused, while 0 and 1 are
        // accepted above.
        var badType = (await client.Post("/api/offlinebooking/flight/passengers", new { bookingId = 5, passengers = new[] { new { firstName = "A", passengerType = 0 }, new { firstName = "B", passengerType = 3 } } })).Data();
        Assert.Equal("Passenger 2: Type must be Adult, Child or Infant.", badType.GetProperty("message").GetString());
        // This segment omits flightNumber.
        var noNumber = (await client.Post("/api/offlinebooking/flight/itinerary", new { flightBookingId = 5, segments = new[] { new { flightCode = "EK", startPoint = "KWI", endPoint = "DXB" } } })).Data();
        Assert.Equal("Segment 1: Flight number is required.", noNumber.GetProperty("message").GetString());
    }

    [Fact]
    public async Task Offline_hotel_header_and_guests_show_in_list_and_hotel_detail()
    {
        var client = await _factory.SignIn();
        // noOfAdult is posted as the string "2" but is read back from the hotel detail as the
        // number 2.
        var saved = (await client.Post("/api/offlinebooking/hotel/save", new
        {
            propertyName = "Hilton", destination = "Dubai", checkInDate = "2026-08-01", checkOutDate = "2026-08-04",
            voucherNo = "V1", noOfRoom = 1, noOfAdult = "2", starRating = "5", customerCode = "C9"
        })).Data();
        var id = saved.GetProperty("bookingId").GetInt64();
        Assert.Equal("Offline hotel booking created.", saved.GetProperty("message").GetString());
        await client.Post("/api/offlinebooking/hotel/passengers", new { bookingId = id, passengers = new[] { new { firstName = "Zed", lastName = "Q" } } });

        var row = await Row(client, "hotel", id);
        Assert.Equal("Hilton", row.GetProperty("types").GetString());
        Assert.Equal("Zed Q", row.GetProperty("customer").GetString());
        Assert.Equal("V1", row.GetProperty("confirmationNumber").GetString());

        // Nights come from the dates when not given.
        var header = (await client.Post($"/api/hotelbookings/{id}", new { })).Data().GetProperty("header");
        // The detail maps propertyName to hotelName and destination to hotelCity. Nights are
        // computed from 2026-08-01 to 2026-08-04, giving 3.
        Assert.Equal("Hilton", header.GetProperty("hotelName").GetString());
        Assert.Equal("Dubai", header.GetProperty("hotelCity").GetString());
        Assert.Equal(3, header.GetProperty("noOfNights").GetInt32());
        Assert.Equal(2, header.GetProperty("noOfAdult").GetInt32());

        // Swapping the dates refuses the save.
        var reversed = (await client.Post("/api/offlinebooking/hotel/save", new { propertyName = "H", destination = "D", checkInDate = "2026-08-04", checkOutDate = "2026-08-01" })).Data();
        Assert.Equal("Check-out date must be after check-in date.", reversed.GetProperty("message").GetString());
    }

    [Fact]
    public async Task Offline_activity_save_update_and_list_within_the_window()
    {
        var client = await _factory.SignIn();
        // The amount 150.25 comes back in the list both as the number "total" and as the string
        // "totalAmount".
        var saved = (await client.Post("/api/offlinebooking/activity/save", new
        {
            activityName = "Desert Safari", activityDate = "2026-09-01", noOfAdult = 2, totalAmount = 150.25m, customerName = "Rita",
            confirmationNumber = "CN1", apiId = 4
        })).Data();
        var id = saved.GetProperty("bookingId").GetInt64();
        var row = await Row(client, "activity", id);
        Assert.Equal("Rita", row.GetProperty("customer").GetString());
        Assert.Equal(150.25m, row.GetProperty("total").GetDecimal());
        Assert.Equal("150.25", row.GetProperty("totalAmount").GetString());

        // Passing activityBookingId updates the same row, and the new name shows as its types.
        var updated = (await client.Post("/api/offlinebooking/activity/save", new { activityBookingId = id, activityName = "Safari VIP", activityDate = "2026-09-01", noOfAdult = 2, totalAmount = 200 })).Data();
        Assert.Equal("Offline activity booking updated.", updated.GetProperty("message").GetString());
        Assert.Equal("Safari VIP", (await Row(client, "activity", id)).GetProperty("types").GetString());

        // Bounds given the wrong way round are swapped; a window in the past holds nothing.
        var today = DateTime.Today;
        // The bounds from tomorrow to yesterday become yesterday to tomorrow, a window that
        // includes the booking saved just above.
        var swapped = (await client.Post("/api/offlinebooking/activity/list", new { fromDate = today.AddDays(1), toDate = today.AddDays(-1) })).Data();
        Assert.Contains(swapped.EnumerateArray(), r => r.GetProperty("transactionId").GetInt64() == id);
        Assert.Empty((await client.Post("/api/offlinebooking/activity/list", new { fromDate = "2020-01-01", toDate = "2020-02-01" })).Data().EnumerateArray());

        // noOfAdult 0 refuses the save.
        var refused = (await client.Post("/api/offlinebooking/activity/save", new { activityName = "X", activityDate = "2026-09-01", noOfAdult = 0 })).Data();
        Assert.Equal("At least one adult is required.", refused.GetProperty("message").GetString());
    }

    [Fact]
    public async Task Offline_package_save_shows_in_list()
    {
        var client = await _factory.SignIn();
        var saved = (await client.Post("/api/offlinebooking/package/save", new
        {
            packageName = "Maldives 5N", startDate = "2026-10-01", endDate = "2026-10-06", noOfAdult = 2, totalAmount = 999, customerCode = "PC1"
        })).Data();
        Assert.Equal("Offline package booking created.", saved.GetProperty("message").GetString());
        var row = await Row(client, "package", saved.GetProperty("bookingId").GetInt64());
        Assert.Equal("Maldives 5N", row.GetProperty("types").GetString());
        Assert.Equal("PC1", row.GetProperty("customer").GetString());
        // Package rows report transactionTypeId 8. The customer column shows the customerCode
        // "PC1" because no passenger was saved.
        Assert.Equal(8, row.GetProperty("transactionTypeId").GetInt32());

        // An end date before the start date refuses the save.
        var refused = (await client.Post("/api/offlinebooking/package/save", new { packageName = "M", startDate = "2026-10-06", endDate = "2026-10-01", noOfAdult = 2 })).Data();
        Assert.Equal("End date cannot be earlier than start date.", refused.GetProperty("message").GetString());
    }

    [Fact]
    public async Task Offline_transfer_header_passengers_and_more_info()
    {
        var client = await _factory.SignIn();
        var saved = (await client.Post("/api/offlinebooking/transfers/save", new
        {
            vehicleName = "Sedan", pickUpPoint = "DXB Airport", dropOffPoint = "Marina", transferDate = "2026-11-01",
            bookingPrice = 45.5m, noOfAdult = 2, apiBookingReference = "TR-9"
        })).Data();
        var id = saved.GetProperty("bookingId").GetInt64();
        await client.Post("/api/offlinebooking/transfers/passengers", new { bookingId = id, passengers = new[] { new { firstName = "Kim", lastName = "Ro" } } });
        // More info is keyed by transfersBookingId, while passengers take bookingId.
        var more = (await client.Post("/api/offlinebooking/transfers/moreinfo", new { transfersBookingId = id, itemCode = "IT1", description = "Meet at gate" })).Data();
        Assert.Equal("Saved more info.", more.GetProperty("message").GetString());

        var row = await Row(client, "transfers", id);
        Assert.Equal("Sedan", row.GetProperty("types").GetString());
        Assert.Equal("Kim Ro", row.GetProperty("customer").GetString());
        // No status was sent on save, yet the row reads "Booked".
        Assert.Equal("Booked", row.GetProperty("transactionName").GetString());
        Assert.Equal(45.5m, row.GetProperty("total").GetDecimal());

        // Passing transfersBookingId updates the booking and returns the same id.
        var updated = (await client.Post("/api/offlinebooking/transfers/save", new
        {
            transfersBookingId = id, vehicleName = "Van", pickUpPoint = "DXB Airport", dropOffPoint = "Marina", transferDate = "2026-11-01", bookingPrice = 60, paxCount = 4
        })).Data();
        Assert.Equal(id, updated.GetProperty("bookingId").GetInt64());
        Assert.Equal("Van", (await Row(client, "transfers", id)).GetProperty("types").GetString());

        // A bookingPrice of 0 refuses the save.
        var noPrice = (await client.Post("/api/offlinebooking/transfers/save", new { vehicleName = "Van", pickUpPoint = "A", dropOffPoint = "B", transferDate = "2026-11-01", bookingPrice = 0 })).Data();
        Assert.Equal("Booking price must be positive.", noPrice.GetProperty("message").GetString());
        // With no itemCode the request fails. Only the success flag is checked.
        var noItem = (await client.Post("/api/offlinebooking/transfers/moreinfo", new { transfersBookingId = id })).Data();
        Assert.False(noItem.GetProperty("success").GetBoolean());
    }

    [Fact]
    public async Task Seat_block_out_deal_save_get_update_toggle_and_delete()
    {
        var client = await _factory.SignIn();
        // Every endpoint below hangs off this path. Get, toggle and list are POSTs, and delete is
        // a DELETE.
        const string root = "/api/cms/offlineflightseatblockout";
        // No dealID is sent, so a deal is created. cabinType is not sent either, yet the list
        // reports it as "Economy".
        var created = (await client.Post($"{root}/save", new
        {
            dealName = "Summer DXB", source = "KWI", destination = "DXB", airlineCode = "EK", adultRate = 99.5, blockOutSeats = 20,
            isActive = true, isRefundable = true, image = "a.png", onwardFlightNo = 857
        })).Data();
        Assert.Equal("Deal created.", created.GetProperty("message").GetString());
        // List is posted with no body. Single requires this deal to be the only one present.
        var deal = (await client.Post($"{root}/list")).Data().EnumerateArray().Single();
        var id = deal.GetProperty("dealID").GetInt64();
        Assert.Equal("Economy", deal.GetProperty("cabinType").GetString());
        Assert.Equal(99.5, deal.GetProperty("adultRate").GetDouble());
        Assert.True(deal.GetProperty("isRefundable").GetBoolean());
        Assert.Equal("a.png", deal.GetProperty("image").GetString());

        // Passing dealID updates the existing deal instead of creating a second one.
        await client.Post($"{root}/save", new { dealID = id, dealName = "Summer DXB 2", source = "KWI", destination = "DXB", isActive = true });
        Assert.Equal("Summer DXB 2", (await client.Post($"{root}/{id}")).Data().GetProperty("dealName").GetString());

        // The deal was saved active, so one toggle reads back as inactive.
        await client.Post($"{root}/{id}/toggle");
        Assert.False((await client.Post($"{root}/{id}")).Data().GetProperty("isActive").GetBoolean());

        Assert.Equal("Deleted.", (await client.DeleteFromJsonAsync<JsonElement>($"{root}/{id}")).DataMessage());
        Assert.Empty((await client.Post($"{root}/list")).Data().EnumerateArray());
        // After the delete, toggling the same id gives "Not found.". A save without source and a
        // delete of id 0 are each refused with their own message.
        Assert.Equal("Not found.", (await client.Post($"{root}/{id}/toggle")).DataMessage());
        Assert.Equal("Source is required.", (await client.Post($"{root}/save", new { dealName = "x", destination = "DXB" })).DataMessage());
        Assert.Equal("Invalid id.", (await client.DeleteFromJsonAsync<JsonElement>($"{root}/0")).DataMessage());
    }
}
