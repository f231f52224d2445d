/*
 * The sales, after-sales and ranking reports of api/reports through the stand-in: each test seeds the
 * bookings of its own year (ReportBookings, Reports.sql) and reads the rows and the totals that the
 * service computes; then the rules the controller applies (the user's branch and name as defaults).
 */
using System.Text.Json;

namespace AdminApi.Tests;

/// <summary>
/// Each test reads its reports through the signed-in admin client. xUnit hands one AdminApiFactory
/// to every test of the class, so bookings seeded by one test remain in the database while the
/// others run. The fromDate and toDate window of each seeded month keeps a test to its own rows.
/// </summary>
public class ReportsSalesTests : IClassFixture<AdminApiFactory>
{
    private readonly AdminApiFactory _factory;

    public ReportsSalesTests(AdminApiFactory factory) => _factory = factory;

    /// <summary>
    /// This prefix ends in VALUES, and each seeded tuple must give its 24 values in this column
    /// order. Positions 17 to 24 are base fare, tax, markup, commission, discount, coupon code,
    /// coupon discount and gateway charge.
    /// </summary>
    private const string Columns = "INSERT INTO ReportBookings (TransactionId, UserTransactionId, TransactionTypeId, TransactionStatus, " +
        "BookingDate, AgencyId, AgencyName, IATABranchId, ApiId, PaymentMode, PaymentGatewayId, UserId, BookedBy, AirlineCode, EndPoint, " +
        "Segments, BaseFare, Tax, Markup, Commission, Discount, CouponCode, CouponDiscount, PaymentGatewayCharge) VALUES ";

    /// <summary>
    /// Each report answers an envelope whose data holds a rows array and a totals object.
    /// GetProperty throws a KeyNotFoundException when a part is missing, so a report without rows
    /// or totals fails the test at once.
    /// </summary>
    internal static JsonElement Rows(JsonElement envelope) => envelope.GetProperty("data").GetProperty("rows");
    internal static decimal Total(JsonElement envelope, string column) =>
        envelope.GetProperty("data").GetProperty("totals").GetProperty(column).GetDecimal();
    /// <summary>
    /// ToString gives the raw JSON text of a number, so numeric ids compare as strings such as
    /// "1101". The list keeps the order of the rows, so the assertions check ordering as well as
    /// content.
    /// </summary>
    internal static List<string> Column(JsonElement envelope, string column) =>
        Rows(envelope).EnumerateArray().Select(r => r.GetProperty(column).ToString()).ToList();

