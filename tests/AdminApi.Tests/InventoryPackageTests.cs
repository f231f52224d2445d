/*
 * Offline inventory, packages: package countries, regions, styles, themes, categories and cities
 * (with their images stored on local disk and served back), holiday packages, package groups,
 * featured cities, and the package availability check, and the rules they rest on.
 */
using System.Text.Json;

namespace AdminApi.Tests;

public class InventoryPackageTests : IClassFixture<AdminApiFactory>
{
    private readonly AdminApiFactory _factory;

    public InventoryPackageTests(AdminApiFactory factory) => _factory = factory;

    /// <summary>GETs a stored image back and checks it is the uploaded PNG.</summary>
    private static async Task ServesPng(HttpClient client, string? url)
    {
        Assert.StartsWith("/uploads/", url);
        Assert.Equal(Http.Png, await client.GetByteArrayAsync(url));
    }

    [Fact]
    public async Task Package_country_image_is_stored_and_served_and_the_country_toggled()
    {
        // Every test in this class gets the same AdminApiFactory through xUnit's class fixture, so
        // rows saved by one test are still there in the next. Rows are therefore picked by name,
        // and a bare Single() appears only on lists that no other test here writes to.
        var client = await _factory.SignIn();
        // The country is saved as a multipart form with a file attached. The reply's Data()
        // carries the stored imageUrl, which must equal the one the list later returns for the
        // same country.
        var saved = await client.PostForm("/api/packagecountry/save", new() { ["countryName"] = "Turkey", ["countryArabic"] = "تركيا" }, "image");
        Assert.Equal("Added successfully", saved.Message());
        // Egypt is saved with an imageUrl field and no file, the second accepted way to give a
        // master an image. A save that offers neither is rejected in Master_image_rules.
        await client.PostForm("/api/packagecountry/save", new() { ["countryName"] = "Egypt", ["countryArabic"] = "مصر", ["imageUrl"] = "eg.png" });
        var countries = (await client.Post("/api/packagecountry/list")).Rows();
        var country = countries.Single(c => c.Str("countryName") == "Turkey");
        Assert.Equal(saved.Data().Str("imageUrl"), country.Str("imageUrl"));
        Assert.Equal("تركيا", country.Str("countryNameArabic"));
        Assert.Equal("مصر", countries.Single(c => c.Str("countryName") == "Egypt").Str("countryNameArabic"));
        await ServesPng(client, country.Str("imageUrl"));

        (await client.PostForm("/api/packagecountry/save", new() { ["countryName"] = "Turkey", ["imageUrl"] = "t.png" })).Fails("Country name already exists");
        // A second save of the name Turkey was refused even though it supplied an image, so the
        // name clash alone blocks it. The toggle then flips only the addressed row: Turkey goes
        // inactive while Egypt stays active. A toggle of an id that no country has returns a
        // failure message rather than throwing.
        var id = int.Parse(country.Str("countryId")!);
        await client.Post($"/api/packagecountry/{id}/toggleactive");
        var toggled = (await client.Post("/api/packagecountry/list")).Rows();
        Assert.False(toggled.Single(c => c.Str("countryName") == "Turkey").GetProperty("isActive").GetBoolean());
        Assert.True(toggled.Single(c => c.Str("countryName") == "Egypt").GetProperty("isActive").GetBoolean());
        (await client.Post("/api/packagecountry/999/toggleactive")).Fails("Failed to toggle country");
    }

    [Fact]
    public async Task Region_image_is_served_and_the_region_disabled_and_deleted()
    {
        var client = await _factory.SignIn();
        await client.PostForm("/api/region/save", new() { ["name"] = "Europe", ["arabicName"] = "أوروبا" }, "image");
        await client.PostForm("/api/region/save", new() { ["name"] = "Asia", ["arabicName"] = "آسيا", ["imageUrl"] = "asia.png" });
        var regions = (await client.Post("/api/region/list")).Rows();
        // A bare file name given as imageUrl comes back prefixed with /uploads/region/. For
        // example, asia.png is listed as /uploads/region/asia.png, so the list builds the public
        // path from the stored name.
        Assert.Equal("/uploads/region/asia.png", regions.Single(r => r.Str("regionName") == "Asia").Str("imageUrl"));
        var europe = regions.Single(r => r.Str("regionName") == "Europe");
        await ServesPng(client, europe.Str("imageUrl"));
        Assert.Equal("أوروبا", europe.Str("arabicName"));

        var id = europe.GetProperty("regionID").GetInt64();
        await client.Post($"/api/region/{id}/toggleactive");
        var toggled = (await client.Post("/api/region/list")).Rows();
        Assert.False(toggled.Single(r => r.Str("regionName") == "Europe").GetProperty("isActive").GetBoolean());
        Assert.True(toggled.Single(r => r.Str("regionName") == "Asia").GetProperty("isActive").GetBoolean());
        // Asia's id comes from the list fetched before the toggle, since toggling changes only
        // isActive. Delete differs from toggle: the row leaves the list entirely instead of
        // staying with isActive false.
        var asia = regions.Single(r => r.Str("regionName") == "Asia").GetProperty("regionID").GetInt64();
        Assert.True((await client.Delete($"/api/region/{asia}")).Success());
        Assert.DoesNotContain((await client.Post("/api/region/list")).Rows(), r => r.Str("regionName") == "Asia");
    }

