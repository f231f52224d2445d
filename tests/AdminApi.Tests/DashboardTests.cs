/*
 * The dashboard through the stand-in: the signed-in user's summary, the booking counts a product and
 * status, the booking search and the list by type and status, read from seeded bookings
 * (ReportBookings of Reports.sql); then the inputs the controller turns away.
 */
using System.Text.Json;

namespace AdminApi.Tests;

/// <summary>
/// Tests in this class share one AdminApiFactory through xUnit's class fixture, and so share one
/// database. Rows seeded here use transaction ids and product type ids (15, 16, 18) that no other
/// test in this class uses, so each test's lists hold only its own rows.
/// </summary>
public class DashboardTests : IClassFixture<AdminApiFactory>
{
    private readonly AdminApiFactory _factory;

    public DashboardTests(AdminApiFactory factory) => _factory = factory;

    [Fact]
    public async Task Summary_counts_search_and_list_by_status()
    {
        // The default sign-in is the admin user, as the summary's userName check confirms. Later
        // tests use that user as the one with no agency scope.
        var client = await _factory.SignIn();
        Assert.Equal("admin", (await client.Post("/api/dashboard/summary")).Data().GetProperty("user").GetProperty("userName").GetString());
        // Counts are read before seeding so the checks below compare differences rather than
        // totals. They then hold whatever bookings the shared database already has.
        var before = (await client.Post("/api/dashboard/transactioncounts", new { })).Data();

        // Seeds two flight bookings (type 1, statuses 3 and 8), one hotel booking (type 3, status
        // 1), and the APIMaster row that gives ApiId 71 its name.
        _factory.Database.RunScript("""
            INSERT INTO APIMaster (APIId, APIName, TransactionTypeId) VALUES (71, 'Amadeus', 1);
            INSERT INTO ReportBookings (TransactionId, UserTransactionId, TransactionTypeId, TransactionStatus, BookingDate, AgencyId,
              AgencyName, IATABranchId, ApiId, SupplierPNR, PassengerName, StartPoint, EndPoint, BaseFare, Tax, CancellationDate) VALUES
              (7701, 'T7701', 1, 3, '2025-03-01 10:00', 7, 'Blue Sky', 1, 71, 'PNR7701', 'Ann Lee', 'KWI', 'DXB', 100, 20, '2025-03-10'),
              (7702, 'T7702', 3, 1, '2025-03-02 10:00', 8, 'Desert Tours', 1, 0, NULL, 'Bob Roe', NULL, 'Dubai', 200, 0, NULL),
              (7703, 'T7703', 1, 8, '2025-03-03 10:00', 7, 'Blue Sky', 1, 71, 'PNR7703', 'Cy Dee', 'KWI', 'LHR', 50, 0, NULL);
            """);
        var after = (await client.Post("/api/dashboard/transactioncounts", new { })).Data();
        // Returns how much one count field rose. For example, flightAll rises by 2 because rows
        // 7701 and 7703 are both type 1.
        int Added(string count) => after.GetProperty(count).GetInt32() - before.GetProperty(count).GetInt32();
        // Expected rises: 7701 and 7703 make two flights, 7701 (status 3) counts as ticketed, 7703
        // (status 8) as cancelled, and 7702 counts as one hotel and one booked hotel.
        Assert.Equal([2, 1, 1, 1, 1], new[] { "flightAll", "flightTicketed", "flightCancelled", "hotelAll", "hotelBooked" }.Select(Added));
        // With transactionTypeId 3 the flight count is expected to be zero, so the filter narrows
        // every count to that product.
        var hotelsOnly = (await client.Post("/api/dashboard/transactioncounts", new { transactionTypeId = 3 })).Data();
        Assert.Equal(0, hotelsOnly.GetProperty("flightAll").GetInt32());

        // The search text is trimmed; the row carries the names that the repository fills in.
        var found = (await client.Post("/api/dashboard/bookings/search", new { q = " PNR7701 " })).Data().EnumerateArray().Single();
        // A single row is expected because among the seeded rows only booking 7701 carries
        // PNR7701.
        Assert.Equal("T7701", found.GetProperty("userTransactionId").GetString());
        Assert.Equal("Flight", found.GetProperty("transaction").GetString());
        Assert.Equal("Ticketed", found.GetProperty("transactionStatusName").GetString());
        // apiName is looked up in APIMaster from ApiId 71.
        Assert.Equal("Amadeus", found.GetProperty("apiName").GetString());
        // Sector joins StartPoint and EndPoint with a hyphen: KWI and DXB give KWI-DXB.
        Assert.Equal("KWI-DXB", found.GetProperty("sector").GetString());
        // Total is BaseFare plus Tax: 100 + 20 = 120.
        Assert.Equal(120m, found.GetProperty("totalAmount").GetDecimal());
        // CancellationDate 2025-03-10 is expected back as 09-03-2025, one day earlier and written
        // day-month-year.
        Assert.Equal("09-03-2025", found.GetProperty("releaseDate").GetString());

        // transTyp packs type and status as type_status. So 1_8 asks for type 1 with status 8, and
        // among the seeded rows that is only 7703.
        var cancelled = (await client.Post("/api/dashboard/bookings/bystatus", new { transTyp = "1_8" })).Data().EnumerateArray().ToList();
        Assert.Equal([7703L], cancelled.Select(b => b.GetProperty("transactionId").GetInt64()));
        Assert.Equal("Cancelled Booking", cancelled[0].GetProperty("transactionStatusName").GetString());

        // The product name comes from TransactionType, also for a product the repository has no name for.
        _factory.Database.RunScript("""
            INSERT OR IGNORE INTO TransactionType (Id, TransactionTypeId, TransactionType) VALUES (18, 18, 'Package');
            INSERT INTO ReportBookings (TransactionId, UserTransactionId, TransactionTypeId, TransactionStatus, BookingDate) VALUES (7704, 'T7704', 18, 1, '2025-03-04 10:00');
            """);
        // Type 18 gets its name from the inserted TransactionType row. INSERT OR IGNORE lets the
        // script run even if a row with Id 18 already exists.
        Assert.Equal("Package", (await client.Post("/api/dashboard/bookings/bystatus", new { transTyp = "18_1" })).Data().EnumerateArray().Single().GetProperty("transaction").GetString());
    }