    [Fact]
    public async Task Sales_and_transaction_reports_list_and_total_the_bookings()
    {
        var client = await _factory.SignIn();
        // 1101 is admin's branch-1 flight with every money column set. 1102 is agent1's type-3
        // booking in branch 1, paid by mode 4. 1103 is admin's branch-2 flight on the same day as
        // 1102. The two passengers of 1101 split its fare as 60 + 10 and 40 + 10.
        _factory.Database.RunScript(Columns + """
            (1101, 'T1101', 1, 3, '2031-01-10 10:00', 7, 'Blue Sky', 1, 5, 1, 3, '1', 'admin', 'KU', 'DXB', 2, 100, 20, 15, 5, 3, 'X', 2, 1.5),
            (1102, 'T1102', 3, 1, '2031-01-11 10:00', 8, 'Desert Tours', 1, 6, 4, 0, '2', 'agent1', NULL, 'Dubai', 0, 200, 10, 30, 0, 0, NULL, 0, 0),
            (1103, 'T1103', 1, 3, '2031-01-11 12:00', 7, 'Blue Sky', 2, 5, 1, 0, '1', 'admin', 'KU', 'DXB', 1, 50, 5, 0, 0, 0, NULL, 0, 0);
            INSERT INTO ReportPassengers (TransactionId, PassengerName, BaseFare, Tax) VALUES (1101, 'Ann', 60, 10), (1101, 'Bob', 40, 10);
            """);
        var month = new { fromDate = "2031-01-01", toDate = "2031-01-31" };

        // The user's branch (1) is filled in: 1103 of branch 2 stays out.
        var transactions = await client.Post("/api/reports/transaction", new { month.fromDate, month.toDate, paymentMode = -1 });
        Assert.Equal(["1101", "1102"], Column(transactions, "TransactionId"));
        // The expected 371.5 equals 1101 at 100 + 20 + 15 − 3 − 2 + 1.5 = 131.5 plus 1102 at 200 +
        // 10 + 30 = 240. The same 131.5 and 240 come back below as the sales and billing totals.
        Assert.Equal(371.5m, Total(transactions, "Txn_Total"));
        // The expected 45 equals the two markups, 15 + 30.
        Assert.Equal(45m, Total(transactions, "Net_Profit"));
        // Only 1102 has PaymentMode 4, while paymentMode -1 above let both modes through.
        Assert.Equal(["1102"], Column(await client.Post("/api/reports/transaction", new { month.fromDate, month.toDate, paymentMode = 4 }), "TransactionId"));

        var register = await client.Post("/api/reports/dailysalesregister", new { month.fromDate, month.toDate, transactionStatus = 3 });
        // 1103 also has status 3 but lies in branch 2, and 1102 has status 1, so only 1101 is
        // left.
        Assert.Equal(["1101"], Column(register, "TransactionId"));
        // 120 is 1101's base fare plus tax, 100 + 20, with no markup or discounts.
        Assert.Equal(120m, Total(register, "AirLine_Total"));

        // The sales report of flights, booked by the signed-in user (admin) when no user is given.
        var sales = await client.Post("/api/reports/salesreport", new { month.fromDate, month.toDate, transactionStatus = -1, propertyType = 1 });
        // propertyType 1 matches TransactionTypeId 1. 1103 is also admin's flight but belongs to
        // branch 2.
        Assert.Equal(["1101"], Column(sales, "TransactionId"));
        Assert.Equal(131.5m, Total(sales, "Total"));
        // 2 is the Segments value of 1101.
        Assert.Equal(2m, Total(sales, "TotalSegment"));
        // propertyType 3 with agent1 named picks the other booking type and the other user.
        var hotels = await client.Post("/api/reports/salesreport", new { month.fromDate, month.toDate, transactionStatus = -1, propertyType = 3, userName = "agent1" });
        Assert.Equal(["1102"], Column(hotels, "TransactionId"));

        var passengers = await client.Post("/api/reports/passengersalesreport", new { month.fromDate, month.toDate, transactionStatus = -1, propertyType = 1 });
        Assert.Equal(["Ann", "Bob"], Column(passengers, "PassengerName"));
        // Price sums the passengers, 60 + 10 + 40 + 10 = 120.
        Assert.Equal(120m, Total(passengers, "Price"));

        var invoices = await client.Post("/api/reports/customerinvoicereport", new { month.fromDate, month.toDate, transactionStatus = -1 });
        // Invoice numbers are expected as INV- followed by the transaction id. 1103 is missing
        // again because of its branch.
        Assert.Equal(["INV-1101", "INV-1102"], Column(invoices, "InvoiceNo"));

        var billing = await client.Post("/api/reports/billingreport", new { searchDate = "2031-01-11" });
        // 1102 and 1103 both fall on the 11th, and the branch leaves only 1102, whose 200 + 10 +
        // 30 gives 240.
        Assert.Equal(["1102"], Column(billing, "TransactionId"));
        Assert.Equal(240m, Total(billing, "Total_Amount"));

        var gateway = await client.Post("/api/reports/pgcommissionreport", month);
        // Only 1101 has a gateway (id 3) and a gateway charge of 1.5.
        Assert.Equal(["1101"], Column(gateway, "TransactionId"));
        Assert.Equal(1.5m, Total(gateway, "Company_Charges"));

        // No branch filter here: one row a day, 1103 counted.
        var daily = await client.Post("/api/reports/dailytransactionreport", month);
        // January 10 holds 1101, and January 11 holds 1102 and 1103, so the counts are 1 and 2.
        Assert.Equal(["1", "2"], Column(daily, "Transactions"));
        // The transaction total of 371.5 plus 1103's 50 + 5 gives 426.5.
        Assert.Equal(426.5m, Total(daily, "Txn_Total"));
    }

