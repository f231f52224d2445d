/*
 * The activity, service and inventory reports of api/reports and their filter lookups through the
 * stand-in: searches, sign-ins, visited pages, messages, add-on services, manifests and stock, seeded
 * into the tables of Reports.sql.
 */
using static AdminApi.Tests.ReportsSalesTests;

namespace AdminApi.Tests;

/// <summary>
/// Column, Total and Rows come from ReportsSalesTests through the using static. The class fixture
/// shares one database, and each test filters to the month its own seed rows fall in.
/// </summary>
public class ReportsActivityTests : IClassFixture<AdminApiFactory>
{
    private readonly AdminApiFactory _factory;

    public ReportsActivityTests(AdminApiFactory factory) => _factory = factory;

    [Fact]
    public async Task Search_login_and_page_reports_read_the_logs()
    {
        var client = await _factory.SignIn();
        // The seed holds four searches, of which only 4401 and 4402 have transaction ids, plus one
        // successful and one failed sign-in, one locked and one unlocked failure counter, and two
        // visited pages.
        _factory.Database.RunScript("""
            INSERT INTO ReportSearchLog (SearchDate, UserName, IsRegistered, AgencyId, AgencyName, IATABranchId, ApiId, TransactionTypeId,
              StartPoint, EndPoint, PreferredAirline, TransactionId, Price) VALUES
              ('2034-04-01 09:00', 'admin', 1, 7, 'Blue Sky', 1, 5, 1, 'KWI', 'DXB', 'KU', 4401, 120),
              ('2034-04-01 09:05', 'admin', 1, 7, 'Blue Sky', 1, 5, 1, 'KWI', 'DXB', 'KU', 4402, 130),
              ('2034-04-02 10:00', NULL, 0, 7, 'Blue Sky', 1, 5, 1, 'KWI', 'LHR', 'EK', NULL, 300),
              ('2034-04-02 11:00', NULL, 0, 8, 'Desert Tours', 1, 6, 3, NULL, 'Dubai', NULL, NULL, 90);
            INSERT INTO ReportLoginLog (UserName, IpAddress, LoginTime, IsSuccess) VALUES
              ('admin', '10.0.0.1', '2034-04-01 08:00', 1), ('agent1', '10.0.0.2', '2034-04-02 08:00', 0);
            INSERT INTO UnSuccessfulLoginCount (UserName, LoginCount, LastAttempt, IsLocked) VALUES
              ('agent1', 5, '2034-04-02 08:00', 1), ('agent2', 1, '2034-04-02 09:00', 0);
            INSERT INTO ReportTrackUrl (UserName, IPAddress, Url, VisitDate) VALUES
              ('admin', '10.0.0.1', '/flights', '2034-04-01 08:05'), ('agent1', '10.0.0.2', '/hotels', '2034-04-02 08:05');
            """);
        // April covers all four searches.
        var month = new { fromDate = "2034-04-01", toDate = "2034-04-30" };

        // Searches against bookings a group; the id columns stay out of the totals.
        var lookToBook = await client.Post("/api/reports/looktobook", month);
        // Agency 7 made three searches and agency 8 one, reported in that order; bookings total 2
        // because only two searches carry a transaction id.
        Assert.Equal(["3", "1"], Column(lookToBook, "Searches"));
        Assert.Equal(2m, Total(lookToBook, "Bookings"));
        Assert.False(lookToBook.GetProperty("data").GetProperty("totals").TryGetProperty("AgencyID", out _));
        // "query detail" returns one row per search, 4 in all, and Booked still totals 2.
        var detail = await client.Post("/api/reports/looktobook", new { month.fromDate, month.toDate, reportType = "query detail" });
        Assert.Equal(4, Rows(detail).GetArrayLength());
        Assert.Equal(2m, Total(detail, "Booked"));
        // propertyType 3 matches TransactionTypeId 3, which only agency 8's search has.
        Assert.Equal(["Desert Tours"], Column(await client.Post("/api/reports/apiquerytrackreport",
            new { month.fromDate, month.toDate, propertyType = 3 }), "Agency"));
        // The three KWI searches come back as two rows, with DXB once; the search with a NULL
        // start point is left out.
        Assert.Equal(["DXB", "LHR"], Column(await client.Post("/api/reports/searchreport", new { month.fromDate, month.toDate, startPoint = "KWI" }), "EndPoint"));

        // With isDropOff, only the search without a transaction id remains for type 1: the LHR row
        // at 300.
        var dropped = await client.Post("/api/reports/ibmwatsonreport", new { month.fromDate, month.toDate, propertyType = 1, isDropOff = true });
        Assert.Equal(["LHR"], Column(dropped, "Destination"));
        Assert.Equal(300m, Total(dropped, "Price"));
        Assert.Equal(["Dubai"], Column(await client.Post("/api/reports/ibmwatsonreport", new { month.fromDate, month.toDate, propertyType = 3 }), "Destination"));

        // flag 2 selects the failed sign-in, which is agent1's.
        Assert.Equal(["agent1"], Column(await client.Post("/api/reports/loginreport", new { month.fromDate, month.toDate, flag = 2 }), "UserName"));
        // With no filter only the locked counter, agent1's, is returned; naming agent2 returns its
        // unlocked row with count 1.
        Assert.Equal(["agent1"], Column(await client.Post("/api/reports/loginlockreport", new { }), "UserName"));
        Assert.Equal(["1"], Column(await client.Post("/api/reports/loginlockreport", new { userName = "agent2" }), "LoginCount"));
        // Sorting by Url descending puts "/hotels" before "/flights".
        Assert.Equal(["/hotels", "/flights"], Column(await client.Post("/api/reports/trackurlreport",
            new { month.fromDate, month.toDate, orderBy = "Url", isDescending = true }), "Url"));

        var meta = await client.Post("/api/reports/metalooktobookreport", new { });
        // The report answers with a single row whose Supported value is the string "False".
        Assert.Equal("False", Column(meta, "Supported").Single());
    }

