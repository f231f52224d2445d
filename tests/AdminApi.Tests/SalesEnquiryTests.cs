/*
 * Sales and marketing enquiries (group booking, package, visa, special offer, static package and
 * partner package): listing, viewing, status changes kept in the history, deletes, and the id checks
 * they rest on. The enquiries are made by the sites, so each test seeds its own.
 */
using System.Text.Json;

namespace AdminApi.Tests;

/// <summary>
/// The class fixture shares one database among these tests, so each test seeds its own enquiry ids.
/// </summary>
public class SalesEnquiryTests : IClassFixture<AdminApiFactory>
{
    private readonly AdminApiFactory _factory;

    public SalesEnquiryTests(AdminApiFactory factory) => _factory = factory;

    /// <summary>
    /// This reads one numeric field from each row of data and keeps the order the service returned.
    /// </summary>
    private static List<long> Ids(JsonElement json, string name) =>
        json.GetProperty("data").EnumerateArray().Select(e => e.GetProperty(name).GetInt64()).ToList();

    [Fact]
    public async Task Group_booking_enquiry_is_listed_viewed_updated_and_its_history_kept()
    {
        // Enquiry 7 starts with status 1, priority 2 and addons '1,2,' with a trailing comma, and
        // has one hotel, one flight and one flight leg.
        _factory.Database.RunScript("""
            INSERT INTO InventoryGroupBookingEnquiry (GroupEnqId, GroupEnqUserId, GroupBookingEnqPriority, GroupEnquiryStatus,
              GroupEnquiryAddons, AssignUserName, Remarks, NextFollowUpDate, IsNonStop, Firstname, PaxEmail, AdultCount)
              VALUES (7, 'guest1', 2, 1, '1,2,', 'Sara', 'first call', '2030-05-01 10:00:00', 1, 'Omar', 'omar@example.com', 20);
            INSERT INTO GroupEnquiryHotelDetails (GroupEnqId, CheckInDate, City, NumberOfNight, Rating) VALUES (7, '2030-06-01', 'Dubai', 4, 5);
            INSERT INTO GroupEnquiryFlight (GroupEnqId, CabinClass, PreferredAirline) VALUES (7, 2, 'KU');
            INSERT INTO GroupEnquiryFlightDetails (GroupEnqId, Source, Destination) VALUES (7, 'KWI', 'DXB');
            """);
        var client = await _factory.SignIn();
        const string b = "/api/enquiries/inventorygroupbooking";
        // Contains is used because other tests add group enquiries to the same table.
        Assert.Contains(7L, Ids(await client.Post($"{b}/list"), "groupEnqId"));

        var one = (await client.Post($"{b}/7")).GetProperty("data");
        Assert.Equal("Omar", one.GetProperty("paxDetails").GetProperty("firstname").GetString());
        // The seeded NumberOfNight column comes back as numberOfNights.
        Assert.Equal(4, one.GetProperty("hotels")[0].GetProperty("numberOfNights").GetInt32());
        Assert.Equal("DXB", one.GetProperty("flight").GetProperty("flightDetails")[0].GetProperty("destination").GetString());

        // Only the status, priority and remarks are sent, with no addons.
        var saved = (await client.Post($"{b}/save", new { groupEnqId = 7, groupEnquiryStatus = 3, groupBookingEnqPriority = 1, remarks = "called back" })).GetProperty("data");
        Assert.True(saved.GetProperty("success").GetBoolean());
        Assert.Equal(7, saved.GetProperty("groupEnqId").GetInt64());
        one = (await client.Post($"{b}/7")).GetProperty("data");
        Assert.Equal(3, one.GetProperty("groupEnquiryStatus").GetInt32());
        Assert.Equal("called back", one.GetProperty("remarks").GetString());
        // The seeded '1,2,' comes back without its trailing comma even though the save sent no
        // addons.
        Assert.Equal("1,2", one.GetProperty("groupEnquiryAddons").GetString());

        await client.Post($"{b}/7/approve");
        await client.Delete($"{b}/7");
        // Delete sets status 5 and leaves the enquiry readable.
        Assert.Equal(5, (await client.Post($"{b}/7")).GetProperty("data").GetProperty("groupEnquiryStatus").GetInt32());
        var history = (await client.Post($"{b}/7/history")).GetProperty("data").EnumerateArray().ToList();
        // The history is newest first: delete 5, approve 2, save 3. The seeded status 1 has no
        // entry.
        Assert.Equal(new[] { 5, 2, 3 }, history.Select(h => h.GetProperty("groupEnquiryStatus").GetInt32()));
        // Every entry records the signed-in user rather than the seeded guest1.
        Assert.All(history, h => Assert.Equal("admin", h.GetProperty("groupEnqUserId").GetString()));
        // The delete entry carries the remarks that the save left on the enquiry.
        Assert.Equal("called back", history[0].GetProperty("remarks").GetString());
    }