    [Fact]
    public async Task Account_and_after_sales_reports_follow_the_bookings()
    {
        var client = await _factory.SignIn();
        // 2201 and 2202 belong to agency 7, and both used coupon SPRING for 10 and 20 off. 2202
        // has status 8 and a refund of 150. 2203, of agency 9, only redeems points. The UPDATEs
        // fill columns that Columns does not list.
        _factory.Database.RunScript(Columns + """
            (2201, 'T2201', 1, 3, '2032-02-01', 7, 'Blue Sky', 1, 5, 1, 0, '1', 'admin', 'KU', 'DXB', 1, 100, 0, 0, 0, 0, 'SPRING', 10, 0),
            (2202, 'T2202', 3, 8, '2032-02-02', 7, 'Blue Sky', 1, 6, 1, 0, '1', 'admin', NULL, 'Dubai', 0, 200, 0, 0, 0, 0, 'SPRING', 20, 0),
            (2203, 'T2203', 1, 1, '2032-02-04', 9, 'Sea Travel', 1, 5, 1, 0, '9', 'cust9', 'EK', 'LHR', 1, 60, 0, 0, 0, 0, NULL, 0, 0);
            UPDATE ReportBookings SET SupplierPNR = 'PNR2201', ScheduleChangeDate = '2032-02-05', ScheduleChangeRemarks = 'Moved 2h', TraacsStatus = 1 WHERE TransactionId = 2201;
            UPDATE ReportBookings SET RefundAmount = 150, CancelCharge = 50, CancellationDate = '2032-02-03', TraacsStatus = 2 WHERE TransactionId = 2202;
            UPDATE ReportBookings SET RedeemPoint = 30, RedeemPointAmount = 3 WHERE TransactionId = 2203;
            """);
        var month = new { fromDate = "2032-02-01", toDate = "2032-02-29" };

        // A booking debits its total, a refund credits it; the balance runs and the service sums each column.
        var account = await client.Post("/api/reports/accountsummaryreport", new { month.fromDate, month.toDate, agencyId = 7 });
        // 2201 debits 100 − 10 = 90. Then 2202 debits 200 − 20 = 180 and credits its refund of
        // 150, so the balance becomes 90 + 180 − 150 = 120.
        Assert.Equal(["90", "120"], Column(account, "Balance"));
        // The debit total is 90 + 180 = 270.
        Assert.Equal(270m, Total(account, "Debit"));
        Assert.Equal(150m, Total(account, "Credit"));
        // The balance total adds the row balances, 90 + 120 = 210, not debit minus credit, which
        // would be 120.
        Assert.Equal(210m, Total(account, "Balance"));

        var cancelled = await client.Post("/api/reports/cancelrefundreport", new { month.fromDate, month.toDate, transactionStatus = -1 });
        // Only 2202 carries a cancellation and a refund.
        Assert.Equal(["2202"], Column(cancelled, "TransactionId"));
        Assert.Equal(150m, Total(cancelled, "RefundAmount"));

        // Only 2201 has a schedule change.
        Assert.Equal(["Moved 2h"], Column(await client.Post("/api/reports/schedulechangereport", month), "ScheduleChangeRemarks"));
        // The reference number matches the SupplierPNR set on 2201.
        Assert.Equal(["2201"], Column(await client.Post("/api/reports/logreport",
            new { month.fromDate, month.toDate, transactionStatus = -1, referenceNumber = "PNR2201" }), "TransactionId"));
        // status matches the TraacsStatus 2 set on 2202, while 2201 has 1.
        Assert.Equal(["2202"], Column(await client.Post("/api/reports/traacsreport", new { month.fromDate, month.toDate, status = 2 }), "TransactionId"));

        var coupons = await client.Post("/api/reports/couponusagereport", month);
        // This lists each booking that has a coupon; 2203 has none.
        Assert.Equal(["T2201", "T2202"], Column(coupons, "UserTransactionId"));
        var perCoupon = await client.Post("/api/reports/couponusagereport", new { month.fromDate, month.toDate, summaryMode = 1 });
        // summaryMode 1 folds both SPRING bookings into one row: 2 bookings and 10 + 20 = 30 of
        // discount.
        Assert.Equal(["2"], Column(perCoupon, "Bookings"));
        Assert.Equal(30m, Total(perCoupon, "CouponDiscount"));

        var redeemed = await client.Post("/api/reports/redeempointreport", month);
        // Only 2203 redeemed points, 30 of them.
        Assert.Equal(["cust9"], Column(redeemed, "UserName"));
        Assert.Equal(30m, Total(redeemed, "RedeemPoint"));
    }