    [Fact]
    public async Task Package_style_image_is_served_and_the_style_toggled_and_deleted()
    {
        var client = await _factory.SignIn();
        await client.PostForm("/api/packagestyle/save", new() { ["name"] = "Luxury", ["arabicName"] = "فاخر" }, "image");
        await client.PostForm("/api/packagestyle/save", new() { ["name"] = "Family", ["arabicName"] = "عائلي", ["imageUrl"] = "family.png" });
        var styles = (await client.Post("/api/packagestyle/list")).Rows();
        var style = styles.Single(s => s.Str("staticPackageStyleName") == "Luxury");
        await ServesPng(client, style.Str("imageUrl"));
        Assert.Equal("فاخر", style.Str("staticPackageStyleNameAr"));
        Assert.Equal("عائلي", styles.Single(s => s.Str("staticPackageStyleName") == "Family").Str("staticPackageStyleNameAr"));
        var id = style.GetProperty("staticPackageStyleId").GetInt64();
        Assert.True((await client.Post($"/api/packagestyle/{id}/toggleactive")).Success());
        // Luxury is the only style toggled, so it is the one false flag. The expected
        // true-then-false order puts Family ahead of Luxury, which was saved first, so the list's
        // own ordering decides which flag comes first.
        Assert.Equal(new[] { true, false }, (await client.Post("/api/packagestyle/list")).Rows().Select(s => s.GetProperty("isActive").GetBoolean()));
        Assert.True((await client.Delete($"/api/packagestyle/{id}")).Success());
        // After the delete only Family is listed, so delete removes the row rather than flagging
        // it.
        Assert.Equal(new[] { "Family" }, (await client.Post("/api/packagestyle/list")).Rows().Select(s => s.Str("staticPackageStyleName")));
    }

    [Fact]
    public async Task Package_theme_is_saved_updated_and_deleted()
    {
        var client = await _factory.SignIn();
        // Themes are saved as JSON rather than a form and carry no image.
        await client.Post("/api/packagetheme/save", new { name = "Honeymoon", arabicName = "شهر العسل" });
        // A bare Single() works here because no other test in this class saves themes.
        var theme = (await client.Post("/api/packagetheme/list")).Rows().Single().GetProperty("staticPackageThemeId").GetInt64();
        // Posting to the same save route with id set updates the existing theme rather than adding
        // one. The reply tells the two apart: Updated successfully here, against Added
        // successfully for a new row.
        Assert.Equal("Updated successfully", (await client.Post("/api/packagetheme/save", new { id = theme, name = "Honeymoon 2", arabicName = "ع" })).Message());
        await client.Post("/api/packagetheme/save", new { name = "Safari", arabicName = "سفاري" });
        Assert.True((await client.Post($"/api/packagetheme/{theme}/toggleactive")).Success());
        var themes = (await client.Post("/api/packagetheme/list")).Rows();
        // The name and the Arabic name of the first theme were both replaced by the update. The
        // toggle switched off only that theme, while Safari, saved afterwards, is still active.
        Assert.Equal(new[] { "Honeymoon 2", "Safari" }, themes.Select(t => t.Str("staticPackThemeName")));
        Assert.Equal(new[] { "ع", "سفاري" }, themes.Select(t => t.Str("staticPackThemeArabicName")));
        Assert.Equal(new[] { false, true }, themes.Select(t => t.GetProperty("isActive").GetBoolean()));
        Assert.True((await client.Delete($"/api/packagetheme/{theme}")).Success());
        Assert.Equal(new[] { "Safari" }, (await client.Post("/api/packagetheme/list")).Rows().Select(t => t.Str("staticPackThemeName")));
    }