    [Fact]
    public async Task Package_enquiry_status_changes_show_in_the_enquiry_and_its_history()
    {
        // Enquiry 11 links package 40, whose IPackage name differs from the name typed on the
        // enquiry. Enquiry 12 has another contract number.
        _factory.Database.RunScript("""
            INSERT INTO InventoryPackageEnquiry (PackageEnqId, PackageId, PackageName, PackageEnqContractNo, Fullname, PaxEmail,
              PackageEnqStatus, PackageEnqPriority, Remarks, DepartureCity, EnquiryTotal)
              VALUES (11, 40, 'Baku 5 nights', 'C-100', 'Lina Saleh', 'lina@example.com', 1, 1, 'new', 'KWI,DXB', 950.5);
            INSERT INTO IPackage (IPackageId, IPackageName) VALUES (40, 'Baku Escape');
            INSERT INTO InventoryPackageEnquiry (PackageEnqId, PackageEnqContractNo, PackageEnqStatus) VALUES (12, 'C-200', 1);
            """);
        var client = await _factory.SignIn();
        const string b = "/api/enquiries/inventorypackage";
        var listed = (await client.Post($"{b}/list", new { contractNo = "C-100" })).GetProperty("data");
        Assert.Equal(11, Assert.Single(listed.EnumerateArray()).GetProperty("packageEnquiryId").GetInt64());
        // packageName comes from IPackage, and packageNameText from the enquiry's own PackageName.
        Assert.Equal(("Baku Escape", "Baku 5 nights"), (listed[0].GetProperty("packageName").GetString(), listed[0].GetProperty("packageNameText").GetString()));
        // The seeded 'KWI,DXB' is split at the comma into an array.
        Assert.Equal(new[] { "KWI", "DXB" }, listed[0].GetProperty("departureCity").EnumerateArray().Select(c => c.GetString()));

        await client.Post($"{b}/save", new { packageEnquiryId = 11, packageEnquiryStatus = 3, packageEnquiryPriority = 2, remarks = "quoted", nextFollowUpDate = "2030-01-02T00:00:00" });
        await client.Post($"{b}/11/approve");
        var one = (await client.Post($"{b}/11")).GetProperty("data");
        // Approve after the save turns status 3 into 2, while the saved priority and remarks stay.
        Assert.Equal(2, one.GetProperty("packageEnquiryStatus").GetInt32());
        Assert.Equal(2, one.GetProperty("packageEnquiryPriority").GetInt32());
        Assert.Equal("quoted", one.GetProperty("remarks").GetString());
        Assert.Equal(950.5, one.GetProperty("enquiryTotal").GetDouble());

        await client.Delete($"{b}/11");
        // After the delete, only 11 has status 5, and 12 keeps status 1.
        Assert.Equal(new long[] { 11 }, Ids(await client.Post($"{b}/list", new { status = 5 }), "packageEnquiryId"));
        var history = (await client.Post($"{b}/11/history")).GetProperty("data").EnumerateArray().ToList();
        Assert.Equal(new[] { 5, 2, 3 }, history.Select(h => h.GetProperty("packageEnquiryStatus").GetInt32()));
        // history[2] is the oldest entry, the save, and it holds the sent follow-up date.
        Assert.Equal("2030-01-02T00:00:00", history[2].GetProperty("nextFollowUpDate").GetString());
    }