    [Fact]
    public async Task Service_message_manifest_and_stock_reports()
    {
        var client = await _factory.SignIn();
        // Transaction 5501 holds cargo of 2 at 15, a spa at 40 and baggage insurance at 4; both
        // bookings are made in May with trips in June; each stock row carries a stock and a sold
        // count.
        _factory.Database.RunScript("""
            INSERT INTO ReportServiceBookings (ServiceType, ServiceDate, TransactionId, CustomerName, Quantity, Price) VALUES
              ('Cargo', '2035-05-01', 5501, 'Ann', 2, 15), ('Spa', '2035-05-02', 5501, 'Ann', 1, 40),
              ('Meet', '2035-05-02', 5502, 'Bob', 1, 25), ('BaggageInsurance', '2035-05-03', 5501, 'Ann', 1, 4);
            INSERT INTO ReportMessageLog (Channel, TransactionId, Recipient, SendStatus, SentDate) VALUES
              ('Email', 5501, 'ann@x.com', 1, '2035-05-01 10:00'), ('Email', 5502, 'bob@x.com', 0, '2035-05-02 10:00'),
              ('WhatsApp', 5502, '+965500', 0, '2035-05-02 11:00');
            INSERT INTO ReportBookings (TransactionId, UserTransactionId, TransactionTypeId, BookingDate, TripDate, IATABranchId,
              SupplierManagementId, PackageId, PackageName, BaseFare, Tax) VALUES
              (5501, 'T5501', 1, '2035-05-01', '2035-06-01', 1, 4, 0, NULL, 100, 10),
              (5502, 'T5502', 18, '2035-05-02', '2035-06-02', 1, 4, 9, 'Baku Escape', 500, 0);
            INSERT INTO ReportInventoryStock (ProductType, SupplierId, PackageId, InventoryName, StockDate, Stock, SoldStock) VALUES
              (1, 4, 0, 'KWI-DXB block', '2035-05-01', 50, 12), (3, 4, 0, 'Dubai hotel', '2035-05-01', 20, 5),
              (18, 4, 9, 'Baku Escape', '2035-05-01', 10, 2);
            """);
        var may = new { fromDate = "2035-05-01", toDate = "2035-05-31" };
        var june = new { fromDate = "2035-06-01", toDate = "2035-06-30" };

        // Cargo Amount 30 is quantity 2 times price 15; the spa row gives 1 × 40.
        Assert.Equal(30m, Total(await client.Post("/api/reports/cargoreport", may), "Amount"));
        Assert.Equal(40m, Total(await client.Post("/api/reports/spareport", may), "Amount"));
        Assert.Equal(["Bob"], Column(await client.Post("/api/reports/offlinemeetreport", may), "CustomerName"));
        Assert.Equal(["4"], Column(await client.Post("/api/reports/baggageinsurancereport", may), "Amount"));
        // Status 0 keeps the one failed email, for transaction 5502; status -1 still returns the
        // single WhatsApp row, whose SendStatus is 0.
        Assert.Equal(["bob@x.com"], Column(await client.Post("/api/reports/emailreport", new { may.fromDate, may.toDate, status = 0 }), "Recipient"));
        Assert.Equal(["+965500"], Column(await client.Post("/api/reports/whatsappstatusreport", new { may.fromDate, may.toDate, status = -1 }), "Recipient"));

        // The June range matches the bookings' trip dates, not their May booking dates, and only
        // 5502 has a package.
        Assert.Equal(["Baku Escape"], Column(await client.Post("/api/reports/packagebookingsreport", june), "PackageName"));
        var flights = await client.Post("/api/reports/inventorypackagemanifestreport", new { june.fromDate, june.toDate, propertyType = 1 });
        Assert.Equal(["5501"], Column(flights, "TransactionId"));
        // Txn_Total 110 is BaseFare 100 plus Tax 10 of transaction 5501, the only type 1 booking.
        Assert.Equal(110m, Total(flights, "Txn_Total"));
        Assert.Equal(["5502"], Column(await client.Post("/api/reports/inventorypackagemanifestreport",
            new { variant = 2, june.fromDate, june.toDate, packageId = 9 }), "TransactionId"));
        var hotelStock = await client.Post("/api/reports/inventorypackagemanifestreport", new { variant = 3, may.fromDate, may.toDate, propertyType = 2 });
        // Variant 3 gives available stock as stock minus sold: the hotel row under propertyType 2
        // is 20 − 5 = 15, and package 9 below is 10 − 2 = 8.
        Assert.Equal(15m, Total(hotelStock, "AvailableStock"));
        Assert.Equal(["8"], Column(await client.Post("/api/reports/inventorypackagemanifestreport",
            new { variant = 3, may.fromDate, may.toDate, packageId = 9 }), "AvailableStock"));
        // Variant 4 returns only the flight block among the three May stock rows.
        Assert.Equal(["KWI-DXB block"], Column(await client.Post("/api/reports/inventorypackagemanifestreport",
            new { variant = 4, may.fromDate, may.toDate }), "InventoryName"));
    }

