/*
 * Sales and marketing featured deals: flight deals and their content screen, hotel deals, sports
 * deals (old and new), flight-hotel cross-selling and flight offers and deals, each saved, read,
 * switched and deleted through the API, and the save rules, scope checks and branch scoping they
 * rest on.
 */
using System.Text.Json;

namespace AdminApi.Tests;

/// <summary>
/// Each test signs in through the shared factory and drives the deal endpoints over HTTP, reading
/// the JSON replies. xUnit builds one AdminApiFactory for the whole class and passes it to a new
/// instance for every test, so all tests here work against the database that factory holds and can
/// see rows that other tests left behind.
/// </summary>
public class SalesFeaturedDealTests : IClassFixture<AdminApiFactory>
{
    private readonly AdminApiFactory _factory;

    public SalesFeaturedDealTests(AdminApiFactory factory)
    {
        _factory = factory;
        // The constructor runs before every test, so the seed uses INSERT OR IGNORE: the first run
        // adds branch 1, country KW and city 5001, and later runs skip the keys already present
        // instead of failing. The saved deals use branch 1, and the lists later report its name as
        // branchName.
        _factory.Database.RunScript("""
            INSERT OR IGNORE INTO IATABranches (IATABranchId, BranchName) VALUES (1, 'Kuwait Main');
            INSERT OR IGNORE INTO Country (Id, CountryCode, CountryName) VALUES (1, 'KW', 'Kuwait');
            INSERT OR IGNORE INTO CrossSellingCities (CityID, CityName, CountryCode) VALUES (5001, 'Kuwait City', 'KW');
            """);
    }

    /// <summary>A featured flight deal request; the preferred airline is optional.</summary>
    private static object FlightDeal(string source, string destination, int branch = 1, long dealId = 0, string region = "", string? airline = "KU") => new
    {
        dealID = dealId, iataBranchId = branch, salesGroup = 2, source, destination, sourceArabic = "ك", destinationArabic = "د",
        priority = 3, onward = 7, backward = 14, airline, imageUrl = "deal.jpg", subDomineID = 4, salesChanel = "B2C", region,
        searchType = "OneWay"
    };

    /// <summary>
    /// Walks one flight deal through its whole life. A save with dealID 0 creates it, a save
    /// carrying the listed id updates the same row, and the toggle switches it off. After the
    /// delete, a read by id still answers, but with null data.
    /// </summary>
    [Fact]
    public async Task Featured_flight_deal_is_saved_listed_updated_toggled_and_deleted()
    {
        var client = await _factory.SignIn();
        const string b = "/api/cms/featuredflightdeals";
        var saved = await client.Post($"{b}/save", FlightDeal("KWI", "DXB"));
        Assert.Equal("Deal created.", saved.DataMessage());
        // The row is picked by destination rather than with Assert.Single because the list can
        // hold deals saved by other tests in the shared database; DXB must stay unique to this
        // test for Single to hold.
        var deal = (await client.Post($"{b}/list")).Rows().Single(d => d.GetProperty("destination").GetString() == "DXB");
        var id = deal.GetProperty("dealID").GetInt64();
        // The request sent region as an empty string, yet the row comes back under
        // FeauturedFlightDeals, so an empty region is stored as that default name.
        Assert.Equal("FeauturedFlightDeals", deal.GetProperty("region").GetString());
        Assert.Equal(4, deal.GetProperty("subDomineID").GetInt32());
        // The request named airline KU, and the row reports a preferred airline. The update below
        // sends a null airline and the flag reads back false, so the flag follows whether an
        // airline was given.
        Assert.True(deal.GetProperty("isPreferredAirline").GetBoolean());
        Assert.Equal("ك", deal.GetProperty("sourceArabic").GetString());
        Assert.Equal("Kuwait Main", deal.GetProperty("branchName").GetString());

        // This is the same body as the create but with dealId set to the listed id, so the save
        // answers "Deal updated." and changes the existing row instead of adding one.
        Assert.Equal("Deal updated.", (await client.Post($"{b}/save", FlightDeal("KWI", "DXB", dealId: id, airline: null))).DataMessage());
        var one = (await client.Post($"{b}/{id}")).GetProperty("data");
        Assert.False(one.GetProperty("isPreferredAirline").GetBoolean());

        Assert.Equal("Status toggled.", (await client.Post($"{b}/{id}/toggle")).DataMessage());
        // The deal was created active, so one toggle leaves isActive false.
        Assert.False((await client.Post($"{b}/{id}")).GetProperty("data").GetProperty("isActive").GetBoolean());
        Assert.Equal("Deleted.", ((await client.Delete($"{b}/{id}")).Data()).GetProperty("message").GetString());
        // After the delete, a read by id does not fail; data comes back as a JSON null.
        Assert.Equal(JsonValueKind.Null, (await client.Post($"{b}/{id}")).GetProperty("data").ValueKind);
    }

