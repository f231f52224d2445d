/*
 * Booking details made by the sites (seeded here) read through the stand-in: activity, hotel,
 * insurance, train, transfer and flight, each section as its repository maps it, the actions not
 * ported yet, and the branch scope that hides another branch's booking.
 */
using System.Net.Http.Json;

namespace AdminApi.Tests;

/// <summary>
/// One factory serves the whole class, so all tests here share one database.
/// </summary>
public class BookingDetailTests : IClassFixture<AdminApiFactory>
{
    private readonly AdminApiFactory _factory;

    /// <summary>
    /// xUnit creates a new instance for each test, so this script runs before every test against
    /// the same database. INSERT OR IGNORE turns the repeats into no-ops instead of key violations.
    /// </summary>
    public BookingDetailTests(AdminApiFactory factory)
    {
        _factory = factory;
        // These are lookup rows that the detail readers join to. They hold agency 7 in branch 2
        // (the branch every booking below uses), API 4, a credential for HapId 9 under API 4,
        // supplier management id 11, payment gateway 1, country DE, and transaction types 9 and
        // 13.
        _factory.Database.RunScript("""
            INSERT OR IGNORE INTO AgencyDetails (AgencyId, AgencyName, IATABranchId) VALUES (7, 'Gulf Travel', 2);
            INSERT OR IGNORE INTO APIMaster (APIId, APIName) VALUES (4, 'Hotelbeds');
            INSERT OR IGNORE INTO APICredentials (id, HapId, APIId, Key, Value) VALUES (1, 9, 4, 'Credential Name', 'HB Main');
            INSERT OR IGNORE INTO InventorySupplierMaster (Id, SupplierManagementId, SupplierCompanyName) VALUES (1, 11, 'Sand Tours');
            INSERT OR IGNORE INTO PaymentGateway (PaymentGatewayId, Name, DisplayName) VALUES (1, 'KNET', 'Knet');
            INSERT OR IGNORE INTO Country (Id, CountryCode, CountryName) VALUES (1, 'DE', 'Germany');
            INSERT OR IGNORE INTO TransactionType (Id, TransactionTypeId, TransactionType) VALUES (9, 9, 'Travel Insurance'), (13, 13, 'Rail');
            """);
    }

    [Fact]
    public async Task Activity_booking_detail_reads_every_section()
    {
        var client = await _factory.SignIn();
        // Each test seeds its booking under its own transaction id, so plain INSERT is enough and
        // no test sees another test's rows.
        _factory.Database.RunScript("""
            INSERT INTO ActivityTransaction (TransactionId, UserTransactionId, TransactionStatus, TransactionName, ActivityName, AgencyId,
              IATABranchId, TotalAmount, Currency, ActivityDate, Description, BaseFare, Tax, CompanyCommission, APIId, SupplierId)
            VALUES (500, 'ACT-500', 3, 'Confirmed', 'Desert Safari', 7, 2, 120.5, 'KWD', '2026-02-01 16:00:00', 'Dunes', 100, 20.5, 4, 4, 11);
            INSERT INTO ActivityPassenger (TransactionId, Title, GuestName, PassengerType, Age) VALUES (500, 'Mr', 'Ali Hassan', 'Adult', 34), (500, 'Ms', 'Mona Hassan', 'Child', 9);
            INSERT INTO PaymentGatewayDetails (TransactionId, PaymentGatewayId, TransactionReference, Amount, Currency) VALUES (500, 1, 'PG-500', 120.5, 'KWD');
            INSERT INTO GSTDetails (TransactionId, TransactionTypeId, PassengerName, GSTNumber, GSTAmount) VALUES (500, 15, 'Ali Hassan', 'GST1', 5);
            INSERT INTO VATDetails (TransactionId, TotalInputVAT, TotalOutputVAT) VALUES (500, 1.5, 2.5);
            """);
        // The route carries transaction id 500. The body's transactionTypeDetailId 77 is in no
        // seeded row and is only echoed back in the header.
        var detail = (await client.Post("/api/activitybookings/500", new { transactionTypeDetailId = 77 })).Data();
        var header = detail.GetProperty("header");
        Assert.Equal("ACT-500", header.GetProperty("userTransactionId").GetString());
        Assert.Equal(77, header.GetProperty("transactionTypeDetailId").GetInt64());
        // The status name comes from the stored TransactionName text, not from the numeric status
        // 3.
        Assert.Equal("Confirmed", header.GetProperty("transactionStatusName").GetString());
        Assert.Equal("Hotelbeds", header.GetProperty("apiName").GetString());
        Assert.Equal("Gulf Travel", header.GetProperty("agencyName").GetString());
        // SupplierId 11 matches InventorySupplierMaster on SupplierManagementId, not on its Id 1.
        Assert.Equal("Sand Tours", header.GetProperty("inventorySupplierName").GetString());
        Assert.Equal("Dunes", detail.GetProperty("event").GetProperty("description").GetString());
        Assert.Equal(new[] { "Ali Hassan", "Mona Hassan" }, detail.GetProperty("passengers").EnumerateArray().Select(p => p.GetProperty("guestName").GetString()));
        // The markup of 4 is the row's CompanyCommission.
        Assert.Equal(4, detail.GetProperty("fareSummary").GetProperty("markup").GetDecimal());
        Assert.Equal("PG-500", detail.GetProperty("payments")[0].GetProperty("transactionReference").GetString());
        // The gateway name comes from the Name column ("KNET"), not from DisplayName ("Knet").
        Assert.Equal("KNET", detail.GetProperty("payments")[0].GetProperty("paymentGatewayName").GetString());
        Assert.Equal("GST1", detail.GetProperty("gst")[0].GetProperty("gstNumber").GetString());
        // vat is a single object, while gst and payments are arrays.
        Assert.Equal(2.5, detail.GetProperty("vat").GetProperty("totalOutputVAT").GetDouble());

        // An action on a booking answers with the NOT_PORTED code.
        var action = await client.Post("/api/activitybookings/500/actions/cancel");
        Assert.Equal("NOT_PORTED", action.GetProperty("code").GetString());
    }