    [Fact]
    public async Task Lookups_hold_the_fixed_options_the_users_branch_and_the_agencies()
    {
        // A user of branch 60 (the branch row exists before the sign-in reads it).
        _factory.Database.RunScript("""
            INSERT INTO IATABranches (IATABranchId, BranchName, CompanyId) VALUES (60, 'Salmiya', 3);
            INSERT INTO AgencyDetails (AgencyId, AgencyName, IATABranchId) VALUES (61, 'Gulf Agency', 60);
            INSERT INTO GalvazoRole (Id, RoleName, Permissions) VALUES (60, 'Reporter', '');
            INSERT INTO UserDetails (UserId, UserName, Password, Name, IATABranchId, CompanyId)
              VALUES (60, 'reporter', '09a458b9c2a43317a67c4088703393dc4522abadb055fd651c184cad5186e24a', 'Reporter', 60, 3);
            INSERT INTO GalvazoUserRole (UserId, Roles) VALUES (60, '60');
            INSERT INTO APIMaster (APIId, APIName, TransactionTypeId) VALUES (62, 'Hotelbeds', 3);
            """);
        // The sign-in is made after the seed so that the session picks up branch 60.
        var client = await _factory.SignIn("reporter");

        // Payment modes open with "All", there are 12 transaction statuses, and the only branch
        // listed is the user's own branch 60, while the agencies include branch 60's agency.
        var lookups = (await client.Post("/api/reports/lookups")).GetProperty("data");
        Assert.Equal("All", lookups.GetProperty("paymentModes")[0].GetProperty("text").GetString());
        Assert.Equal(12, lookups.GetProperty("transactionStatuses").GetArrayLength());
        Assert.Equal("Salmiya", lookups.GetProperty("branches").EnumerateArray().Single().GetProperty("branchName").GetString());
        Assert.Contains(lookups.GetProperty("agencies").EnumerateArray(), a => a.GetProperty("agencyName").GetString() == "Gulf Agency");

        var sales = (await client.Post("/api/reports/saleslookups")).GetProperty("data");
        // The sales lookups list no branches for this user; the fourth meta type is "Manual".
        Assert.Empty(sales.GetProperty("branches").EnumerateArray());
        Assert.Equal("Manual", sales.GetProperty("metaTypes")[3].GetProperty("text").GetString());

        // The path segment is a transaction type, and the result includes the API row seeded for
        // type 3.
        var apis = (await client.Post("/api/reports/apitypes/3")).GetProperty("data");
        Assert.Contains(apis.EnumerateArray(), a => a.GetProperty("apiName").GetString() == "Hotelbeds");
    }
}