    /// <summary>
    /// Posts the same flight-deal body to the content endpoint, where the saved row is flagged
    /// iscms. Assert.Single on the list holds only while no other test saves content deals into the
    /// shared database.
    /// </summary>
    [Fact]
    public async Task Featured_flight_deal_content_is_saved_as_cms_listed_toggled_and_deleted()
    {
        var client = await _factory.SignIn();
        const string b = "/api/cms/featuredflightdealscontent";
        await client.Post($"{b}/save", FlightDeal("KWI", "CAI"));
        var deal = Assert.Single((await client.Post($"{b}/list")).Rows());
        var id = deal.GetProperty("dealID").GetInt64();
        Assert.True(deal.GetProperty("iscms").GetBoolean());
        Assert.Equal("Kuwait Main", deal.GetProperty("branchName").GetString());
        Assert.Equal("CAI", (await client.Post($"{b}/{id}")).GetProperty("data").GetProperty("destination").GetString());

        await client.Post($"{b}/{id}/toggle");
        Assert.False((await client.Post($"{b}/{id}")).GetProperty("data").GetProperty("isActive").GetBoolean());
        await client.Delete($"{b}/{id}");
        // Toggled off and then deleted, the deal leaves the content list empty, so the delete
        // removes the row rather than only hiding it.
        Assert.Empty((await client.Post($"{b}/list")).Rows());
    }

    /// <summary>
    /// Covers the save rules. A blank source and a zero branch are refused with their own messages.
    /// A second lowest-price deal with the same source and destination is refused even though its
    /// airline differs, so the airline plays no part in the duplicate check.
    /// </summary>
    [Fact]
    public async Task Flight_deal_saves_check_fields_and_scope_and_lowest_price_deals_are_round_trips()
    {
        var client = await _factory.SignIn();
        const string b = "/api/cms/featuredflightdeals";
        // A source of a single space counts as missing, so the source is checked after trimming.
        Assert.Equal("Source is required.", (await client.Post($"{b}/save", FlightDeal(" ", "AMM"))).DataMessage());
        Assert.Equal("Main Branch is required.", (await client.Post($"{b}/save", FlightDeal("KWI", "AMM", branch: 0))).DataMessage());

        // The body says searchType OneWay, but the list below reports RoundTrip, so a
        // LowestPriceFlight deal is stored as a round trip whatever the request says.
        await client.Post($"{b}/save", FlightDeal("KWI", "AMM", region: "LowestPriceFlight"));
        var clash = await client.Post($"{b}/save", FlightDeal("KWI", "AMM", region: "LowestPriceFlight", airline: "RJ"));
        Assert.Equal("A deal already exists for this Source/Destination combination.", clash.DataMessage());
        // Assert.Single on the region-filtered list also shows that the refused save stored
        // nothing.
        var deal = Assert.Single((await client.Post($"{b}/list", new { region = "LowestPriceFlight" })).Rows());
        Assert.Equal("RoundTrip", deal.GetProperty("searchType").GetString());
    }