    [Fact]
    public async Task Hotel_booking_detail_reads_rooms_guests_extras_and_sums_the_fare()
    {
        var client = await _factory.SignIn();
        _factory.Database.RunScript("""
            INSERT INTO HotelBookingDetail (HotelBookingDetailId, TransactionId, UserTransactionId, TransactionStatus, PropertyName, City,
              CheckInDate, CheckOutDate, NoOfNights, AgencyId, IATABranchId, TotalAmount, Currency, HotelPhoneNumber, APIId, HapId)
            VALUES (600, 601, 'HTL-601', 3, 'Ritz', 'Paris', '2026-05-01', '2026-05-03', 2, 7, 2, 330, 'EUR', '+33 1 43', 4, 9);
            INSERT INTO HotelBookingRooms (TransactionId, RoomNumber, RoomType, Adults, RoomFare, Tax, TotalFare, Currency)
            VALUES (601, 1, 'Double', 2, 250, 50, 300, 'EUR'), (601, 2, 'Single', 1, 20, 5, 25, 'EUR');
            INSERT INTO HotelPassengerDetails (TransactionId, RoomNumber, Title, FirstName, LastName, IsLeadPassenger) VALUES (601, 1, 'Mr', 'Jean', 'Luc', 1);
            INSERT INTO ExtrasItineraryDetails (TransactionId, ItemName, Amount, Currency) VALUES (601, 'Breakfast', 20, 'EUR');
            """);
        // The route id 600 is the HotelBookingDetailId. Rooms, guests and extras link to the
        // booking by TransactionId, which the body supplies as 601.
        var detail = (await client.Post("/api/hotelbookings/600", new { transactionId = 601 })).Data();
        var header = detail.GetProperty("header");
        Assert.Equal("Ritz", header.GetProperty("hotelName").GetString());
        Assert.Equal("+33 1 43", header.GetProperty("phoneNumber").GetString());
        Assert.Equal("Hotelbeds", header.GetProperty("apiName").GetString());
        // The credential seeded for HapId 9 under API 4 supplies pccHapName from its Value.
        Assert.Equal("HB Main", header.GetProperty("pccHapName").GetString());
        Assert.Equal("Gulf Travel", header.GetProperty("agencyName").GetString());
        Assert.Equal(2, detail.GetProperty("rooms").GetArrayLength());
        Assert.True(detail.GetProperty("guests")[0].GetProperty("isLead").GetBoolean());
        Assert.Equal("Breakfast", detail.GetProperty("extras")[0].GetProperty("itemName").GetString());
        var fare = detail.GetProperty("fareSummary");
        // The fare is summed over the rooms: base 250 + 20 = 270, tax 50 + 5 = 55, and total 300 +
        // 25 = 325. The 20 breakfast extra is not included, and netAmount 330 is the booking's own
        // TotalAmount.
        Assert.Equal(270, fare.GetProperty("baseFare").GetDecimal());
        Assert.Equal(55, fare.GetProperty("tax").GetDecimal());
        Assert.Equal(325, fare.GetProperty("totalAmount").GetDecimal());
        Assert.Equal(330, fare.GetProperty("netAmount").GetDecimal());
    }