    [Fact]
    public async Task Package_category_is_saved_with_or_without_an_image()
    {
        var client = await _factory.SignIn();
        // Solo is saved with no file, no imageUrl and no Arabic name, and the save is still
        // accepted. So unlike regions, countries and styles, a category needs no image.
        await client.PostForm("/api/packagecategory/save", new() { ["name"] = "Family", ["arabicName"] = "عائلة" }, "image");
        await client.PostForm("/api/packagecategory/save", new() { ["name"] = "Solo" });
        var categories = (await client.Post("/api/packagecategory/list")).Rows();
        await ServesPng(client, categories.Single(c => c.Str("name") == "Family").Str("imageUrl"));
        // A category without an image lists its imageUrl as an empty string, not null, and a new
        // category starts active.
        Assert.Equal("", categories.Single(c => c.Str("name") == "Solo").Str("imageUrl"));
        Assert.True(categories.Single(c => c.Str("name") == "Solo").GetProperty("isActive").GetBoolean());
    }

    [Fact]
    public async Task Package_city_image_is_served_and_the_city_toggled()
    {
        var client = await _factory.SignIn();
        await client.PostForm("/api/packagecity/save", new() { ["cityName"] = "Istanbul", ["cityArabic"] = "اسطنبول" }, "image");
        await client.PostForm("/api/packagecity/save", new() { ["cityName"] = "Antalya", ["cityArabic"] = "أنطاليا", ["imageUrl"] = "a.png" });
        var cities = (await client.Post("/api/packagecity/list")).Rows();
        var city = cities.Single(c => c.Str("cityName") == "Istanbul");
        await ServesPng(client, city.Str("imageUrl"));
        // Antalya's Arabic name is listed first although Istanbul was saved first. The toggle
        // check below relies on the same order when it expects true, then false, after only
        // Istanbul is switched off.
        Assert.Equal(new[] { "أنطاليا", "اسطنبول" }, cities.Select(c => c.Str("cityNameArabic")));
        (await client.PostForm("/api/packagecity/save", new() { ["cityName"] = "Istanbul", ["imageUrl"] = "x.png" })).Fails("City name already exists");
        // The cityId is put into the route exactly as the list returned it. This toggle follows a
        // refused save of a second Istanbul, so it still addresses the one Istanbul row.
        await client.Post($"/api/packagecity/{city.Str("cityId")}/toggleactive");
        Assert.Equal(new[] { true, false }, (await client.Post("/api/packagecity/list")).Rows().Select(c => c.GetProperty("isActive").GetBoolean()));
    }

    [Fact]
    public async Task Master_image_rules()
    {
        // Each rejection below names the rule that stopped it. A file named notes.txt fails as
        // Failed to save image. A region form with neither file nor imageUrl is asked for an
        // image. A style with an image but no Arabic name is refused for the name. A country needs
        // an image too, and a theme needs a non-empty name.
        var client = await _factory.SignIn();
        (await client.PostForm("/api/region/save", new() { ["name"] = "Africa", ["arabicName"] = "أفريقيا" }, "image", "notes.txt")).Fails("Failed to save image");
        (await client.PostForm("/api/region/save", new() { ["name"] = "Africa", ["arabicName"] = "أفريقيا" })).Fails("Please choose an image");
        (await client.PostForm("/api/packagestyle/save", new() { ["name"] = "Budget" }, "image")).Fails("Arabic name is required");
        (await client.PostForm("/api/packagecountry/save", new() { ["countryName"] = "Georgia" })).Fails("Please choose an image");
        (await client.Post("/api/packagetheme/save", new { name = "" })).Fails("Theme name is required");
        // Oceania is saved first so that the lower-case oceania below clashes with it, which shows
        // the region duplicate check ignores case.
        await client.PostForm("/api/region/save", new() { ["name"] = "Oceania", ["arabicName"] = "أوقيانوسيا" }, "image");
        (await client.PostForm("/api/region/save", new() { ["name"] = "oceania", ["arabicName"] = "ا" }, "image")).Fails("Region name already exists");
    }

