/*
 * Offline inventory, hotels: hotel chains, city rankings, the hotel master lists, recommended
 * hotel settings, inventory hotels and their tabs, each saved, read, switched and deleted through
 * the API, and the save rules they rest on.
 */
using System.Text.Json;

namespace AdminApi.Tests;

/// <summary>
/// Tests in this class share one AdminApiFactory, and so one database. Several checks expect a list
/// to hold exactly one row or none, so each of those list routes is used by only one test here.
/// </summary>
public class InventoryHotelTests : IClassFixture<AdminApiFactory>
{
    private readonly AdminApiFactory _factory;

    public InventoryHotelTests(AdminApiFactory factory) => _factory = factory;

    /// <summary>
    /// Builds a hotel save body, where id 0 asks for a new record. The contract name K2025-name is
    /// read back split into prefix K and the rest. The code defaults to PR1 so the update can
    /// change it to PR2. An empty name or supplier 0 triggers the matching save-rule errors.
    /// </summary>
    private static object Hotel(string name, long supplier, long id = 0, string code = "PR1") => new
    {
        iHotelMasterId = id, iHotelName = name, iHotelCode = code, hotelContractName = "K2025-" + name, iataBranchId = 1,
        supplierManagementId = supplier, iHotelDescription = "Sea view", iHotelRating = "5", countryCode = "KW",
        hotelFacilitiesList = "1,2,", hotelSalesValidityFrom = "2025-01-01", hotelSalesValidityTo = "2025-12-31"
    };

    [Fact]
    public async Task Hotel_chain_is_saved_toggled_and_deleted()
    {
        var client = await _factory.SignIn();
        // The save returns no id, so the chain is then found in the list by its code.
        Assert.Equal("Saved", (await client.Post("/api/hotelchains/save", new { hotelChainName = "Hilton", hotelChainNameAr = "هيلتون", hotelChainCode = "HIL" })).Message());
        var chain = (await client.Post("/api/hotelchains/list")).Rows().Single(c => c.Str("hotelChainCode") == "HIL");
        var id = chain.GetProperty("hotelChainMasterId").GetInt64();
        // The Arabic name is stored and returned unchanged.
        Assert.Equal("هيلتون", chain.Str("hotelChainNameAr"));

        await client.Post($"/api/hotelchains/{id}/toggleactive");
        // One toggle turns the new, active chain inactive.
        Assert.False((await client.Post($"/api/hotelchains/{id}")).Data().GetProperty("isActive").GetBoolean());
        Assert.DoesNotContain((await client.Post("/api/hotelchains/list", new { onlyActive = true })).Rows(), c => c.Str("hotelChainCode") == "HIL");
        Assert.True((await client.Delete($"/api/hotelchains/{id}")).Success());
        // After delete, reading the id gives code 404.
        Assert.Equal("404", (await client.Post($"/api/hotelchains/{id}")).Str("code"));
    }

    [Fact]
    public async Task City_ranking_is_set_per_city_and_reset()
    {
        var client = await _factory.SignIn();
        // Saving the same city twice keeps one row, since Single would throw on two, and that row
        // holds the later ranking, 2.
        await client.Post("/api/sethotelcityranking/save", new { city = "Dubai", ranking = 3 });
        await client.Post("/api/sethotelcityranking/save", new { city = "Dubai", ranking = 2 });
        var dubai = (await client.Post("/api/sethotelcityranking/list")).Rows().Single(r => r.Str("city") == "Dubai");
        Assert.Equal(2, dubai.GetProperty("ranking").GetInt32());

        var id = dubai.GetProperty("id").GetInt64();
        // Reset sets the ranking to 0 but leaves the row readable by id.
        Assert.Equal("Reset", (await client.Post($"/api/sethotelcityranking/{id}/reset")).Message());
        Assert.Equal(0, (await client.Post($"/api/sethotelcityranking/{id}")).Data().GetProperty("ranking").GetInt32());
        (await client.Post("/api/sethotelcityranking/save", new { ranking = 1 })).Fails("Save failed");
        (await client.Post("/api/sethotelcityranking/0/reset")).Fails("Reset failed");
    }