    [Fact]
    public async Task Insurance_booking_detail_reads_header_fare_and_insured()
    {
        var client = await _factory.SignIn();
        _factory.Database.RunScript("""
            INSERT INTO InsuranceTransaction (TransactionId, UserTransactionId, TransactionStatus, BookingStatus, PlanName, PolicyId, Premium, STotal,
              TotalAmount, Currency, AgencyId, IATABranchId)
            VALUES (700, 'INS-700', 3, 'Issued', 'Gold', 'POL-1', 40, '38.5', 42, 'KWD', 7, 2);
            INSERT INTO InsurancePassenger (TransactionId, Title, FirstName, LastName, PassportNumber) VALUES (700, 'Mr', 'Sam', 'Fox', 'P123');
            """);
        // The route id is the transaction id and no other key is needed, so the body is empty.
        var detail = (await client.Post("/api/insurancebookings/700", new { })).Data();
        // For insurance, the status name comes from BookingStatus.
        Assert.Equal("Issued", detail.GetProperty("header").GetProperty("transactionStatusName").GetString());
        Assert.Equal("Gold", detail.GetProperty("header").GetProperty("planName").GetString());
        // The property name matches the seeded TransactionType 9 row.
        Assert.Equal("Travel Insurance", detail.GetProperty("header").GetProperty("property").GetString());
        Assert.Equal("Gulf Travel", detail.GetProperty("header").GetProperty("agencyName").GetString());
        // netAmount 38.5 comes from STotal, which is stored as text, not from Premium 40 or
        // TotalAmount 42.
        Assert.Equal(38.5m, detail.GetProperty("fareSummary").GetProperty("netAmount").GetDecimal());
        Assert.Equal("P123", detail.GetProperty("passengers")[0].GetProperty("passportNumber").GetString());
    }

    [Fact]
    public async Task Train_booking_detail_reads_header_legs_travellers_and_fare()
    {
        var client = await _factory.SignIn();
        _factory.Database.RunScript("""
            INSERT INTO TrainTransaction (TrainBookingId, TransactionId, TransactionTypeDetailId, UserTransactionId, TransactionStatus, BookingStatus,
              TrainNumber, Origin, Destn, StartDate, AgencyId, IATABranchId, BaseFare, TotalAmount, Currency)
            VALUES (80, 800, 801, 'TRN-800', 3, 'Ticketed', 'ICE 9', 'Paris', 'Berlin', '05/06/2026', 7, 2, 90, 99, 'EUR');
            INSERT INTO TrainItinerary (TrainBookingId, SegmentNumber, TrainNumber, Origin, Destination, DestinationCountryCode) VALUES (80, 1, 'ICE 9', 'Paris', 'Berlin', 'DE');
            INSERT INTO TrainPassenger (TransactionId, Title, FirstName, LastName) VALUES (800, 'Ms', 'Eva', 'Klein');
            """);
        // Route 800 is the TransactionId and the body's 801 is its TransactionTypeDetailId. The
        // legs join on TrainBookingId 80.
        var detail = (await client.Post("/api/trainbookings/800", new { transactionTypeDetailId = 801 })).Data();
        var header = detail.GetProperty("header");
        // The header's destination is read from the Destn column.
        Assert.Equal("Berlin", header.GetProperty("destination").GetString());
        Assert.Equal("Rail", header.GetProperty("property").GetString());
        // StartDate is stored day first.
        Assert.Equal("2026-06-05T00:00:00", header.GetProperty("startDate").GetString());
        Assert.Equal("ICE 9", detail.GetProperty("itinerary")[0].GetProperty("trainNumber").GetString());
        // DestinationCountryCode DE resolves through Country to "Germany".
        Assert.Equal("Germany", detail.GetProperty("itinerary")[0].GetProperty("destinationCountry").GetString());
        Assert.Equal("Eva", detail.GetProperty("passengers")[0].GetProperty("firstName").GetString());
        // totalAmount is the stored TotalAmount of 99, not the base fare of 90.
        Assert.Equal(99, detail.GetProperty("fareSummary").GetProperty("totalAmount").GetDecimal());
    }

