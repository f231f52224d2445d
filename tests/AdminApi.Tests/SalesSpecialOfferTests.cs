/*
 * Sales and marketing special offers, plain and with a coupon code: saved, read, switched and
 * deleted through the API, and the name, coupon, property and terms checks and id guards they rest
 * on.
 */

namespace AdminApi.Tests;

/// <summary>
/// Each test signs in through the factory that this class shares. The Assert.Single and
/// Assert.Empty list checks therefore depend on no other test in the class leaving offers in the
/// shared database.
/// </summary>
public class SalesSpecialOfferTests : IClassFixture<AdminApiFactory>
{
    private readonly AdminApiFactory _factory;

    public SalesSpecialOfferTests(AdminApiFactory factory) => _factory = factory;

    [Fact]
    public async Task Special_offer_is_saved_listed_updated_toggled_and_deleted()
    {
        var client = await _factory.SignIn();
        const string b = "/api/offers/specialoffers";
        // Culture is sent padded with spaces, and the list reports it as "en", so the save trims
        // it.
        var body = new
        {
            offerId = 0L, offerName = "Eid Sale", offerNameArabic = "عيد", offerDescription = "10% off", homeImageUrl = "h.jpg", appImageUrl = "a.jpg",
            isActive = true, specialOffer = true, culture = " en ", inclusionNExclusion = "inc", isHomeOffer = true
        };
        Assert.Equal("Created.", (await client.Post($"{b}/save", body)).DataMessage());
        var offer = Assert.Single((await client.Post($"{b}/list")).Rows());
        var id = offer.GetProperty("offerId").GetInt64();
        Assert.Equal("en", offer.GetProperty("culture").GetString());
        Assert.True(offer.GetProperty("specialOffer").GetBoolean());
        Assert.Equal("a.jpg", offer.GetProperty("appImageUrl").GetString());

        // A save with the listed offerId updates that offer, as the renamed read below shows.
        Assert.Equal("Updated.", (await client.Post($"{b}/save", body with { offerId = id, offerName = "Eid Mega Sale" })).DataMessage());
        Assert.Equal("Eid Mega Sale", (await client.Post($"{b}/{id}")).GetProperty("data").GetProperty("offerName").GetString());
        Assert.Equal("Status toggled.", (await client.Post($"{b}/{id}/toggle")).DataMessage());
        Assert.False((await client.Post($"{b}/{id}")).GetProperty("data").GetProperty("isActive").GetBoolean());
        Assert.Equal("Deleted.", ((await client.Delete($"{b}/{id}")).Data()).GetProperty("message").GetString());
        Assert.Empty((await client.Post($"{b}/list")).Rows());
        // Deleting an id that is already gone is not an error; the reply says "Nothing deleted.".
        Assert.Equal("Nothing deleted.", ((await client.Delete($"{b}/{id}")).Data()).GetProperty("message").GetString());
    }

    /// <summary>
    /// With no culture, the English name is checked, and a blank one is refused. With culture "ar",
    /// the Arabic name becomes the required one, and its absence is refused even though the English
    /// name is given.
    /// </summary>
    [Fact]
    public async Task Special_offer_needs_the_name_of_its_language_and_a_real_id()
    {
        var client = await _factory.SignIn();
        const string b = "/api/offers/specialoffers";
        Assert.Equal("Offer Name is required.", (await client.Post($"{b}/save", new { offerName = " " })).DataMessage());
        Assert.Equal("Offer Name (Arabic) is required.", (await client.Post($"{b}/save", new { offerName = "Sale", culture = "ar" })).DataMessage());
        // Id 0 is refused through the toggle route.
        Assert.Equal("Invalid id.", (await client.Post($"{b}/0/toggle")).DataMessage());
    }

    [Fact]
    public async Task Special_offer_with_coupon_code_is_saved_listed_updated_toggled_and_deleted()
    {
        // The coupon offer reports its propertyId as a name from TransactionType, so ids 1 and 3
        // are seeded here to read back as Flight and Hotel.
        _factory.Database.RunScript("INSERT INTO TransactionType (TransactionTypeId, TransactionType) VALUES (1, 'Flight'), (3, 'Hotel');");
        var client = await _factory.SignIn();
        const string b = "/api/offers/specialofferscouponcode";
        var body = new
        {
            offerId = 0L, propertyId = 1, couponCode = "EID10", couponCodeId = 77L, culture = "en", offerName = "Eid flights", offersubtitle = "sub",
            offerDescription = "desc", validFrom = "2030-01-01T00:00:00", validTo = "2030-02-01T00:00:00", isActive = true,
            termsNconditionsJsonString = "[\"t1\"]", origin = "KWI", destination = "DXB", advertisementTitle = "ad"
        };
        Assert.Equal("Created.", (await client.Post($"{b}/save", body)).DataMessage());
        var offer = Assert.Single((await client.Post($"{b}/list")).Rows());
        var id = offer.GetProperty("offerId").GetInt64();
        Assert.Equal("Flight", offer.GetProperty("propertyType").GetString());
        Assert.Equal("desc", offer.GetProperty("offerDescription").GetString());
        // The terms go in and come out as the same JSON string.
        Assert.Equal("[\"t1\"]", offer.GetProperty("termsNconditionsJsonString").GetString());
        Assert.Equal("2030-02-01T00:00:00", offer.GetProperty("validTo").GetString());

        // The update changes propertyId from 1 to 3 and sends culture " AR ". The read shows Hotel
        // and "ar", so culture is trimmed and lower-cased.
        Assert.Equal("Updated.", (await client.Post($"{b}/save", body with { offerId = id, propertyId = 3, couponCode = "EID20", culture = " AR " })).DataMessage());
        var one = (await client.Post($"{b}/{id}")).GetProperty("data");
        Assert.Equal("EID20", one.GetProperty("couponCode").GetString());
        Assert.Equal("Hotel", one.GetProperty("propertyType").GetString());
        Assert.Equal("ar", one.GetProperty("culture").GetString());
        await client.Post($"{b}/{id}/toggle");
        Assert.False((await client.Post($"{b}/{id}")).GetProperty("data").GetProperty("isActive").GetBoolean());
        Assert.Equal("Deleted.", ((await client.Delete($"{b}/{id}")).Data()).GetProperty("message").GetString());
        Assert.Empty((await client.Post($"{b}/list")).Rows());
    }

    /// <summary>
    /// Each save leaves out one required field. A missing propertyId arrives as 0 and counts as
    /// missing, and so does an absent terms string. A delete of id 0 is refused.
    /// </summary>
    [Fact]
    public async Task Coupon_offer_needs_a_coupon_code_a_property_and_terms()
    {
        var client = await _factory.SignIn();
        const string b = "/api/offers/specialofferscouponcode";
        Assert.Equal("Coupon Code is required.", (await client.Post($"{b}/save", new { offerName = "Sale", propertyId = 1, termsNconditionsJsonString = "[]" })).DataMessage());
        Assert.Equal("Property Type is required.", (await client.Post($"{b}/save", new { offerName = "Sale", couponCode = "C", termsNconditionsJsonString = "[]" })).DataMessage());
        Assert.Equal("Please fill up Terms and Conditions.", (await client.Post($"{b}/save", new { offerName = "Sale", couponCode = "C", propertyId = 1 })).DataMessage());
        Assert.Equal("Invalid id.", ((await client.Delete($"{b}/0")).Data()).GetProperty("message").GetString());
    }
}
