/*
 * Site content: the CMS pages (About Us, Blog, Latest News, CMS admin, terms and conditions),
 * login images and banners, customer reviews, duaa, FAQ, feedback, home page video, image slides,
 * meta tags, news room and Umrah guide saved, read, switched and deleted through the API, and the
 * page-name rules, required fields and id guards they rest on. MarketingHttp holds the small
 * envelope readers that the Marketing test classes share.
 */
using System.Text.Json;
using static AdminApi.Tests.MarketingHttp;

namespace AdminApi.Tests;

public static class MarketingHttp
{
    public static JsonElement Data(JsonElement json) => json.GetProperty("data");

    public static List<JsonElement> Rows(JsonElement json) => json.GetProperty("data").EnumerateArray().ToList();

    public static string? Str(JsonElement e, string name) => e.GetProperty(name).GetString();

    /// <summary>The message of the result that the envelope carries as its data.</summary>
    public static string? Message(JsonElement json) => json.GetProperty("data").GetProperty("message").GetString();

    /// <summary>Sends DELETE and returns the envelope's data.</summary>
    public static async Task<JsonElement> Delete(HttpClient client, string url)
    {
        var response = await client.DeleteAsync(url);
        var text = await response.Content.ReadAsStringAsync();
        Assert.True(response.IsSuccessStatusCode, $"{url}: {(int)response.StatusCode} {text}");
        return JsonDocument.Parse(text).RootElement.GetProperty("data");
    }
}

public class MarketingContentTests : IClassFixture<AdminApiFactory>
{
    private readonly AdminApiFactory _factory;

    public MarketingContentTests(AdminApiFactory factory) => _factory = factory;

    private static JsonElement ByTitle(JsonElement list, string title) => Assert.Single(Rows(list), r => Str(r, "title") == title);

    [Fact]
    public async Task About_us_item_is_saved_on_its_page_read_toggled_and_deleted()
    {
        var client = await _factory.SignIn();
        const string b = "/api/cms/aboutus";
        Assert.Equal(5, Rows(await client.Post($"{b}/pages")).Count);
        Assert.Equal("Created.", Message(await client.Post($"{b}/save", new { title = "Who we are", description = "d", isActive = true })));
        await client.Post($"{b}/save", new { pageName = " WhyUs ", title = "Why us", description = "w", language = "ar", image = "w.png", isActive = true });
        // A page name outside the allowed set lands on the default page.
        await client.Post($"{b}/save", new { pageName = "hacked", title = "Elsewhere", description = "e", isActive = true });

        var aboutUs = await client.Post($"{b}/list", new { });
        Assert.Equal(new[] { "Who we are", "Elsewhere" }, Rows(aboutUs).Select(r => Str(r, "title")));
        var whyUs = Assert.Single(Rows(await client.Post($"{b}/list", new { pageName = "whyus" })));
        Assert.Equal(("ar", "w.png"), (Str(whyUs, "language"), Str(whyUs, "image")));

        var id = ByTitle(aboutUs, "Who we are").GetProperty("id").GetInt64();
        Assert.Equal("Updated.", Message(await client.Post($"{b}/save", new { id, title = "Who we are 2", description = "d2", isActive = true })));
        Assert.Equal("Status updated.", Message(await client.Post($"{b}/{id}/toggle")));
        var read = Data(await client.Post($"{b}/{id}"));
        Assert.Equal(("Who we are 2", "en", false), (Str(read, "title"), Str(read, "language"), read.GetProperty("isActive").GetBoolean()));
        Assert.Equal("Deleted.", Str(await Delete(client, $"{b}/{id}"), "message"));
        Assert.Equal(new[] { "Elsewhere" }, Rows(await client.Post($"{b}/list", new { })).Select(r => Str(r, "title")));
    }

    [Fact]
    public async Task Blog_post_lands_on_the_blog_page_whatever_page_is_sent()
    {
        var client = await _factory.SignIn();
        const string b = "/api/cms/blog";
        Assert.Equal("Created.", Message(await client.Post($"{b}/save", new { pageName = "aboutus", title = "First post", description = "p", isActive = true })));
        var post = ByTitle(await client.Post($"{b}/list"), "First post");
        Assert.Equal("Blog", Str(post, "pageName"));
        var id = post.GetProperty("id").GetInt64();
        Assert.Equal("Status updated.", Message(await client.Post($"{b}/{id}/toggle")));
        Assert.False(Data(await client.Post($"{b}/{id}")).GetProperty("isActive").GetBoolean());
        Assert.Equal("Deleted.", Str(await Delete(client, $"{b}/{id}"), "message"));
        Assert.Empty(Rows(await client.Post($"{b}/list")));
    }