    [Fact]
    public async Task Visa_enquiry_is_listed_by_email_approved_deleted_and_its_history_kept()
    {
        // 22 differs from 21 in its email, so the email filter has a row to leave out.
        _factory.Database.RunScript("""
            INSERT INTO VisaEnquiry (VisaEnquiryId, Fullname, PaxEmail, PaxCount, DateOfTravel, VisaEnqStatus, VisaEnqPriority, Remarks, VisaEnqSource, FollowUpDate)
              VALUES (21, 'Ali Noor', 'ali@example.com', 3, '2030-07-01', 1, 2, 'visa q', 3, '2030-05-02');
            INSERT INTO VisaEnquiry (VisaEnquiryId, PaxEmail, VisaEnqStatus) VALUES (22, 'other@example.com', 1);
            """);
        var client = await _factory.SignIn();
        const string b = "/api/enquiries/visa";
        var listed = (await client.Post($"{b}/list", new { email = "ali@example.com" })).GetProperty("data");
        var row = Assert.Single(listed.EnumerateArray());
        Assert.Equal(3, row.GetProperty("source").GetInt32());
        // The date-only DateOfTravel comes back as a date-time at midnight.
        Assert.Equal("2030-07-01T00:00:00", row.GetProperty("travelDate").GetString());

        await client.Post($"{b}/21/approve");
        await client.Delete($"{b}/21");
        var one = (await client.Post($"{b}/21")).GetProperty("data");
        Assert.Equal(5, one.GetProperty("visaEnquiryStatus").GetInt32());
        Assert.Equal("visa q", one.GetProperty("remarks").GetString());
        // nextFollowUpDate is read from the FollowUpDate column.
        Assert.Equal("2030-05-02T00:00:00", one.GetProperty("nextFollowUpDate").GetString());
        var history = (await client.Post($"{b}/21/history")).GetProperty("data").EnumerateArray().ToList();
        // With no save in this test, the history holds only delete (5) and approve (2), newest
        // first.
        Assert.Equal(new[] { 5, 2 }, history.Select(h => h.GetProperty("visaEnquiryStatus").GetInt32()));
    }

    [Fact]
    public async Task Enquiry_saves_refuse_a_zero_or_unknown_id_and_write_no_history()
    {
        var client = await _factory.SignIn();
        var zero = (await client.Post("/api/enquiries/inventorygroupbooking/save", new { groupEnqId = 0, groupEnquiryStatus = 2 })).GetProperty("data");
        // A zero id gets "Invalid id.", while the unknown 404 below gets success false with
        // "Enquiry not found.".
        Assert.Equal("Invalid id.", zero.GetProperty("message").GetString());
        var unknown = (await client.Post("/api/enquiries/inventorypackage/save", new { packageEnquiryId = 404, packageEnquiryStatus = 2 })).GetProperty("data");
        Assert.False(unknown.GetProperty("success").GetBoolean());
        Assert.Equal("Enquiry not found.", unknown.GetProperty("message").GetString());
        // Approving a visa enquiry that does not exist answers "Not found.".
        var approve = (await client.Post("/api/enquiries/visa/404/approve")).GetProperty("data");
        Assert.Equal("Not found.", approve.GetProperty("message").GetString());
        // The refused save for 404 leaves no history.
        Assert.Empty((await client.Post("/api/enquiries/inventorypackage/404/history")).GetProperty("data").EnumerateArray());
    }

    [Fact]
    public async Task Enquiry_lists_filter_on_status_priority_and_email()
    {
        // 101 has status 1. 102 and 103 have status 4 with priorities 1 and 3, and share an email.
        _factory.Database.RunScript("""
            INSERT INTO InventoryGroupBookingEnquiry (GroupEnqId, GroupEnquiryStatus, GroupBookingEnqPriority, PaxEmail) VALUES
              (101, 1, 1, 'a@example.com'), (102, 4, 1, 'b@example.com'), (103, 4, 3, 'b@example.com');
            """);
        var client = await _factory.SignIn();
        const string b = "/api/enquiries/inventorygroupbooking/list";
        // The highest id comes first, 103 then 102, so no other status-4 row may exist here.
        Assert.Equal(new long[] { 103, 102 }, Ids(await client.Post(b, new { status = 4 }), "groupEnqId"));
        Assert.Equal(new long[] { 103 }, Ids(await client.Post(b, new { status = 4, priority = 3 }), "groupEnqId"));
        Assert.Equal(new long[] { 101 }, Ids(await client.Post(b, new { email = "a@example.com" }), "groupEnqId"));
    }

    [Fact]
    public async Task Special_offer_enquiries_are_listed_within_the_window_and_deleted()
    {
        _factory.Database.RunScript("""
            INSERT INTO SpecialOfferEnquiry (idEnquiry, firstName, offerName, emailId, createdOn) VALUES
              (31, 'Mona', 'Summer', 'mona@example.com', '2025-03-01 10:00:00'), (32, 'Old', 'Winter', 'o@example.com', '2001-01-01 10:00:00');
            """);
        var client = await _factory.SignIn();
        const string b = "/api/offers/specialofferenquiries";
        // With no window given, only the 2025 row 31 is listed, and 32 from 2001 appears only when
        // the window covers it.
        Assert.Equal(new long[] { 31 }, Ids(await client.Post($"{b}/list"), "idEnquiry"));
        Assert.Equal(new long[] { 32 }, Ids(await client.Post($"{b}/list", new { validFrom = "2000-01-01", validTo = "2002-01-01" }), "idEnquiry"));
        Assert.Equal("Summer", (await client.Post($"{b}/list")).GetProperty("data")[0].GetProperty("offerName").GetString());

        Assert.True((await client.Delete($"{b}/31")).GetProperty("data").GetProperty("success").GetBoolean());
        // The list is empty even though 32 is still stored, because it lies outside the default
        // window.
        Assert.Empty((await client.Post($"{b}/list")).GetProperty("data").EnumerateArray());
        // A second delete of 31 finds nothing to remove.
        Assert.Equal("Nothing deleted.", (await client.Delete($"{b}/31")).GetProperty("data").GetProperty("message").GetString());
    }