    /// <summary>
    /// Both deals are saved for branch 2, which is not the signed-in user's branch. Whatever those
    /// saves answer, neither the flight list nor the hotel list may show them, so each list is cut
    /// to the user's branch.
    /// </summary>
    [Fact]
    public async Task Flight_and_hotel_deal_lists_show_only_the_signed_in_users_branch()
    {
        var client = await _factory.SignIn();
        await client.Post("/api/cms/featuredflightdeals/save", FlightDeal("KWI", "MCT", branch: 2));
        Assert.DoesNotContain((await client.Post("/api/cms/featuredflightdeals/list")).Rows(), d => d.GetProperty("destination").GetString() == "MCT");
        await client.Post("/api/cms/featuredhoteldeals/save", new { iataBranchId = 2, city = "Muscat", searchStarRating = "4", preferedHotelName = "", imageUrl = "" });
        Assert.DoesNotContain((await client.Post("/api/cms/featuredhoteldeals/list")).Rows(), d => d.GetProperty("city").GetString() == "Muscat");
    }

    [Fact]
    public async Task Featured_deal_regions_are_those_of_each_deal_type()
    {
        // Seeds three regions, two with TransactionType 1 and one with TransactionType 3. The
        // flight endpoint must return exactly the two type-1 names in insertion order, because
        // Assert.Equal compares sequences. The hotel endpoint must return only the type-3 row.
        _factory.Database.RunScript("""
            INSERT INTO FeaturedDealsRegion (Name, Description, TransactionType) VALUES
              ('FeauturedFlightDeals', 'Featured flights', 1), ('LowestPriceFlight', 'Lowest price', 1), ('FeaturedHotelDeals', 'Featured hotels', 3);
            """);
        var client = await _factory.SignIn();
        Assert.Equal(new[] { "FeauturedFlightDeals", "LowestPriceFlight" },
            (await client.Post("/api/cms/featuredflightdeals/regions")).Rows().Select(r => r.GetProperty("name").GetString()));
        Assert.Equal("Featured hotels", Assert.Single((await client.Post("/api/cms/featuredhoteldeals/regions")).Rows()).GetProperty("description").GetString());
    }

    /// <summary>
    /// The hotel deal follows the flight deal's life cycle, with a duplicate check on city and
    /// region: posting the identical body twice gives "Deal created." and then the clash message.
    /// </summary>
    [Fact]
    public async Task Featured_hotel_deal_is_saved_listed_updated_toggled_and_deleted()
    {
        var client = await _factory.SignIn();
        const string b = "/api/cms/featuredhoteldeals";
        var body = new { dealID = 0L, iataBranchId = 1, city = "Dubai", cityArabic = "دبي", checkin = 10, checkOut = 3, region = "", priority = 2, searchStarRating = "5", preferedHotelName = "Atlantis", imageUrl = "a.jpg", subDomineID = 3 };
        Assert.Equal("Deal created.", (await client.Post($"{b}/save", body)).DataMessage());
        Assert.Equal("A deal already exists for this City/Region combination.", (await client.Post($"{b}/save", body)).DataMessage());
        // The body's empty region is listed under FeaturedHotelDeals, so filtering by that name
        // finds the Dubai row.
        var deal = (await client.Post($"{b}/list", new { region = "FeaturedHotelDeals" })).Rows().Single(d => d.GetProperty("city").GetString() == "Dubai");
        var id = deal.GetProperty("dealID").GetInt64();
        Assert.Equal(10, deal.GetProperty("checkin").GetInt32());
        Assert.Equal("Atlantis", deal.GetProperty("preferedHotelName").GetString());
        Assert.Equal(3, deal.GetProperty("subDomineID").GetInt32());
        Assert.Equal("Kuwait Main", deal.GetProperty("branchName").GetString());

        // Using with on the anonymous body copies every value except the two that are named. The
        // list calls the preferred hotel preferedHotelName, while the single read calls it
        // hotelName, as the next assert shows.
        Assert.Equal("Deal updated.", (await client.Post($"{b}/save", body with { dealID = id, preferedHotelName = "Burj" })).DataMessage());
        Assert.Equal("Burj", (await client.Post($"{b}/{id}")).GetProperty("data").GetProperty("hotelName").GetString());
        await client.Post($"{b}/{id}/toggle");
        Assert.False((await client.Post($"{b}/{id}")).GetProperty("data").GetProperty("isActive").GetBoolean());
        await client.Delete($"{b}/{id}");
        // Once the deal is deleted, the read by id returns null data, not an error.
        Assert.Equal(JsonValueKind.Null, (await client.Post($"{b}/{id}")).GetProperty("data").ValueKind);
        // An empty city is refused with its own message.
        Assert.Equal("City is required.", (await client.Post($"{b}/save", body with { city = "" })).DataMessage());

        // Star rating and preferred hotel are optional.
        Assert.Equal("Deal created.", (await client.Post($"{b}/save", new { iataBranchId = 1, city = "Doha", priority = 1 })).DataMessage());
        // The minimal body leaves out the region, star rating and hotel name, and the deal still
        // lands under FeaturedHotelDeals.
        Assert.Contains((await client.Post($"{b}/list", new { region = "FeaturedHotelDeals" })).Rows(), d => d.GetProperty("city").GetString() == "Doha");
    }