    [Fact]
    public async Task Latest_news_item_is_saved_read_and_deleted()
    {
        var client = await _factory.SignIn();
        const string b = "/api/cms/latestnews";
        await client.Post($"{b}/save", new { title = "New route", description = "DXB-LHR", image = "n.png", isActive = true });
        var item = ByTitle(await client.Post($"{b}/list"), "New route");
        var id = item.GetProperty("id").GetInt64();
        Assert.Equal(("LatestNews", "n.png"), (Str(Data(await client.Post($"{b}/{id}")), "pageName"), Str(item, "image")));
        Assert.Equal("Deleted.", Str(await Delete(client, $"{b}/{id}"), "message"));
        Assert.Empty(Rows(await client.Post($"{b}/list")));
    }

    [Fact]
    public async Task Cms_admin_page_defaults_to_contact_us_and_lists_by_trimmed_name()
    {
        var client = await _factory.SignIn();
        const string b = "/api/cms/cmsadmin";
        await client.Post($"{b}/save", new { title = "Call us", description = "c", isActive = true });
        await client.Post($"{b}/save", new { pageName = "privacy", title = "Privacy", description = "p", isActive = true });
        var contact = ByTitle(await client.Post($"{b}/list", new { }), "Call us");
        Assert.Equal("contactus", Str(contact, "pageName"));
        var privacy = ByTitle(await client.Post($"{b}/list", new { pageName = "  privacy " }), "Privacy");
        var id = privacy.GetProperty("id").GetInt64();
        Assert.Equal("Status updated.", Message(await client.Post($"{b}/{id}/toggle")));
        Assert.Equal("Deleted.", Str(await Delete(client, $"{b}/{id}"), "message"));
        Assert.Empty(Rows(await client.Post($"{b}/list", new { pageName = "privacy" })));
    }

    [Fact]
    public async Task Cms_page_needs_a_title_and_a_real_id()
    {
        var client = await _factory.SignIn();
        Assert.Equal("Title is required.", Message(await client.Post("/api/cms/aboutus/save", new { title = " " })));
        Assert.Equal("Title is required.", Message(await client.Post("/api/cms/blog/save", new { description = "d" })));
        Assert.Equal("Invalid id.", Message(await client.Post("/api/cms/cmsadmin/0/toggle")));
        Assert.Equal("Nothing toggled.", Message(await client.Post("/api/cms/latestnews/999/toggle")));
        Assert.Equal("Nothing deleted.", Str(await Delete(client, "/api/cms/blog/999"), "message"));
    }

    [Fact]
    public async Task Terms_categories_and_entries_are_saved_listed_toggled_and_deleted()
    {
        var client = await _factory.SignIn();
        const string b = "/api/cms/termsandconditions";
        Assert.Equal("Category created.", Message(await client.Post($"{b}/categories", new { cateagoryName = "Hotels" })));
        var catId = Assert.Single(Rows(await client.Post($"{b}/categories/list")), r => Str(r, "cateagoryName") == "Hotels").GetProperty("id").GetInt32();
        Assert.Equal("Category updated.", Message(await client.Post($"{b}/categories", new { id = catId, cateagoryName = "Hotels+" })));
        Assert.Equal("Status updated.", Message(await client.Post($"{b}/categories/{catId}/toggle")));
        var category = Data(await client.Post($"{b}/categories/{catId}"));
        Assert.Equal(("Hotels+", false), (Str(category, "cateagoryName"), category.GetProperty("isActive").GetBoolean()));
        Assert.Equal("Deleted.", Str(await Delete(client, $"{b}/categories/{catId}"), "message"));
        Assert.Equal(JsonValueKind.Null, Data(await client.Post($"{b}/categories/{catId}")).ValueKind);

        Assert.Equal("Created.", Message(await client.Post($"{b}/entries", new { pageName = "Blog", title = "Refunds", description = "r", isActive = true })));
        var entry = ByTitle(await client.Post($"{b}/entries/list"), "Refunds");
        // The page name is fixed to TermsAndConditions.
        Assert.DoesNotContain(Rows(await client.Post("/api/cms/blog/list")), r => Str(r, "title") == "Refunds");
        var id = entry.GetProperty("id").GetInt64();
        Assert.Equal("Status updated.", Message(await client.Post($"{b}/entries/{id}/toggle")));
        Assert.False(ByTitle(await client.Post($"{b}/entries/list"), "Refunds").GetProperty("isActive").GetBoolean());
        Assert.Equal("Deleted.", Str(await Delete(client, $"{b}/entries/{id}"), "message"));
        Assert.Empty(Rows(await client.Post($"{b}/entries/list")));
    }