    [Fact]
    public async Task Hotel_master_lists_are_saved_toggled_and_deleted()
    {
        var client = await _factory.SignIn();
        // Each entry holds a route, a save body, and the id field its list rows carry.
        var lists = new (string Route, object Body, string Name, string Id)[]
        {
            ("hotelfacilities", new { facilityName = "Pool", facilityCode = "PL" }, "facilityName", "facilityMasterId"),
            ("hotelamenities", new { amenitiesName = "WiFi", amenitiesCode = "WF" }, "amenitiesName", "amenitiesMasterId"),
            ("hotelboardtypes", new { mealPlanTypeName = "Half board" }, "mealPlanTypeName", "mealPlanTypeMasterId"),
            ("hotelfreeflowtags", new { hotelFreeFlowTagName = "Beach" }, "hotelFreeFlowTagName", "hotelFreeFlowTagId"),
        };
        foreach (var (route, body, name, idName) in lists)
        {
            Assert.Equal("Saved", (await client.Post($"/api/{route}", body)).Message());
            // Single works because each of these lists starts empty in this class, so the only row
            // is the one just saved. It is expected to be saved active.
            var row = (await client.Post($"/api/{route}/list")).Rows().Single();
            Assert.True(row.GetProperty("isActive").GetBoolean(), route);
            var id = row.GetProperty(idName).GetInt64();
            await client.Post($"/api/{route}/{id}/toggleactive");
            // After one toggle the row is inactive, so the onlyActive list is empty.
            Assert.Empty((await client.Post($"/api/{route}/list", new { onlyActive = true })).Rows());
            Assert.True((await client.Delete($"/api/{route}/{id}")).Success(), route);
            // After delete the unfiltered list is empty as well.
            Assert.Empty((await client.Post($"/api/{route}/list")).Rows());
        }
        (await client.Post("/api/hotelfacilities", new { facilityName = "Gym" })).Fails("Code is required");
    }

    [Fact]
    public async Task Recommended_hotel_keeps_its_distances_and_is_disabled_and_deleted()
    {
        var client = await _factory.SignIn();
        // Two distances are sent with the hotel and are expected back in the same order.
        var distances = new[] { new { distanceFrom = "Airport", distanceValue = 12.5 }, new { distanceFrom = "Mall", distanceValue = 2.0 } };
        Assert.True((await client.Post("/api/recommendedhotelsettings/save", new { type = 2, caxHotelId = 555, hotelName = "Palm", isActive = true, distanceFromHotelDetails = distances })).Success());
        // A second hotel of type 1 is saved; the type 2 filter leaves it out, and it is the one
        // row left after the delete below.
        await client.Post("/api/recommendedhotelsettings/save", new { type = 1, caxHotelId = 556, hotelName = "Sea", isActive = true });
        var palm = (await client.Post("/api/recommendedhotelsettings/list", new { type = 2 })).Rows().Single();
        Assert.Equal(new[] { 12.5, 2.0 }, palm.GetProperty("distanceFromHotelDetails").EnumerateArray().Select(d => d.GetProperty("distanceValue").GetDouble()));

        var id = palm.GetProperty("recommendedHotelID").GetInt64();
        // Resaving with the id replaces the distance list, so one Beach entry stands where the two
        // earlier entries were.
        await client.Post("/api/recommendedhotelsettings/save", new { recommendedHotelID = id, type = 2, caxHotelId = 555, hotelName = "Palm 2", isActive = true, distanceFromHotelDetails = new[] { new { distanceFrom = "Beach", distanceValue = 1.0 } } });
        var updated = (await client.Post($"/api/recommendedhotelsettings/{id}")).Data();
        Assert.Equal("Palm 2", updated.Str("hotelName"));
        Assert.Equal("Beach", updated.GetProperty("distanceFromHotelDetails").EnumerateArray().Single().Str("distanceFrom"));

        // Disable takes the hotel out of the onlyActive list.
        await client.Post($"/api/recommendedhotelsettings/{id}/disable");
        Assert.DoesNotContain((await client.Post("/api/recommendedhotelsettings/list", new { onlyActive = true })).Rows(), r => r.Str("hotelName") == "Palm 2");
        // Delete here is a POST to the delete route, and it reports Deleted.
        Assert.Equal("Deleted", (await client.Post($"/api/recommendedhotelsettings/{id}/delete")).Message());
        // Only the type 1 hotel Sea remains.
        Assert.Single((await client.Post("/api/recommendedhotelsettings/list")).Rows());
        (await client.Post("/api/recommendedhotelsettings/save", new { type = 1, caxHotelId = 0, hotelName = "No id" })).Fails("Save failed");
    }