    [Fact]
    public async Task Ranking_reports_group_the_bookings_and_targets_meet_the_sales()
    {
        var client = await _factory.SignIn();
        // admin's 300 flight for agency 7 has status 3. agent1 has a 100 flight in status 1 and a
        // 250 type-3 booking in status 8, both for agency 8. INSERT OR IGNORE keeps any APIMaster
        // row that already has the id.
        _factory.Database.RunScript(Columns + """
            (3301, 'T3301', 1, 3, '2033-03-01', 7, 'Blue Sky', 1, 5, 1, 0, '1', 'admin', 'KU', 'DXB', 2, 300, 0, 0, 0, 0, NULL, 0, 0),
            (3302, 'T3302', 1, 1, '2033-03-02', 8, 'Desert Tours', 1, 5, 1, 0, '2', 'agent1', 'EK', 'LHR', 1, 100, 0, 0, 0, 0, NULL, 0, 0),
            (3303, 'T3303', 3, 8, '2033-03-03', 8, 'Desert Tours', 1, 6, 1, 0, '2', 'agent1', NULL, 'Dubai', 0, 250, 0, 0, 0, 0, NULL, 0, 0);
            INSERT OR IGNORE INTO APIMaster (APIId, APIName, TransactionTypeId) VALUES (5, 'Amadeus', 1), (6, 'Hotelbeds', 3);
            """);
        var month = new { fromDate = "2033-03-01", toDate = "2033-03-31" };

        var staff = await client.Post("/api/reports/staffreport", new { month.fromDate, month.toDate, transactionStatus = -1 });
        // agent1 sells 100 + 250 = 350 and admin 300, so agent1 comes first and the total is 650.
        Assert.Equal(["agent1", "admin"], Column(staff, "StaffName"));
        Assert.Equal(650m, Total(staff, "TotalAmount"));

        var counts = await client.Post("/api/reports/bookingcountreport", month);
        Assert.Equal(["Blue Sky", "Desert Tours"], Column(counts, "AgencyName"));
        // Each status occurs once: 3302 has 1, 3301 has 3 and 3303 has 8. No booking counts as
        // refunded.
        Assert.Equal([1m, 1m, 1m, 0m], new[] { "Booked", "Ticketed", "Cancelled", "Refunded" }.Select(c => Total(counts, c)));
        // The segments add up as 2 + 1 + 0 = 3.
        Assert.Equal(3m, Total(await client.Post("/api/reports/segmentcountreport", month), "Segment"));
        // ApiId 5 covers the two flights, and 6 covers the type-3 booking.
        Assert.Equal(["5", "6"], Column(await client.Post("/api/reports/supplierreport", month), "APIId"));
        // Only 3303 is of type 3, at 250.
        Assert.Equal(250m, Total(await client.Post("/api/reports/productivityhotelreport", month), "Txn_Total"));

        // KU's 300 beats EK's 100, and ranking = 1 leaves one row.
        var top = await client.Post("/api/reports/topsellingreport", new { month.fromDate, month.toDate, ranking = 1, groupBy = "Airline", propertyType = 1 });
        Assert.Equal(["KU"], Column(top, "Name"));
        // Desert Tours at 350 leads Blue Sky at 300.
        Assert.Equal("Desert Tours", Column(await client.Post("/api/reports/topcustomersreport", month), "Name")[0]);
        // Supplier 5 sells 300 + 100 = 400, against 250 for supplier 6.
        Assert.Equal("Amadeus", Column(await client.Post("/api/reports/topvendorsreport", month), "Name")[0]);
        Assert.Equal(650m, Total(await client.Post("/api/reports/geographicalreport", month), "Total"));
        var airlines = (await client.Post("/api/reports/airlinereport", month)).GetProperty("data").EnumerateArray()
            .Select(r => (r.GetProperty("destination").GetString(), r.GetProperty("airlineCode").GetString(), r.GetProperty("bookings").GetInt32(), r.GetProperty("total").GetDecimal()));
        // DXB, Dubai, LHR is the ordinal order of the destinations, because uppercase X sorts
        // before lowercase u. The type-3 booking has no airline code, so its code is null.
        Assert.Equal([("DXB", "KU", 1, 300m), ("Dubai", null, 1, 250m), ("LHR", "EK", 1, 100m)], airlines);
        var clients = (await client.Post("/api/reports/topclientsreport", month)).GetProperty("data").EnumerateArray()
            .Select(r => (r.GetProperty("agencyId").GetInt32(), r.GetProperty("agencyName").GetString(), r.GetProperty("bookings").GetInt32(), r.GetProperty("total").GetDecimal()));
        // Agency 8 has two bookings totalling 100 + 250 = 350 and comes before agency 7.
        Assert.Equal([(8, "Desert Tours", 2, 350m), (7, "Blue Sky", 1, 300m)], clients);

        // A target saved through the target incentives job, earned by agent1's March sales.
        await client.Post("/api/admin/targetincentives/save", new
        {
            subBranchId = 8, userId = "agent1", rows = new[] { new { keyId = 0, year = "2033", month = "3", target = "300", incentives = "25" } }
        });
        // The March 2033 target of 300 for agent1 in sub-branch 8 is exceeded by 350, so the
        // report shows the incentive of 25.
        var target = await client.Post("/api/reports/targetincentivereport", new { agencyId = 8 });
        Assert.Equal(350m, Total(target, "Achieved"));
        Assert.Equal(25m, Total(target, "Incentive"));
    }