    [Fact]
    public async Task Terms_need_a_category_name_an_entry_body_and_a_real_id()
    {
        var client = await _factory.SignIn();
        const string b = "/api/cms/termsandconditions";
        Assert.Equal("Category name is required.", Message(await client.Post($"{b}/categories", new { cateagoryName = "" })));
        Assert.Equal("Title is required.", Message(await client.Post($"{b}/entries", new { description = "d" })));
        Assert.Equal("Invalid id.", Message(await client.Post($"{b}/categories/0/toggle")));
        Assert.Equal("Nothing toggled.", Message(await client.Post($"{b}/entries/999/toggle")));
    }

    [Fact]
    public async Task Login_images_and_banners_are_added_listed_and_deleted()
    {
        var client = await _factory.SignIn();
        const string b = "/api/cms/adminloginimage";
        Assert.Equal("Image added.", Message(await client.Post($"{b}/images", new { imageName = "login1.png" })));
        Assert.Equal("This image is already saved.", Message(await client.Post($"{b}/images", new { imageName = "login1.png" })));
        var image = Assert.Single(Rows(await client.Post($"{b}/images/list")), r => Str(r, "imageName") == "login1.png");
        Assert.Equal("Deleted.", Str(await Delete(client, $"{b}/images/{image.GetProperty("id").GetInt64()}"), "message"));
        Assert.DoesNotContain(Rows(await client.Post($"{b}/images/list")), r => Str(r, "imageName") == "login1.png");

        Assert.Equal("Login banner added.", Message(await client.Post($"{b}/deals", new { homeHeading = "Fly", homeDetail = "Cheap", imageUrl = "f.png" })));
        var deal = Assert.Single(Rows(await client.Post($"{b}/deals/list")), r => Str(r, "homeHeading") == "Fly");
        Assert.Equal(("Cheap", "f.png"), (Str(deal, "homeDetail"), Str(deal, "imageUrl")));
        Assert.Equal("Deleted.", Str(await Delete(client, $"{b}/deals/{deal.GetProperty("id").GetInt64()}"), "message"));
        Assert.DoesNotContain(Rows(await client.Post($"{b}/deals/list")), r => Str(r, "homeHeading") == "Fly");
        Assert.Equal("Image URL is required.", Message(await client.Post($"{b}/deals", new { homeHeading = "Fly", homeDetail = "Cheap" })));
        Assert.Equal("Invalid id.", Str(await Delete(client, $"{b}/images/0"), "message"));
    }

    [Fact]
    public async Task Customer_reviews_are_listed_and_deleted()
    {
        _factory.Database.RunScript("""
            INSERT INTO CustomerReview (FeedbackReviewerId, FeedBackReviewerName, FeedBackReviewerMessage, FeedBackReviewerCountry,
              FeedBackReviewerEmail, FeedBackPhoneNumber, IsActive, Date)
            VALUES (41, 'Sara', 'Great trip', 'AE', 'sara@example.com', '+971500000', 1, '2025-03-04 10:00:00');
            """);
        var client = await _factory.SignIn();
        const string b = "/api/cms/customerreviews";
        var review = Assert.Single(Rows(await client.Post($"{b}/list")), r => r.GetProperty("feedBackReviewerID").GetInt32() == 41);
        Assert.Equal(("Great trip", "sara@example.com"), (Str(review, "feedBackReviewerMessage"), Str(review, "feedBackReviewerEmail")));
        Assert.True(review.GetProperty("feedBackReviewerIsActive").GetBoolean());
        Assert.Equal(new DateTime(2025, 3, 4, 10, 0, 0), review.GetProperty("date").GetDateTime());
        Assert.Equal("Deleted.", Str(await Delete(client, $"{b}/41"), "message"));
        Assert.Equal("Nothing deleted.", Str(await Delete(client, $"{b}/41"), "message"));
        Assert.Equal("Invalid id.", Str(await Delete(client, $"{b}/0"), "message"));
    }

