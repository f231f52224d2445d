/*
 * Channels and mobile offers: advertisements, marketing share links, Android and iPhone offers
 * saved, read, switched and deleted through the API, and the required fields, active filters and
 * id guards they rest on.
 */

namespace AdminApi.Tests;

public class MarketingChannelsTests : IClassFixture<AdminApiFactory>
{
    /// <summary>
    /// The fixture, and therefore its database, is shared by every test in this class.
    /// </summary>
    private readonly AdminApiFactory _factory;

    public MarketingChannelsTests(AdminApiFactory factory)
    {
        _factory = factory;
        // This runs before every test, and INSERT OR IGNORE keeps it to a single row. The row maps
        // TransactionTypeId 3 to "Hotel", which the advertisement update reads back.
        _factory.Database.RunScript("INSERT OR IGNORE INTO TransactionType (Id, TransactionTypeId, TransactionType) VALUES (1, 3, 'Hotel');");
    }

    [Fact]
    public async Task Advertisement_is_saved_read_updated_and_deleted()
    {
        var client = await _factory.SignIn();
        const string b = "/api/offers/advertisements";
        // There is no adId, so the save creates, and the reply returns the message together with
        // the new adId.
        var saved = (await client.Post($"{b}/save", new
        {
            advertiseTitle = "Summer", advertiseImageUrl = "s.png", transactionTypeId = 2, isitineraryPageImg = true,
            offerStartDate = "2025-06-01T00:00:00", offerEndDate = "2025-08-31T00:00:00"
        })).Data();
        // Advertisement messages end with a period ("Created."), unlike the add-extras replies.
        Assert.Equal("Created.", saved.Str("message"));
        var id = saved.GetProperty("adId").GetInt64();
        // The row is selected by adId because other tests in the class add advertisements to the
        // same database.
        var row = Assert.Single((await client.Post($"{b}/list")).Rows(), r => r.GetProperty("adId").GetInt64() == id);
        Assert.Equal("s.png", row.Str("advertiseImageUrl"));
        Assert.Equal(2, row.GetProperty("transactionTypeId").GetInt32());
        Assert.Equal(new DateTime(2025, 8, 31), row.GetProperty("offerEndDate").GetDateTime());

        // The update reply returns the same adId instead of issuing a new one.
        var updated = (await client.Post($"{b}/save", new { adId = id, advertiseTitle = "Summer 2", transactionTypeId = 3, isResultPageImg = true })).Data();
        Assert.Equal(("Updated.", id), (updated.Str("message"), updated.GetProperty("adId").GetInt64()));
        var read = (await client.Post($"{b}/{id}")).Data();
        Assert.Equal("Summer 2", read.Str("advertiseTitle"));
        Assert.True(read.GetProperty("isResultPageImg").GetBoolean());
        // transactionTypeId 3 resolves through the seeded row's TransactionTypeId, and the result
        // is returned in propertyType as "Hotel".
        Assert.Equal("Hotel", read.Str("propertyType"));

        Assert.Equal("Deleted.", (await client.Delete($"{b}/{id}")).DataMessage());
        Assert.DoesNotContain((await client.Post($"{b}/list")).Rows(), r => r.GetProperty("adId").GetInt64() == id);
        // A second delete of the same id reports "Nothing deleted.".
        Assert.Equal("Nothing deleted.", (await client.Delete($"{b}/{id}")).DataMessage());
    }

    [Fact]
    public async Task Marketing_link_is_saved_with_its_share_link_listed_by_type_and_deleted()
    {
        var client = await _factory.SignIn();
        const string b = "/api/offers/marketinglinks";
        // This is a hotel link (type 2) with a share link. Its id is kept for the filtered list
        // and for the delete.
        var saved = (await client.Post($"{b}/save", new
        {
            transactionTypeId = 2, countryCode = "AE", cityName = "Dubai", cityId = 5, hotelName = "Hilton", hotelId = 77,
            checkin = "2025-01-01", checkout = "2025-01-03", shareLink = "https://example.com/h/77"
        })).Data();
        var id = saved.GetProperty("id").GetInt64();
        // A flight link of type 1 is sent without a shareLink, and its reply is not checked.
        await client.Post($"{b}/save", new { transactionTypeId = 1, fromLocation = "DXB", toLocation = "LHR", airline = "EK" });

        // The transactionTypeId filter returns only the hotel link. Single requires that no other
        // type-2 link exists.
        var hotel = Assert.Single((await client.Post($"{b}/list", new { transactionTypeId = 2 })).Rows());
        Assert.Equal(id, hotel.GetProperty("id").GetInt64());
        Assert.Equal("https://example.com/h/77", hotel.Str("shareLink"));
        Assert.Equal(77, hotel.GetProperty("hotelId").GetInt64());
        // checkout comes back as the same date text that was sent.
        Assert.Equal("2025-01-03", hotel.Str("checkout"));
        var flight = Assert.Single((await client.Post($"{b}/list", new { transactionTypeId = 1 })).Rows());
        Assert.Equal("LHR", flight.Str("toLocation"));
        // A link saved without a shareLink reads back as an empty string.
        Assert.Equal("", flight.Str("shareLink"));

        Assert.Equal("Deleted.", (await client.Delete($"{b}/{id}")).DataMessage());
        // Only the hotel link is deleted, so the flight link stays in the database.
        Assert.Empty((await client.Post($"{b}/list", new { transactionTypeId = 2 })).Rows());
    }

