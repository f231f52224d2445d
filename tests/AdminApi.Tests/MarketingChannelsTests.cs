/*
 * Channels and mobile offers: advertisements, marketing share links, Android and iPhone offers
 * saved, read, switched and deleted through the API, and the required fields, active filters and
 * id guards they rest on.
 */
using static AdminApi.Tests.MarketingHttp;

namespace AdminApi.Tests;

public class MarketingChannelsTests : IClassFixture<AdminApiFactory>
{
    private readonly AdminApiFactory _factory;

    public MarketingChannelsTests(AdminApiFactory factory) => _factory = factory;

    [Fact]
    public async Task Advertisement_is_saved_read_updated_and_deleted()
    {
        var client = await _factory.SignIn();
        const string b = "/api/offers/advertisements";
        var saved = Data(await client.Post($"{b}/save", new
        {
            advertiseTitle = "Summer", advertiseImageUrl = "s.png", transactionTypeId = 2, isitineraryPageImg = true,
            offerStartDate = "2025-06-01T00:00:00", offerEndDate = "2025-08-31T00:00:00"
        }));
        Assert.Equal("Created.", Str(saved, "message"));
        var id = saved.GetProperty("adId").GetInt64();
        var row = Assert.Single(Rows(await client.Post($"{b}/list")), r => r.GetProperty("adId").GetInt64() == id);
        Assert.Equal("s.png", Str(row, "advertiseImageUrl"));
        Assert.Equal(2, row.GetProperty("transactionTypeId").GetInt32());
        Assert.Equal(new DateTime(2025, 8, 31), row.GetProperty("offerEndDate").GetDateTime());

        var updated = Data(await client.Post($"{b}/save", new { adId = id, advertiseTitle = "Summer 2", transactionTypeId = 3, isResultPageImg = true }));
        Assert.Equal(("Updated.", id), (Str(updated, "message"), updated.GetProperty("adId").GetInt64()));
        var read = Data(await client.Post($"{b}/{id}"));
        Assert.Equal("Summer 2", Str(read, "advertiseTitle"));
        Assert.True(read.GetProperty("isResultPageImg").GetBoolean());

        Assert.Equal("Deleted.", Str(await Delete(client, $"{b}/{id}"), "message"));
        Assert.DoesNotContain(Rows(await client.Post($"{b}/list")), r => r.GetProperty("adId").GetInt64() == id);
        Assert.Equal("Nothing deleted.", Str(await Delete(client, $"{b}/{id}"), "message"));
    }

    [Fact]
    public async Task Marketing_link_is_saved_with_its_share_link_listed_by_type_and_deleted()
    {
        var client = await _factory.SignIn();
        const string b = "/api/offers/marketinglinks";
        var saved = Data(await client.Post($"{b}/save", new
        {
            transactionTypeId = 2, countryCode = "AE", cityName = "Dubai", cityId = 5, hotelName = "Hilton", hotelId = 77,
            checkin = "2025-01-01", checkout = "2025-01-03", shareLink = "https://example.com/h/77"
        }));
        var id = saved.GetProperty("id").GetInt64();
        await client.Post($"{b}/save", new { transactionTypeId = 1, fromLocation = "DXB", toLocation = "LHR", airline = "EK" });

        var hotel = Assert.Single(Rows(await client.Post($"{b}/list", new { transactionTypeId = 2 })));
        Assert.Equal(id, hotel.GetProperty("id").GetInt64());
        Assert.Equal("https://example.com/h/77", Str(hotel, "shareLink"));
        Assert.Equal(77, hotel.GetProperty("hotelId").GetInt64());
        Assert.Equal("2025-01-03", Str(hotel, "checkout"));
        var flight = Assert.Single(Rows(await client.Post($"{b}/list", new { transactionTypeId = 1 })));
        Assert.Equal("LHR", Str(flight, "toLocation"));
        Assert.Equal("", Str(flight, "shareLink"));

        Assert.Equal("Deleted.", Str(await Delete(client, $"{b}/{id}"), "message"));
        Assert.Empty(Rows(await client.Post($"{b}/list", new { transactionTypeId = 2 })));
    }