    [Fact]
    public async Task Duaa_is_saved_read_updated_and_deleted()
    {
        var client = await _factory.SignIn();
        const string b = "/api/cms/duaa";
        Assert.Equal("Duaa created.", Message(await client.Post($"{b}/save", new { duaaText = "Bismillah", ranking = 2 })));
        var id = Assert.Single(Rows(await client.Post($"{b}/list")), r => Str(r, "duaaText") == "Bismillah").GetProperty("id").GetInt64();
        Assert.Equal("Duaa updated.", Message(await client.Post($"{b}/save", new { id, duaaText = "Bismillah 2", ranking = 3 })));
        var read = Data(await client.Post($"{b}/{id}"));
        Assert.Equal(("Bismillah 2", 3), (Str(read, "duaaText"), read.GetProperty("ranking").GetInt32()));
        Assert.Equal("Deleted.", Str(await Delete(client, $"{b}/{id}"), "message"));
        Assert.Equal(JsonValueKind.Null, Data(await client.Post($"{b}/{id}")).ValueKind);
    }

    [Fact]
    public async Task Faq_is_saved_read_updated_toggled_and_deleted()
    {
        var client = await _factory.SignIn();
        const string b = "/api/cms/faq";
        Assert.Equal("FAQ created.", Message(await client.Post($"{b}/save", new { faqContentTitle = "Baggage?", faqContentDescription = "23kg", faqContentRank = 1 })));
        var faq = Assert.Single(Rows(await client.Post($"{b}/list")), r => Str(r, "faqContentTitle") == "Baggage?");
        var id = faq.GetProperty("faqContentId").GetInt64();
        Assert.Equal(("en", true), (Str(faq, "faqContentLanguage"), faq.GetProperty("faqContentIsActive").GetBoolean()));
        Assert.Equal("FAQ updated.", Message(await client.Post($"{b}/save", new { faqContentId = id, faqContentTitle = "Baggage?", faqContentDescription = "30kg", faqContentLanguage = "ar" })));
        Assert.Equal("Status updated.", Message(await client.Post($"{b}/{id}/toggle")));
        var read = Data(await client.Post($"{b}/{id}"));
        Assert.Equal(("30kg", "ar", false), (Str(read, "faqContentDescription"), Str(read, "faqContentLanguage"), read.GetProperty("faqContentIsActive").GetBoolean()));
        Assert.Equal("Deleted.", Str(await Delete(client, $"{b}/{id}"), "message"));
        Assert.DoesNotContain(Rows(await client.Post($"{b}/list")), r => r.GetProperty("faqContentId").GetInt64() == id);
    }

    [Fact]
    public async Task Feedback_is_saved_listed_by_language_updated_and_deleted()
    {
        var client = await _factory.SignIn();
        const string b = "/api/cms/feedback";
        Assert.Equal("Review created.", Message(await client.Post($"{b}/save", new { reviewerName = "Ali", reviewerMessage = "Good", reviewerStarRating = 5, designation = "CEO" })));
        await client.Post($"{b}/save", new { reviewerName = "Omar", reviewerMessage = "جيد", feedBackTypId = 2, reviewerStarRating = 4 });
        var english = Assert.Single(Rows(await client.Post($"{b}/list", new { language = 1 })));
        Assert.Equal(("Ali", "CEO", 5), (Str(english, "reviewerName"), Str(english, "designation"), english.GetProperty("reviewerStarRating").GetInt32()));
        Assert.Equal("Omar", Str(Assert.Single(Rows(await client.Post($"{b}/list", new { language = 2 }))), "reviewerName"));
        // A language of 0 or below lists language 1.
        Assert.Equal("Ali", Str(Assert.Single(Rows(await client.Post($"{b}/list", new { language = 0 }))), "reviewerName"));

        var id = english.GetProperty("feedBackID").GetInt32();
        Assert.Equal("Review updated.", Message(await client.Post($"{b}/save", new { feedBackID = id, reviewerName = "Ali B", reviewerMessage = "Better", reviewerStarRating = 3 })));
        Assert.Equal("Better", Str(Assert.Single(Rows(await client.Post($"{b}/list", new { }))), "reviewerMessage"));
        Assert.Equal("Deleted.", Str(await Delete(client, $"{b}/{id}"), "message"));
        Assert.Empty(Rows(await client.Post($"{b}/list", new { })));
        Assert.Equal("Nothing deleted.", Str(await Delete(client, $"{b}/{id}"), "message"));
    }