    [Fact]
    public async Task Inventory_hotel_is_saved_read_with_its_supplier_toggled_and_deleted()
    {
        var client = await _factory.SignIn();
        var supplier = await client.NewSupplier("Gulf Hotels");
        var id = (await client.Post("/api/inventoryhotels/save", Hotel("Palm", supplier))).Id();
        // The filter pal matches Palm, so matching ignores case and accepts part of a name.
        var row = (await client.Post("/api/inventoryhotels/list", new { hotelName = "pal" })).Rows().Single();
        Assert.Equal(id, row.GetProperty("iHotelMasterId").GetInt64());
        Assert.Equal("Gulf Hotels", row.Str("supplierManagementName"));
        // K2025-Palm is read back as prefix K and contract name 2025-Palm.
        Assert.Equal("K", row.Str("hotelContractPrefix"));
        Assert.Equal("2025-Palm", row.Str("hotelContractName"));
        // The trailing comma in 1,2, is dropped on read-back.
        Assert.Equal("1,2", row.Str("hotelFacilitiesList"));
        Assert.Contains((await client.Post("/api/inventoryhotels/lookups")).Data().GetProperty("suppliers").EnumerateArray(), s => s.Str("supplierCompanyName") == "Gulf Hotels");

        // Resaving with the id updates the same hotel and reports Updated; only the code changes,
        // from PR1 to PR2.
        Assert.Equal("Updated", (await client.Post("/api/inventoryhotels/save", Hotel("Palm", supplier, id, "PR2"))).Message());
        Assert.Equal("PR2", (await client.Post($"/api/inventoryhotels/{id}")).Data().Str("iHotelCode"));
        await client.Post($"/api/inventoryhotels/{id}/toggleactive");
        // Once toggled, the hotel drops out of the active list even though its name matches.
        Assert.Empty((await client.Post("/api/inventoryhotels/list", new { hotelName = "Palm", onlyActive = true })).Rows());
        Assert.True((await client.Delete($"/api/inventoryhotels/{id}")).Success());
        Assert.Equal("404", (await client.Post($"/api/inventoryhotels/{id}")).Str("code"));
    }

    [Fact]
    public async Task Inventory_hotel_save_rules()
    {
        var client = await _factory.SignIn();
        // Each save below breaks one rule: empty hotel name, supplier 0, then branch 0.
        var supplier = await client.NewSupplier("Rule Hotels");
        (await client.Post("/api/inventoryhotels/save", Hotel("", supplier))).Fails("Hotel name is required");
        (await client.Post("/api/inventoryhotels/save", Hotel("Nowhere", 0))).Fails("Supplier is required");
        (await client.Post("/api/inventoryhotels/save", new { iHotelName = "Bare", iHotelCode = "B", hotelContractName = "K1", iataBranchId = 0 })).Fails("Branch is required");
    }