    [Fact]
    public async Task Holiday_package_is_saved_with_an_image_read_toggled_and_deleted()
    {
        var client = await _factory.SignIn();
        // The category is saved without an image, which categories allow, only to obtain a
        // categoryID for the package to point at.
        await client.PostForm("/api/packagecategory/save", new() { ["name"] = "Beach", ["arabicName"] = "شاطئ" });
        var category = (await client.Post("/api/packagecategory/list")).Rows().Single(c => c.Str("name") == "Beach").GetProperty("categoryID").GetInt32();
        // The package goes over as a JSON string in the package form field, with the uploaded file
        // under files. The property names here must match those that the list and the read return
        // below.
        var package = JsonSerializer.Serialize(new
        {
            packagename = "Istanbul 5D", currency = "KWD", duration = 5, isActive = true, countryId = new[] { 1 }, categoryID = new[] { category },
            itineray = new { days = new[] { new { dayId = 7 }, new { dayId = 3 } } }
        });
        var id = (await client.PostForm("/api/packagemanagement/save", new() { ["package"] = package }, "files")).Id();

        // The list joins the package to its category, so the package's categoryID array turns into
        // the name Beach.
        var listed = (await client.Post("/api/packagemanagement/list")).Rows().Single();
        Assert.Equal("Istanbul 5D", listed.Str("packagename"));
        Assert.Equal("Beach", listed.Str("categoryName"));
        Assert.True(listed.GetProperty("isActive").GetBoolean());
        var one = (await client.Post($"/api/packagemanagement/{id}")).Data();
        // The days were posted with dayId 7 then 3 and are read back as 1 then 2. So the save
        // numbers days by their position in the array and does not keep the posted ids.
        Assert.Equal(new[] { 1, 2 }, one.GetProperty("itineray").GetProperty("days").EnumerateArray().Select(d => d.GetProperty("dayId").GetInt32()));
        Assert.Equal("1", one.Str("iataBranchIDs"));
        // The first entry of the stored image array is the uploaded file, served back unchanged.
        await ServesPng(client, one.GetProperty("pacakgeImage")[0].GetString());

        await client.Post($"/api/packagemanagement/{id}/toggleactive");
        Assert.False((await client.Post($"/api/packagemanagement/{id}")).Data().GetProperty("isActive").GetBoolean());
        Assert.True((await client.Delete($"/api/packagemanagement/{id}")).Success());
        // Once deleted, the read answers with code 404 in the reply body. A package with duration
        // 0 is then refused. A form with no package field at all is refused as a missing payload.
        Assert.Equal("404", (await client.Post($"/api/packagemanagement/{id}")).Str("code"));
        (await client.PostForm("/api/packagemanagement/save", new() { ["package"] = "{\"packagename\":\"Short\",\"currency\":\"KWD\",\"duration\":0}" })).Fails("Duration must be at least 1 day");
        (await client.PostForm("/api/packagemanagement/save", new() { ["note"] = "none" })).Fails("Missing package payload");
    }

    [Fact]
    public async Task Package_group_is_saved_toggled_and_deleted()
    {
        var client = await _factory.SignIn();
        // Single() below is safe because this is the only test in the class that saves package
        // groups.
        await client.Post("/api/packagegroupmaster/save", new { packageGroupName = "Family", packageGroupNameAr = "عائلة" });
        var group = (await client.Post("/api/packagegroupmaster/list")).Rows().Single();
        var id = group.GetProperty("iPackageGroupMasterId").GetInt64();
        Assert.Equal("عائلة", (await client.Post($"/api/packagegroupmaster/{id}")).Data().Str("packageGroupNameAr"));

        await client.Post($"/api/packagegroupmaster/{id}/toggleactive");
        // With onlyActive set, the toggled group is hidden. The unfiltered list still holds it
        // until the delete empties that list too.
        Assert.Empty((await client.Post("/api/packagegroupmaster/list", new { onlyActive = true })).Rows());
        Assert.True((await client.Delete($"/api/packagegroupmaster/{id}")).Success());
        Assert.Empty((await client.Post("/api/packagegroupmaster/list")).Rows());
    }