    [Fact]
    public async Task Home_page_video_is_added_once_listed_and_deleted()
    {
        var client = await _factory.SignIn();
        Assert.Equal("Video added.", Message(await client.Post("/api/cms/homepagevideo/save", new { videoName = "intro.mp4" })));
        Assert.Equal("This video is already saved.", Message(await client.Post("/api/cms/homepagevideo/save", new { videoName = "intro.mp4" })));
        var video = Assert.Single(Rows(await client.Post("/api/cms/homepagevideo/list")));
        Assert.Equal("intro.mp4", Str(video, "videoName"));
        Assert.Equal("Deleted.", Str(await Delete(client, $"/api/cms/homepagevideo/{video.GetProperty("id").GetInt64()}"), "message"));
        Assert.Empty(Rows(await client.Post("/api/cms/homepagevideo/list")));
    }

    [Fact]
    public async Task Image_slide_is_added_trimmed_listed_and_deleted()
    {
        var client = await _factory.SignIn();
        Assert.Equal("Slide added.", Message(await client.Post("/api/cms/imageslides/save", new { imageName = "  slide1.png " })));
        var slide = Assert.Single(Rows(await client.Post("/api/cms/imageslides/list")));
        Assert.Equal("slide1.png", Str(slide, "imageName"));
        Assert.Equal("Deleted.", Str(await Delete(client, $"/api/cms/imageslides/{slide.GetProperty("id").GetInt64()}"), "message"));
        Assert.Empty(Rows(await client.Post("/api/cms/imageslides/list")));
    }

    [Fact]
    public async Task Meta_tags_keep_one_row_a_page_and_are_deleted()
    {
        var client = await _factory.SignIn();
        const string b = "/api/cms/metatags";
        Assert.Equal("Meta tag created.", Message(await client.Post($"{b}/save", new { page = "Home", title = "T", description = "D", keyWords = "k1,k2", footerContent = "f" })));
        var id = Assert.Single(Rows(await client.Post($"{b}/list")), r => Str(r, "page") == "Home").GetProperty("id").GetInt32();
        Assert.Equal("Meta tag updated.", Message(await client.Post($"{b}/save", new { id, page = "Home", title = "T2", description = "D2", keyWords = "k3" })));
        var read = Data(await client.Post($"{b}/{id}"));
        Assert.Equal(("T2", "k3", ""), (Str(read, "title"), Str(read, "keyWords"), Str(read, "footerContent")));
        Assert.Single(Rows(await client.Post($"{b}/list")), r => Str(r, "page") == "Home");
        Assert.Equal("Deleted.", Str(await Delete(client, $"{b}/{id}"), "message"));
        Assert.Equal(JsonValueKind.Null, Data(await client.Post($"{b}/{id}")).ValueKind);
    }

    [Fact]
    public async Task News_room_item_is_saved_read_updated_toggled_and_deleted()
    {
        var client = await _factory.SignIn();
        const string b = "/api/cms/newsroom";
        Assert.Equal("News created.", Message(await client.Post($"{b}/save", new { newsHeading = "Launch", newsDesc = "We launched", isActive = true, newsDate = "2025-05-05T00:00:00", image = "n.png" })));
        var news = Assert.Single(Rows(await client.Post($"{b}/list")), r => Str(r, "newsHeading") == "Launch");
        var id = news.GetProperty("newsID").GetInt64();
        Assert.Equal((1, new DateTime(2025, 5, 5)), (news.GetProperty("language").GetInt32(), news.GetProperty("newsDate").GetDateTime()));
        Assert.Equal("News updated.", Message(await client.Post($"{b}/save", new { newsID = id, newsHeading = "Launch 2", newsDesc = "d", language = 2, isActive = true })));
        Assert.Equal("Status updated.", Message(await client.Post($"{b}/{id}/toggle")));
        var read = Data(await client.Post($"{b}/{id}"));
        Assert.Equal(("Launch 2", 2, false), (Str(read, "newsHeading"), read.GetProperty("language").GetInt32(), read.GetProperty("isActive").GetBoolean()));
        Assert.Equal("Deleted.", Str(await Delete(client, $"{b}/{id}"), "message"));
        Assert.DoesNotContain(Rows(await client.Post($"{b}/list")), r => r.GetProperty("newsID").GetInt64() == id);
    }