    [Fact]
    public async Task Hotel_tabs_are_saved_with_their_child_rows_toggled_and_deleted()
    {
        var client = await _factory.SignIn();
        // The tabs are saved against this fixed hotel id; no hotel record is created first.
        const long hotel = 51;
        // The trailing comma in 2A,2A1C, is dropped when the room is listed.
        var room = (await client.Post("/api/hotelrooms", new { iHotelMasterId = hotel, iHotelRoomName = "Deluxe", iHotelRoomStock = 10, roomDistributionList = "2A,2A1C," })).Id();
        Assert.Equal("2A,2A1C", (await client.Post("/api/hotelrooms/list", new { hotelMasterId = hotel })).Rows().Single().Str("roomDistributionList"));

        var dates = new[] { new { hotelSeasonFrom = "2025-06-01", hotelSeasonTo = "2025-08-31" } };
        // The season is first saved with one date range.
        var season = (await client.Post("/api/hotelseasons", new { iHotelMasterId = hotel, hotelSeasonName = "Summer", hotelSeasonDates = dates })).Id();
        // Resaving with iHotelSeasonId sends the first range plus a December range. The list then
        // shows 2 ranges, not 3, so a resave replaces the dates rather than adding to them.
        await client.Post("/api/hotelseasons", new { iHotelSeasonId = season, iHotelMasterId = hotel, hotelSeasonName = "Summer", hotelSeasonDates = new[] { dates[0], new { hotelSeasonFrom = "2025-12-20", hotelSeasonTo = "2025-12-31" } } });
        Assert.Equal(2, (await client.Post("/api/hotelseasons/list", new { hotelMasterId = hotel })).Rows().Single().GetProperty("hotelSeasonDates").GetArrayLength());

        // The age range's id becomes the key for the meal plan's child rate.
        var age = (await client.Post("/api/hotelpaxageranges", new { iHotelMasterId = hotel, minAge = 2, maxAge = 11 })).Id();
        await client.Post("/api/hotelmealplans", new { iHotelMasterId = hotel, mealPlanTypeMasterId = 1, mealPlansName = "FB", adultMealPrice = 10, childRates = new[] { new { idHotelContractPaxAgeLimit = age, price = 5 } } });
        // The child rate is read back as 5, tied to the age range above.
        Assert.Equal(5m, (await client.Post("/api/hotelmealplans/list", new { hotelMasterId = hotel })).Rows().Single().GetProperty("childRates")[0].GetProperty("price").GetDecimal());
        // The offer points at the season and prices rooms by room id; the list adds the room's
        // name as roomNameText.
        await client.Post("/api/hoteloffers", new { iHotelMasterId = hotel, offerName = "Early bird", hotelSeasonId = season, applicationDays = "1,2,", rateDetails = new[] { new { roomName = room, price = 100 } } });
        var offer = (await client.Post("/api/hoteloffers/list", new { hotelMasterId = hotel })).Rows().Single();
        Assert.Equal("1,2", offer.Str("applicationDays"));
        Assert.Equal("Deluxe", offer.GetProperty("rateDetails")[0].Str("roomNameText"));
        // The stop sale refers to the room by id, and the list shows the room's name as
        // iHotelRoomsName.
        var stop = (await client.Post("/api/hotelsalesstops", new { iHotelMasterId = hotel, iHotelRooms = room, hotelStopSalesFrom = "2025-07-01", hotelStopSalesTo = "2025-07-03" })).Id();
        Assert.Equal("Deluxe", (await client.Post("/api/hotelsalesstops/list", new { hotelMasterId = hotel })).Rows().Single().Str("iHotelRoomsName"));
        await client.Post("/api/hotelcancellations", new { iHotelMasterId = hotel, iHotelSeasonId = season, iHotelDays = 3, iHotelCancelDescription = "3 days", iHotelCancelRate = 50 });
        Assert.Equal(50m, (await client.Post("/api/hotelcancellations/list", new { hotelMasterId = hotel })).Rows().Single().GetProperty("iHotelCancelRate").GetDecimal());
        await client.Post("/api/hotelimages", new { iHotelMasterId = hotel, name = "Lobby", image = "lobby.jpg" });
        Assert.Equal("lobby.jpg", (await client.Post("/api/hotelimages/list", new { hotelMasterId = hotel })).Rows().Single().Str("image"));

        // After one toggle the stop sale is inactive, so the onlyActive list is empty.
        await client.Post($"/api/hotelsalesstops/{stop}/toggleactive");
        Assert.Empty((await client.Post("/api/hotelsalesstops/list", new { hotelMasterId = hotel, onlyActive = true })).Rows());
        // Without onlyActive the toggled age range is still listed, now with isActive false.
        await client.Post($"/api/hotelpaxageranges/{age}/toggleactive");
        Assert.False((await client.Post("/api/hotelpaxageranges/list", new { hotelMasterId = hotel })).Rows().Single().GetProperty("isActive").GetBoolean());
        // Deleting the season leaves the season list for this hotel empty.
        Assert.True((await client.Delete($"/api/hotelseasons/{season}")).Success());
        Assert.Empty((await client.Post("/api/hotelseasons/list", new { hotelMasterId = hotel })).Rows());
        (await client.Post("/api/hotelseasons", new { iHotelMasterId = hotel, hotelSeasonName = "Empty" })).Fails("At least one date range is required");
        (await client.Post("/api/hotelpaxageranges", new { iHotelMasterId = hotel, minAge = 12, maxAge = 2 })).Fails("Max age must be ≥ Min age");
        (await client.Post("/api/hotelrooms", new { iHotelMasterId = 0, iHotelRoomName = "Lost" })).Fails("Master record not saved yet");
    }
}