    /// <summary>
    /// Sports deals have no save here, so deal 61 is inserted straight into the table.
    /// Assert.Single assumes it is the only sports deal in the shared database.
    /// </summary>
    [Fact]
    public async Task Featured_sports_deals_are_listed_toggled_and_deleted()
    {
        _factory.Database.RunScript("""
            INSERT INTO FeaturedSportsDeals (DealId, EventName, EventDate, Eventtime, Price, Currency, IsActive, IsTicketAvailable)
              VALUES (61, 'Derby', '2030-09-01', '20:00', 99.5, 'KWD', 1, 1);
            """);
        var client = await _factory.SignIn();
        const string b = "/api/cms/featuredsportsdeals";
        var deal = Assert.Single((await client.Post($"{b}/list")).Rows());
        Assert.Equal(99.5m, deal.GetProperty("price").GetDecimal());
        // The stored date comes back as a date-time string at midnight, while the price keeps its
        // fraction as a decimal.
        Assert.Equal("2030-09-01T00:00:00", deal.GetProperty("eventDate").GetString());

        // Two toggles in a row bring the deal back to active, so toggle flips the flag rather than
        // only clearing it.
        await client.Post($"{b}/61/toggle");
        Assert.False((await client.Post($"{b}/list")).Rows()[0].GetProperty("isActive").GetBoolean());
        await client.Post($"{b}/61/toggle");
        Assert.True((await client.Post($"{b}/list")).Rows()[0].GetProperty("isActive").GetBoolean());
        Assert.Equal("Deleted.", ((await client.Delete($"{b}/61")).Data()).GetProperty("message").GetString());
        Assert.Empty((await client.Post($"{b}/list")).Rows());
        // Id 0 is refused as "Invalid id." through the toggle route.
        Assert.Equal("Invalid id.", (await client.Post($"{b}/0/toggle")).DataMessage());
    }

    /// <summary>
    /// The new sports deal carries its own branch, sub-domain and ids. Saving the same entity,
    /// location and onward/backward window twice is refused on the second call.
    /// </summary>
    [Fact]
    public async Task Featured_sports_deal_new_is_saved_checked_updated_toggled_and_deleted()
    {
        var client = await _factory.SignIn();
        const string b = "/api/cms/featuredsportsdealsnew";
        var body = new { dealId = 0L, iataBranchId = 1, entity = "Real Madrid", location = "Madrid", onward = 3, backward = 5, imageUrl = "rm.jpg", subDomineID = 2, priority = 1, sportsId = "S1", locId = "MAD" };
        Assert.Equal("Deal created.", (await client.Post($"{b}/save", body)).DataMessage());
        Assert.Equal("A deal already exists for this Entity/Location/window.", (await client.Post($"{b}/save", body)).DataMessage());
        var deal = Assert.Single((await client.Post($"{b}/list")).Rows());
        var id = deal.GetProperty("dealId").GetInt64();
        Assert.Equal(2, deal.GetProperty("subDomineID").GetInt32());
        Assert.Equal(("MAD", "Kuwait Main"), (deal.GetProperty("locId").GetString(), deal.GetProperty("branchName").GetString()));

        // Only backward changes, from 5 to 6, and the read shows 6, so the save with dealId
        // updates the row instead of adding one; the list emptying after the delete confirms there
        // was only one.
        Assert.Equal("Deal updated.", (await client.Post($"{b}/save", body with { dealId = id, backward = 6 })).DataMessage());
        Assert.Equal(6, (await client.Post($"{b}/{id}")).GetProperty("data").GetProperty("backward").GetInt32());
        await client.Post($"{b}/{id}/toggle");
        Assert.False((await client.Post($"{b}/{id}")).GetProperty("data").GetProperty("isActive").GetBoolean());
        await client.Delete($"{b}/{id}");
        Assert.Empty((await client.Post($"{b}/list")).Rows());
        // An entity of a single space is blank after trimming, so the save is refused with the
        // Team / Match message.
        Assert.Equal("Team / Match is required.", (await client.Post($"{b}/save", body with { entity = " " })).DataMessage());
    }