    [Fact]
    public async Task Umrah_guide_is_saved_listed_by_location_read_and_deleted()
    {
        var client = await _factory.SignIn();
        const string b = "/api/cms/umrahguide";
        Assert.Equal("Created.", Message(await client.Post($"{b}/save", new { name = "Kaaba", umrahType = "Makkah", latitude = "21.42", arabicName = "الكعبة", isActive = true })));
        await client.Post($"{b}/save", new { name = "Quba Mosque", umrahType = "Madinah", isActive = true });
        // An unknown type is saved as Makkah.
        await client.Post($"{b}/save", new { name = "Corniche", umrahType = "Jeddah" });
        Assert.Equal(new[] { "Kaaba", "Corniche" }, Rows(await client.Post($"{b}/list", new { location = "Makkah" })).Select(r => Str(r, "name")));
        Assert.Equal("Quba Mosque", Str(Assert.Single(Rows(await client.Post($"{b}/list", new { location = "Madinah" }))), "name"));
        // An unknown location lists every guide.
        Assert.Equal(3, Rows(await client.Post($"{b}/list", new { location = "Jeddah" })).Count);

        var kaaba = Assert.Single(Rows(await client.Post($"{b}/list", new { })), r => Str(r, "name") == "Kaaba");
        var id = kaaba.GetProperty("umrahID").GetInt64();
        Assert.Equal(("21.42", "الكعبة"), (Str(kaaba, "latitude"), Str(kaaba, "arabicName")));
        Assert.Equal("Updated.", Message(await client.Post($"{b}/save", new { umrahID = id, name = "Kaaba 2", umrahType = "Makkah" })));
        Assert.Equal("Kaaba 2", Str(Data(await client.Post($"{b}/{id}")), "name"));
        Assert.Equal("Deleted.", Str(await Delete(client, $"{b}/{id}"), "message"));
        Assert.Equal(2, Rows(await client.Post($"{b}/list", new { })).Count);
    }

    [Fact]
    public async Task Content_items_need_their_required_texts_a_valid_rating_and_a_real_id()
    {
        var client = await _factory.SignIn();
        Assert.Equal("Duaa text is required.", Message(await client.Post("/api/cms/duaa/save", new { ranking = 1 })));
        Assert.Equal("Answer (description) is required.", Message(await client.Post("/api/cms/faq/save", new { faqContentTitle = "Q" })));
        Assert.Equal("Star rating must be between 0 and 5.", Message(await client.Post("/api/cms/feedback/save", new { reviewerName = "A", reviewerMessage = "B", reviewerStarRating = 6 })));
        Assert.Equal("Keywords are required.", Message(await client.Post("/api/cms/metatags/save", new { page = "Home", title = "T", description = "D" })));
        Assert.Equal("Description is required.", Message(await client.Post("/api/cms/newsroom/save", new { newsHeading = "H" })));
        Assert.Equal("Name is required.", Message(await client.Post("/api/cms/umrahguide/save", new { umrahType = "Makkah" })));
        Assert.Equal("Video filename / URL is required.", Message(await client.Post("/api/cms/homepagevideo/save", new { })));
        Assert.Equal("Image URL/name is required.", Message(await client.Post("/api/cms/imageslides/save", new { imageName = " " })));
        Assert.Equal("Invalid id.", Message(await client.Post("/api/cms/faq/0/toggle")));
        Assert.Equal("Nothing toggled.", Message(await client.Post("/api/cms/newsroom/999/toggle")));
        Assert.Equal("Invalid id.", Str(await Delete(client, "/api/cms/duaa/0"), "message"));
        Assert.Equal("Nothing deleted.", Str(await Delete(client, "/api/cms/metatags/999"), "message"));
    }
}