    [Fact]
    public async Task Advertisement_and_marketing_link_need_their_type_and_a_real_id()
    {
        var client = await _factory.SignIn();
        Assert.Equal("Deal Title is required.", Message(await client.Post("/api/offers/advertisements/save", new { transactionTypeId = 1 })));
        Assert.Equal("Deal Type is required.", Message(await client.Post("/api/offers/advertisements/save", new { advertiseTitle = "Winter" })));
        Assert.Equal("Invalid id.", Str(await Delete(client, "/api/offers/advertisements/0"), "message"));
        Assert.Equal("Property type is required.", Message(await client.Post("/api/offers/marketinglinks/save", new { hotelName = "Hilton" })));
        Assert.Equal("Invalid id.", Str(await Delete(client, "/api/offers/marketinglinks/0"), "message"));
        Assert.Equal("Nothing deleted.", Str(await Delete(client, "/api/offers/marketinglinks/999"), "message"));
    }

    [Fact]
    public Task Android_offer_is_saved_read_updated_toggled_and_deleted() => MobileOfferRoundTrip("/api/offers/androidoffers");

    [Fact]
    public Task Iphone_offer_is_saved_read_updated_toggled_and_deleted() => MobileOfferRoundTrip("/api/offers/iphoneoffers");

    private async Task MobileOfferRoundTrip(string b)
    {
        var client = await _factory.SignIn();
        var body = new { offerId = 0L, offerName = "10% off " + b, homeImageUrl = "h.png", isActive = true, numberOfDays = 5, propertyType = 2, description = "desc", culture = "ar", url = "https://o" };
        Assert.Equal("Created.", Message(await client.Post($"{b}/save", body)));
        var row = Assert.Single(Rows(await client.Post($"{b}/list")), r => Str(r, "offerName") == body.offerName);
        var id = row.GetProperty("offerId").GetInt64();
        Assert.Equal(("ar", 5, "https://o"), (Str(row, "culture"), row.GetProperty("numberOfDays").GetInt32(), Str(row, "url")));

        Assert.Equal("Updated.", Message(await client.Post($"{b}/save", body with { offerId = id, description = "desc 2" })));
        Assert.Equal("desc 2", Str(Data(await client.Post($"{b}/{id}")), "description"));
        Assert.Equal("Status toggled.", Message(await client.Post($"{b}/{id}/toggle")));
        Assert.False(Data(await client.Post($"{b}/{id}")).GetProperty("isActive").GetBoolean());
        Assert.DoesNotContain(Rows(await client.Post($"{b}/list", new { onlyActive = true })), r => r.GetProperty("offerId").GetInt64() == id);
        Assert.Contains(Rows(await client.Post($"{b}/list", new { onlyActive = false })), r => r.GetProperty("offerId").GetInt64() == id);

        Assert.Equal("Deleted.", Str(await Delete(client, $"{b}/{id}"), "message"));
        Assert.Equal(System.Text.Json.JsonValueKind.Null, Data(await client.Post($"{b}/{id}")).ValueKind);
    }

    [Fact]
    public async Task Mobile_offer_needs_name_and_description_and_a_real_id()
    {
        var client = await _factory.SignIn();
        const string b = "/api/offers/androidoffers";
        Assert.Equal("Offer Name is required.", Message(await client.Post($"{b}/save", new { description = "d" })));
        Assert.Equal("Description is required.", Message(await client.Post($"{b}/save", new { offerName = "Sale", description = " " })));
        Assert.Equal("Invalid id.", Message(await client.Post($"{b}/0/toggle")));
        Assert.Equal("Nothing toggled.", Message(await client.Post("/api/offers/iphoneoffers/999/toggle")));
        Assert.Equal("Nothing deleted.", Str(await Delete(client, "/api/offers/iphoneoffers/999"), "message"));
    }
}