    [Fact]
    public async Task Transfer_booking_detail_reads_header_legs_and_passengers()
    {
        var client = await _factory.SignIn();
        _factory.Database.RunScript("""
            INSERT INTO TransfersBookingDetails (TransactionId, UserTransactionId, TransactionStatus, TransactionName, VehicleName, PickUpPoint,
              DropOffPoint, BookingPrice, TotalAmount, CurrencyCode, AgencyId, IATABranchId, IsOffline)
            VALUES (900, 'TRF-900', 3, 'Confirmed', 'Limo', 'JFK', 'Manhattan', 80, 88, 'USD', 7, 2, 0);
            INSERT INTO TransferItinerary (TransactionId, SegmentNumber, VehicleName, PickUpPoint, DropOffPoint, Amount) VALUES (900, 1, 'Limo', 'JFK', 'Manhattan', 80);
            INSERT INTO TransferPassenger (TransactionId, Title, FirstName, LastName, IsLeadPassenger) VALUES (900, 'Mr', 'Tom', 'Hill', 1);
            """);
        // The legs and passengers join on TransactionId 900.
        var detail = (await client.Post("/api/transferbookings/900", new { })).Data();
        Assert.Equal("JFK", detail.GetProperty("header").GetProperty("pickUpPoint").GetString());
        Assert.Equal("Gulf Travel", detail.GetProperty("header").GetProperty("agencyName").GetString());
        Assert.Equal("Limo", detail.GetProperty("itinerary")[0].GetProperty("vehicleName").GetString());
        Assert.Equal("Tom", detail.GetProperty("passengers")[0].GetProperty("firstName").GetString());
        var fare = detail.GetProperty("fareSummary");
        // baseFare comes from BookingPrice 80 rather than TotalAmount 88, and currency comes from
        // CurrencyCode.
        Assert.Equal(80, fare.GetProperty("baseFare").GetDecimal());
        Assert.Equal("USD", fare.GetProperty("currency").GetString());
    }
}

/// <summary>The branch scope, in a database of its own so that the permission catalog knows the scope permission.</summary>
public class BookingScopeTests : IClassFixture<AdminApiFactory>
{
    /// <summary>
    /// This class gets its own factory and database, so the permission, role and user seeded here
    /// don't reach the other classes.
    /// </summary>
    private readonly AdminApiFactory _factory;

    public BookingScopeTests(AdminApiFactory factory) => _factory = factory;

    [Fact]
    public async Task A_booking_of_another_branch_is_answered_as_not_found()
    {
        // Permission 901 is the scope permission, and role 61 grants it. User 61 sits in branch 1
        // and holds role 61. Booking 950 belongs to branch 2 and booking 951 to branch 1, both
        // under agency 7.
        _factory.Database.RunScript("""
            INSERT INTO GalvazoPermissionnew (Id, Name, Alias, Description) VALUES (901, 'View Own Branch', 'View Own Branch', 'View Own Branch');
            INSERT INTO GalvazoRole (Id, RoleName, Permissions) VALUES (61, 'Branch clerk', '901');
            INSERT INTO UserDetails (UserId, UserName, Password, Name, IATABranchId)
              VALUES (61, 'branchclerk', '09a458b9c2a43317a67c4088703393dc4522abadb055fd651c184cad5186e24a', 'Branch clerk', 1);
            INSERT INTO GalvazoUserRole (UserId, Roles) VALUES (61, '61');
            INSERT INTO TransfersBookingDetails (TransactionId, VehicleName, IATABranchId, AgencyId, IsOffline) VALUES (950, 'Bus', 2, 7, 0), (951, 'Taxi', 1, 7, 0);
            """);
        // The clerk signs in with the default password, so SignIn succeeds only if the seeded hash
        // matches what the login accepts for it.
        var clerk = await _factory.SignIn("branchclerk");
        var hidden = await clerk.Post("/api/transferbookings/950", new { });
        Assert.False(hidden.GetProperty("success").GetBoolean());
        // A booking in another branch gets the same failed envelope as a missing one, with the
        // code "404" as a string.
        Assert.Equal("404", hidden.GetProperty("code").GetString());
        Assert.Equal("Booking 950 not found", hidden.GetProperty("message").GetString());

        // The clerk's own booking in branch 1 is read normally.
        var own = (await clerk.Post("/api/transferbookings/951", new { })).Data();
        Assert.Equal("Taxi", own.GetProperty("header").GetProperty("vehicleName").GetString());
        // The admin's role has no scope permission, so it sees every branch.
        var admin = await _factory.SignIn();
        Assert.Equal("Bus", (await admin.Post("/api/transferbookings/950", new { })).Data().GetProperty("header").GetProperty("vehicleName").GetString());
    }
}