    [Fact]
    public async Task Featured_city_is_saved_toggled_and_deleted_and_airports_are_looked_up()
    {
        var client = await _factory.SignIn();
        await client.Post("/api/welrivikcity/save", new { cityName = "Dubai", airport = "DXB", countryName = "UAE", displayOrder = 2 });
        var city = (await client.Post("/api/welrivikcity/list")).Rows().Single();
        // The list exposes the saved cityName as displayName.
        Assert.Equal("Dubai", city.Str("displayName"));
        var id = city.GetProperty("id").GetInt64();
        await client.Post($"/api/welrivikcity/{id}/toggleactive");
        Assert.Empty((await client.Post("/api/welrivikcity/list", new { onlyActive = true })).Rows());
        Assert.True((await client.Delete($"/api/welrivikcity/{id}")).Success());
        // After the delete the read reports code 404, and a save with no airport is refused with
        // its own message.
        Assert.Equal("404", (await client.Post($"/api/welrivikcity/{id}")).Str("code"));
        (await client.Post("/api/welrivikcity/save", new { cityName = "Doha", countryName = "Qatar" })).Fails("Airport is required.");

        // Airports are inserted straight into the AirportByCity table through SQL, one row per
        // airport with its city.
        _factory.Database.RunScript("INSERT INTO AirportByCity (Airport, City) VALUES ('DXB - Dubai International', 'Dubai'), ('KWI - Kuwait', 'Kuwait');");
        // The lower-case fragment dub returns only the Dubai airport and not Kuwait's, so the
        // lookup matches part of the text and ignores case.
        Assert.Equal(new[] { "DXB - Dubai International" }, (await client.Post("/api/welrivikcity/airportsbycity", new { city = "dub" })).Rows().Select(a => a.Str("airport")));
    }

    [Fact]
    public async Task Availability_check_computes_what_is_left_and_the_price()
    {
        var client = await _factory.SignIn();
        // Both allotment rows belong to package 1 and fall within the search range used below.
        // They differ in sales window, in stock left (10 allotted with 4 sold, against 5 allotted
        // with 5 sold) and in price.
        _factory.Database.RunScript("""
            INSERT INTO IPackage (IPackageId, IPackageName, IPackageFullName) VALUES (1, 'Umrah', 'Umrah 7 nights');
            INSERT INTO IPackageAllotment (IPackageId, FromDate, ToDate, SalesFrom, SalesTo, Allotment, Sold, AdultPrice, ChildPrice, Currency)
              VALUES (1, '2025-06-01', '2025-06-07', '2025-01-01', '2025-05-31', 10, 4, 300, 150, 'KWD'),
                     (1, '2025-07-01', '2025-07-07', '2025-01-01', '2025-06-30', 5, 5, 350, 175, 'KWD');
            """);
        Assert.Equal("Umrah 7 nights", (await client.Post("/api/packageavailabilitycheck/packages")).Rows().Single().Str("iPackageFullName"));
        var rows = (await client.Post("/api/packageavailabilitycheck/check", new { packageId = 1, searchFromDate = "2025-06-01", searchToDate = "2025-07-31", roomCount = 1, adultCount = 2, childCount = 1 })).Rows();
        // Available is Allotment minus Sold: 10 − 4 = 6 for the first row and 5 − 5 = 0 for the
        // second.
        Assert.Equal(new[] { 6, 0 }, rows.Select(r => r.GetProperty("available").GetInt32()));
        // For one room, 2 adults and 1 child at the first row's prices, the amount is 2 × 300 + 1
        // × 150 = 750.
        Assert.Equal(750m, rows[0].GetProperty("amount").GetDecimal());
        // A row with nothing left is still returned, marked Not Available instead of being
        // dropped.
        Assert.Equal(new[] { "Available", "Not Available" }, rows.Select(r => r.Str("status")));
        // With a sales date given, only the row whose sales window contains that date is returned.
        // The first row's window has closed and the second's is open. Its amount is 2 rooms × 2
        // adults × 350 = 1400.
        var june15 = (await client.Post("/api/packageavailabilitycheck/check", new { packageId = 1, searchFromDate = "2025-06-01", searchToDate = "2025-07-31", searchSalesDate = "2025-06-15", roomCount = 2, adultCount = 2 })).Rows();
        Assert.Equal(1400m, june15.Single().GetProperty("amount").GetDecimal());
        // A packageId of 0, or a request with no searchToDate, yields an empty list rather than an
        // error.
        Assert.Empty((await client.Post("/api/packageavailabilitycheck/check", new { packageId = 0, searchFromDate = "2025-06-01", searchToDate = "2025-07-31" })).Rows());
        Assert.Empty((await client.Post("/api/packageavailabilitycheck/check", new { packageId = 1, searchFromDate = "2025-06-01" })).Rows());
    }
}