    [Fact]
    public async Task Static_package_enquiries_are_listed_and_deleted()
    {
        _factory.Database.RunScript("""
            INSERT INTO StaticPackageEnquiry (idEnquiry, PackageName, firstName, createdOn, IataBranchID, FixedPackageDate, AdultCount, Passengers)
              VALUES (41, 'Istanbul 4N', 'Yousef', '2025-03-02 10:00:00', 1, '2030-08-01', 2, 'Yousef Ali, Noor Ali');
            """);
        var client = await _factory.SignIn();
        const string b = "/api/enquiries/staticpackage";
        var row = Assert.Single((await client.Post($"{b}/list")).GetProperty("data").EnumerateArray());
        Assert.Equal("Istanbul 4N", row.GetProperty("packageName").GetString());
        // FixedPackageDate comes back as date-only text, unlike the visa dates, which gain a time.
        Assert.Equal("2030-08-01", row.GetProperty("fixedPackageDate").GetString());
        Assert.Equal(2, row.GetProperty("adultCount").GetInt32());

        var deleted = (await client.Delete($"{b}/41")).GetProperty("data");
        // The delete answer echoes the removed id.
        Assert.Equal(41, deleted.GetProperty("idEnquiry").GetInt64());
        Assert.Empty((await client.Post($"{b}/list")).GetProperty("data").EnumerateArray());
    }

    [Fact]
    public async Task Partner_package_enquiry_itinerary_approve_and_delete()
    {
        // Package 51 has status 1 and one itinerary leg.
        _factory.Database.RunScript("""
            INSERT INTO UserPackageDetails (AduserpackId, PackName, Amount, Currency, Status, PaasengerName) VALUES (51, 'My Trip', 1200.75, 'KWD', 1, 'Huda');
            INSERT INTO UserPackageItineraryDetails (PackageId, SlNo, PropertyId, SearchCriteria, SelectedTripInfo) VALUES (51, 1, 3, 'DXB', 'Hotel X');
            """);
        var client = await _factory.SignIn();
        const string b = "/api/cms/welrivikpackageenquiries";
        var row = Assert.Single((await client.Post($"{b}/list")).GetProperty("data").EnumerateArray());
        Assert.Equal(51, row.GetProperty("packageId").GetInt64());
        Assert.Equal(1200.75m, row.GetProperty("amount").GetDecimal());
        var leg = Assert.Single((await client.Post($"{b}/51/itinerary")).GetProperty("data").EnumerateArray());
        // SelectedTripInfo is returned as selectedInfo.
        Assert.Equal("Hotel X", leg.GetProperty("selectedInfo").GetString());

        Assert.Equal("Approved.", (await client.Post($"{b}/51/approve")).GetProperty("data").GetProperty("message").GetString());
        // Approve moves the seeded status 1 to 2.
        Assert.Equal(2, (await client.Post($"{b}/list")).GetProperty("data")[0].GetProperty("status").GetInt32());
        Assert.Equal("Deleted.", (await client.Delete($"{b}/51")).GetProperty("data").GetProperty("message").GetString());
        Assert.Empty((await client.Post($"{b}/list")).GetProperty("data").EnumerateArray());
        // After the delete, the same approve now fails.
        Assert.Equal("Approve failed.", (await client.Post($"{b}/51/approve")).GetProperty("data").GetProperty("message").GetString());
    }

    [Fact]
    public async Task Enquiry_deletes_and_approves_refuse_id_zero()
    {
        var client = await _factory.SignIn();
        // Each of the three endpoints answers "Invalid id." for id 0.
        Assert.Equal("Invalid id.", (await client.Delete("/api/offers/specialofferenquiries/0")).GetProperty("data").GetProperty("message").GetString());
        Assert.Equal("Invalid id.", (await client.Delete("/api/enquiries/staticpackage/0")).GetProperty("data").GetProperty("message").GetString());
        Assert.Equal("Invalid id.", (await client.Post("/api/cms/welrivikpackageenquiries/0/approve")).GetProperty("data").GetProperty("message").GetString());
    }
}