    [Fact]
    public async Task Blank_search_bad_type_status_and_the_day_window()
    {
        var client = await _factory.SignIn();
        // Both bookings are type 15, status 1: one is an hour old and one is thirty days old, so
        // the day window below can tell them apart.
        _factory.Database.RunScript("""
            INSERT INTO ReportBookings (TransactionId, UserTransactionId, TransactionTypeId, TransactionStatus, BookingDate)
            VALUES (7801, 'T7801', 15, 1, datetime('now', '-1 hour')), (7802, 'T7802', 15, 1, datetime('now', '-30 days'));
            """);
        Assert.Empty((await client.Post("/api/dashboard/bookings/search", new { q = "  " })).Data().EnumerateArray());
        // A transTyp without the underscore, or with a non-numeric type, is expected to give an
        // empty list rather than an error response.
        Assert.Empty((await client.Post("/api/dashboard/bookings/bystatus", new { transTyp = "15" })).Data().EnumerateArray());
        Assert.Empty((await client.Post("/api/dashboard/bookings/bystatus", new { transTyp = "a_1" })).Data().EnumerateArray());

        // Collects userTransactionIds in the order the response lists them.
        List<string?> Listed(JsonElement e) => e.Data().EnumerateArray().Select(b => b.GetProperty("userTransactionId").GetString()).ToList();
        // Without initialLoadDays both rows come back, and the expected order puts the newer
        // booking first.
        Assert.Equal(["T7801", "T7802"], Listed(await client.Post("/api/dashboard/bookings/bystatus", new { transTyp = "15_1" })));
        // initialLoadDays 7 keeps only bookings from the last seven days: the hour-old row stays
        // and the thirty-day-old row drops out.
        Assert.Equal(["T7801"], Listed(await client.Post("/api/dashboard/bookings/bystatus", new { transTyp = "15_1", initialLoadDays = 7 })));
    }

    [Fact]
    public async Task An_agency_scoped_user_lists_and_finds_only_its_agency_bookings()
    {
        var admin = await _factory.SignIn();
        // A View Own Agency permission is created and given to a new role. The user saved below
        // with agencyId 7 gets that role.
        var ownAgency = (await admin.Post("/api/permissions/save", new { name = "View Own Agency", isActive = true })).Data().GetProperty("id").GetInt32();
        var role = (await admin.Post("/api/roles/save", new { mode = "Add", name = "Agency clerk", customerTypeId = 1, permissionList = $"{ownAgency}" })).Data().GetProperty("id").GetInt32();
        // Agency 7 owns T7901 and agency 8 owns T7902; both are type 16, status 1.
        _factory.Database.RunScript("""
            INSERT OR IGNORE INTO AgencyDetails (AgencyId, AgencyName, IATABranchId, CustomerType) VALUES (7, 'Blue Sky', 1, 1);
            INSERT INTO ReportBookings (TransactionId, UserTransactionId, TransactionTypeId, TransactionStatus, BookingDate, AgencyId, IATABranchId)
            VALUES (7901, 'T7901', 16, 1, '2025-03-01 10:00', 7, 1), (7902, 'T7902', 16, 1, '2025-03-02 10:00', 8, 1);
            """);
        await admin.Post("/api/users/save", new { name = "Cy", email = "cy@example.com", phone = "5551234", agencyId = 7, roleId = role, password = "Cy@12345", rePassword = "Cy@12345" });

        var cy = await _factory.SignIn("cy@example.com", "Cy@12345");
        // The scoped user lists only its own agency's booking and cannot find the other agency's
        // by search. The admin check afterwards shows both rows exist.
        Assert.Equal(["T7901"], (await cy.Post("/api/dashboard/bookings/bystatus", new { transTyp = "16_1" })).Rows().Select(b => b.Str("userTransactionId")));
        Assert.Empty((await cy.Post("/api/dashboard/bookings/search", new { q = "T7902" })).Rows());
        Assert.Equal(2, (await admin.Post("/api/dashboard/bookings/bystatus", new { transTyp = "16_1" })).Rows().Count);
    }
}