    /// <summary>
    /// Cross-selling ties a country and a city to a set of hotels. Both seeded hotels use city code
    /// '5001', the city seeded in the constructor, so the list can join in the country and city
    /// names.
    /// </summary>
    [Fact]
    public async Task Flight_hotel_cross_selling_searches_hotels_saves_lists_toggles_and_deletes()
    {
        _factory.Database.RunScript("""
            INSERT INTO CrossSellingHotels (CaxHotelId, Name, images, CityCode) VALUES (901, 'Grand Kuwait', 'gk.jpg', '5001'), (902, 'Sea View', 'sv.jpg', '5001');
            """);
        var client = await _factory.SignIn();
        const string b = "/api/offers/flighthotelcrossselling";
        // The hotel search by city code returns both seeded hotels in insertion order.
        Assert.Equal(new[] { "Grand Kuwait", "Sea View" }, (await client.Post($"{b}/hotelsearch", new { cityCode = "5001" })).Rows().Select(h => h.GetProperty("hotelName").GetString()));
        // Hotel ids and names travel as comma-separated strings. The list shows the names joined
        // with ", ", so "Grand Kuwait,Sea View" comes back as "Grand Kuwait, Sea View".
        Assert.Equal("Saved.", (await client.Post($"{b}/save", new { countryCode = "KW", cityCode = 5001, hotelId = "901,902", hotelName = "Grand Kuwait,Sea View", hotelPrice = "45" })).DataMessage());
        var entry = Assert.Single((await client.Post($"{b}/list")).Rows());
        var id = entry.GetProperty("paxHotelId").GetInt32();
        Assert.Equal("Grand Kuwait, Sea View", entry.GetProperty("hotelNames").GetString());
        Assert.Equal(("Kuwait", "Kuwait City"), (entry.GetProperty("countryName").GetString(), entry.GetProperty("cityName").GetString()));
        Assert.Equal("45", (await client.Post($"{b}/{id}")).GetProperty("data").GetProperty("hotelPrice").GetString());

        // A second save for the same country and city, with no id and no hotel names, still leaves
        // a single entry whose names read "Sea View". The entry is replaced, and its names are
        // taken from hotel id 902.
        await client.Post($"{b}/save", new { countryCode = "KW", cityCode = 5001, hotelId = "902", hotelPrice = "50" });
        Assert.Equal("Sea View", Assert.Single((await client.Post($"{b}/list")).Rows()).GetProperty("hotelNames").GetString());
        await client.Post($"{b}/{id}/toggle");
        Assert.False((await client.Post($"{b}/list")).Rows()[0].GetProperty("isActive").GetBoolean());
        await client.Delete($"{b}/{id}");
        Assert.Empty((await client.Post($"{b}/list")).Rows());
        // City code 0 is refused as a missing city.
        Assert.Equal("City is required.", (await client.Post($"{b}/save", new { countryCode = "KW", cityCode = 0, hotelId = "902" })).DataMessage());
    }