    [Fact]
    public async Task The_users_branch_and_name_are_defaults_only()
    {
        var client = await _factory.SignIn();
        // Two equal flights, told apart only by branch and user: 6601 is admin's in branch 1, and
        // 6602 is agent1's in branch 2.
        _factory.Database.RunScript(Columns + """
            (6601, 'T6601', 1, 3, '2036-01-05', 7, 'Blue Sky', 1, 5, 1, 0, '1', 'admin', 'KU', 'DXB', 1, 10, 0, 0, 0, 0, NULL, 0, 0),
            (6602, 'T6602', 1, 3, '2036-01-05', 7, 'Blue Sky', 2, 5, 1, 0, '2', 'agent1', 'KU', 'DXB', 1, 20, 0, 0, 0, 0, NULL, 0, 0);
            """);
        // With no branch given, the signed-in user's branch 1 leaves only 6601.
        Assert.Equal(["6601"], Column(await client.Post("/api/reports/transaction",
            new { fromDate = "2036-01-01", toDate = "2036-01-31", paymentMode = -1 }), "TransactionId"));
        // An explicit branch 2 replaces the default.
        Assert.Equal(["6602"], Column(await client.Post("/api/reports/transaction",
            new { fromDate = "2036-01-01", toDate = "2036-01-31", paymentMode = -1, iataBranchId = 2 }), "TransactionId"));
        // Without a from date the branch is not filled in: both branches, from the first day on.
        var undated = Column(await client.Post("/api/reports/transaction", new { toDate = "2036-01-31", paymentMode = -1 }), "TransactionId");
        // Contains is used instead of Equal because an open start may also take in the other
        // tests' bookings of earlier years.
        Assert.Contains("6601", undated);
        Assert.Contains("6602", undated);

        // The sales report takes the signed-in user only when none is named.
        var all = new { fromDate = "2036-01-01", toDate = "2036-01-31", transactionStatus = -1, propertyType = 1, iataBranchId = -1 };
        // iataBranchId -1 lets branch 2 through, as the next call shows. With no user named, only
        // admin's 6601 is left.
        Assert.Equal(["6601"], Column(await client.Post("/api/reports/salesreport", all), "TransactionId"));
        // Naming agent1 replaces the signed-in user.
        Assert.Equal(["6602"], Column(await client.Post("/api/reports/salesreport",
            new { all.fromDate, all.toDate, all.transactionStatus, all.propertyType, all.iataBranchId, userName = "agent1" }), "TransactionId"));
    }
}