    [Fact]
    public async Task Advertisement_and_marketing_link_need_their_type_and_a_real_id()
    {
        var client = await _factory.SignIn();
        Assert.Equal("Deal Title is required.", (await client.Post("/api/offers/advertisements/save", new { transactionTypeId = 1 })).DataMessage());
        Assert.Equal("Deal Type is required.", (await client.Post("/api/offers/advertisements/save", new { advertiseTitle = "Winter" })).DataMessage());
        // Id 0 gives "Invalid id.", while a positive id with no row gives "Nothing deleted.", so
        // the two cases report differently.
        Assert.Equal("Invalid id.", (await client.Delete("/api/offers/advertisements/0")).DataMessage());
        Assert.Equal("Property type is required.", (await client.Post("/api/offers/marketinglinks/save", new { hotelName = "Hilton" })).DataMessage());
        Assert.Equal("Invalid id.", (await client.Delete("/api/offers/marketinglinks/0")).DataMessage());
        // 999 passes the id check but matches no row.
        Assert.Equal("Nothing deleted.", (await client.Delete("/api/offers/marketinglinks/999")).DataMessage());
    }

    /// <summary>
    /// Both mobile offer kinds run the same round trip, each against its own base path.
    /// </summary>
    [Fact]
    public Task Android_offer_is_saved_read_updated_toggled_and_deleted() => MobileOfferRoundTrip("/api/offers/androidoffers");

    [Fact]
    public Task Iphone_offer_is_saved_read_updated_toggled_and_deleted() => MobileOfferRoundTrip("/api/offers/iphoneoffers");

    private async Task MobileOfferRoundTrip(string b)
    {
        var client = await _factory.SignIn();
        // The offer name includes the base path so that the row can be found by name. offerId 0L
        // creates the offer and keeps the member's type as long for the later `with`.
        var body = new { offerId = 0L, offerName = "10% off " + b, homeImageUrl = "h.png", isActive = true, numberOfDays = 5, propertyType = 2, description = "desc", culture = "ar", url = "https://o" };
        Assert.Equal("Created.", (await client.Post($"{b}/save", body)).DataMessage());
        // The offer is located by its name because the create reply does not return its id.
        var row = Assert.Single((await client.Post($"{b}/list")).Rows(), r => r.Str("offerName") == body.offerName);
        var id = row.GetProperty("offerId").GetInt64();
        Assert.Equal(("ar", 5, "https://o"), (row.Str("culture"), row.GetProperty("numberOfDays").GetInt32(), row.Str("url")));

        // The `with` copy carries the real id, which turns the same save into an update.
        Assert.Equal("Updated.", (await client.Post($"{b}/save", body with { offerId = id, description = "desc 2" })).DataMessage());
        Assert.Equal("desc 2", (await client.Post($"{b}/{id}")).Data().Str("description"));
        // The offer was saved with isActive true, so the toggle switches it off.
        Assert.Equal("Status toggled.", (await client.Post($"{b}/{id}/toggle")).DataMessage());
        Assert.False((await client.Post($"{b}/{id}")).Data().GetProperty("isActive").GetBoolean());
        Assert.DoesNotContain((await client.Post($"{b}/list", new { onlyActive = true })).Rows(), r => r.GetProperty("offerId").GetInt64() == id);
        // onlyActive false also lists inactive offers, so the switched-off offer appears again.
        Assert.Contains((await client.Post($"{b}/list", new { onlyActive = false })).Rows(), r => r.GetProperty("offerId").GetInt64() == id);

        Assert.Equal("Deleted.", (await client.Delete($"{b}/{id}")).DataMessage());
        // Reading an offer after it is deleted returns null data.
        Assert.Equal(System.Text.Json.JsonValueKind.Null, (await client.Post($"{b}/{id}")).Data().ValueKind);
    }

    [Fact]
    public async Task Mobile_offer_needs_name_and_description_and_a_real_id()
    {
        var client = await _factory.SignIn();
        const string b = "/api/offers/androidoffers";
        Assert.Equal("Offer Name is required.", (await client.Post($"{b}/save", new { description = "d" })).DataMessage());
        // A description made only of a space counts as missing.
        Assert.Equal("Description is required.", (await client.Post($"{b}/save", new { offerName = "Sale", description = " " })).DataMessage());
        // Id 0 is rejected before any toggle is attempted.
        Assert.Equal("Invalid id.", (await client.Post($"{b}/0/toggle")).DataMessage());
        // A positive id that matches no row reports "Nothing toggled.".
        Assert.Equal("Nothing toggled.", (await client.Post("/api/offers/iphoneoffers/999/toggle")).DataMessage());
        Assert.Equal("Nothing deleted.", (await client.Delete("/api/offers/iphoneoffers/999")).DataMessage());
    }
}