    /// <summary>
    /// A flight offer is a header plus an ordered list of legs, and the create returns the new
    /// dealId in its data. The list filtered by subDomineId 2 holds the deal, subDomineId 3 gives
    /// nothing, and the legs come back in the order they were sent.
    /// </summary>
    [Fact]
    public async Task Flight_offer_deal_is_saved_with_its_legs_listed_updated_and_deleted()
    {
        var client = await _factory.SignIn();
        const string b = "/api/offers/flightoffersanddeals";
        var saved = (await client.Post($"{b}/save", new
        {
            dealTitle = "Summer to Europe", fareAmount = 120.5, travelEndDate = "2030-04-01T00:00:00", subDomineId = 2, status = "multidestination",
            details = new object[]
            {
                new { flyingFrom = "KWI", flyingTo = "LHR", actualFare = 200, offerFare = 150, onwardDate = "2030-03-05T00:00:00", flag = 1 },
                new { flyingFrom = "KWI", flyingTo = "CDG", actualFare = 220, offerFare = 170, flag = 1 }
            }
        })).GetProperty("data");
        Assert.Equal("Created.", saved.GetProperty("message").GetString());
        var id = saved.GetProperty("dealId").GetInt64();
        var deal = Assert.Single((await client.Post($"{b}/list", new { subDomineId = 2 })).Rows());
        Assert.Equal(id, deal.GetProperty("dealId").GetInt64());
        Assert.Equal("2030-04-01T00:00:00", deal.GetProperty("travelEndDate").GetString());
        Assert.Equal(new[] { "LHR", "CDG" }, deal.GetProperty("details").EnumerateArray().Select(d => d.GetProperty("flyingTo").GetString()));
        Assert.Empty((await client.Post($"{b}/list", new { subDomineId = 3 })).Rows());

        // The second leg's dealFareId is what lets the update target that one leg.
        var fareId = deal.GetProperty("details")[1].GetProperty("dealFareId").GetInt64();
        // The update sends only the second leg, by its dealFareId, with flag 2 and a new
        // destination. The read shows LHR untouched and CDG replaced by FCO, so legs left out of
        // an update are kept.
        var updated = await client.Post($"{b}/save", new { dealId = id, dealTitle = "Summer Europe", details = new[] { new { dealFareId = fareId, flyingFrom = "KWI", flyingTo = "FCO", flag = 2 } } });
        Assert.Equal("Updated.", updated.DataMessage());
        var one = (await client.Post($"{b}/{id}")).GetProperty("data");
        Assert.Equal("Summer Europe", one.GetProperty("dealTitle").GetString());
        Assert.Equal(new[] { "LHR", "FCO" }, one.GetProperty("details").EnumerateArray().Select(d => d.GetProperty("flyingTo").GetString()));

        Assert.Equal("Deleted.", ((await client.Delete($"{b}/{id}")).Data()).GetProperty("message").GetString());
        // After the delete, the unfiltered list is empty.
        Assert.Empty((await client.Post($"{b}/list")).Rows());
    }

    /// <summary>
    /// Each save breaks one rule: an empty title, an empty legs array, or a dealId that names no
    /// stored deal, which is refused as "Header save failed.". A delete of id 0 is refused as
    /// invalid.
    /// </summary>
    [Fact]
    public async Task Flight_offer_deal_saves_need_a_title_a_leg_and_a_known_deal()
    {
        var client = await _factory.SignIn();
        const string b = "/api/offers/flightoffersanddeals";
        var leg = new[] { new { flyingFrom = "KWI", flyingTo = "LHR", flag = 1 } };
        Assert.Equal("Deal Title is required.", (await client.Post($"{b}/save", new { dealTitle = "", details = leg })).DataMessage());
        Assert.Equal("At least one Flight leg is required.", (await client.Post($"{b}/save", new { dealTitle = "x", details = Array.Empty<object>() })).DataMessage());
        Assert.Equal("Header save failed.", (await client.Post($"{b}/save", new { dealId = 999, dealTitle = "x", details = leg })).DataMessage());
        Assert.Equal("Invalid id.", ((await client.Delete($"{b}/0")).Data()).GetProperty("message").GetString());
    }
}
