/*
 * Site content: the CMS pages (About Us, Blog, Latest News, CMS admin, terms and conditions),
 * login images and banners, customer reviews, duaa, FAQ, feedback, home page video, image slides,
 * meta tags, news room and Umrah guide saved, read, switched and deleted through the API, and the
 * page-name rules, required fields and id guards they rest on.
 */
using System.Text.Json;

namespace AdminApi.Tests;

public class MarketingContentTests : IClassFixture<AdminApiFactory>
{
    /// <summary>
    /// Every test in the class shares this fixture and its database.
    /// </summary>
    private readonly AdminApiFactory _factory;

    public MarketingContentTests(AdminApiFactory factory) => _factory = factory;

    /// <summary>
    /// Returns the single row with the given title. The test fails if no row or more than one row
    /// matches, so titles must be unique within each list.
    /// </summary>
    private static JsonElement ByTitle(JsonElement list, string title) => Assert.Single(list.Rows(), r => r.Str("title") == title);

    [Fact]
    public async Task About_us_item_is_saved_on_its_page_read_toggled_and_deleted()
    {
        var client = await _factory.SignIn();
        const string b = "/api/cms/aboutus";
        // The About Us route reports five page names.
        Assert.Equal(5, (await client.Post($"{b}/pages")).Rows().Count);
        // No pageName is sent, so the item lands on the default page.
        Assert.Equal("Created.", (await client.Post($"{b}/save", new { title = "Who we are", description = "d", isActive = true })).DataMessage());
        // The page name is padded and mixed-case. The list below still finds the item with
        // "whyus", so padding and case do not keep it off that page.
        await client.Post($"{b}/save", new { pageName = " WhyUs ", title = "Why us", description = "w", language = "ar", image = "w.png", isActive = true });
        // A page name outside the allowed set lands on the default page.
        await client.Post($"{b}/save", new { pageName = "hacked", title = "Elsewhere", description = "e", isActive = true });

        // An empty body lists the default page.
        var aboutUs = await client.Post($"{b}/list", new { });
        // The sequence comparison also checks order: the two default-page items come back in the
        // order they were saved, and the Why Us item is not among them.
        Assert.Equal(new[] { "Who we are", "Elsewhere" }, aboutUs.Rows().Select(r => r.Str("title")));
        var whyUs = Assert.Single((await client.Post($"{b}/list", new { pageName = "whyus" })).Rows());
        // The language and image that were sent are stored with the item.
        Assert.Equal(("ar", "w.png"), (whyUs.Str("language"), whyUs.Str("image")));

        var id = ByTitle(aboutUs, "Who we are").GetProperty("id").GetInt64();
        // The update leaves out pageName and language. The item stays on the default page, and its
        // language reads back as "en".
        Assert.Equal("Updated.", (await client.Post($"{b}/save", new { id, title = "Who we are 2", description = "d2", isActive = true })).DataMessage());
        Assert.Equal("Status updated.", (await client.Post($"{b}/{id}/toggle")).DataMessage());
        var read = (await client.Post($"{b}/{id}")).Data();
        Assert.Equal(("Who we are 2", "en", false), (read.Str("title"), read.Str("language"), read.GetProperty("isActive").GetBoolean()));
        Assert.Equal("Deleted.", (await client.Delete($"{b}/{id}")).DataMessage());
        // After the delete, only the item saved with the unknown page name remains on the default
        // page.
        Assert.Equal(new[] { "Elsewhere" }, (await client.Post($"{b}/list", new { })).Rows().Select(r => r.Str("title")));
    }

    [Fact]
    public async Task Blog_post_lands_on_the_blog_page_whatever_page_is_sent()
    {
        var client = await _factory.SignIn();
        const string b = "/api/cms/blog";
        // The sent pageName "aboutus" is ignored, because blog saves always go to the Blog page.
        Assert.Equal("Created.", (await client.Post($"{b}/save", new { pageName = "aboutus", title = "First post", description = "p", isActive = true })).DataMessage());
        var post = ByTitle(await client.Post($"{b}/list"), "First post");
        Assert.Equal("Blog", post.Str("pageName"));
        var id = post.GetProperty("id").GetInt64();
        Assert.Equal("Status updated.", (await client.Post($"{b}/{id}/toggle")).DataMessage());
        Assert.False((await client.Post($"{b}/{id}")).Data().GetProperty("isActive").GetBoolean());
        Assert.Equal("Deleted.", (await client.Delete($"{b}/{id}")).DataMessage());
        // The Blog list is empty after the delete, which means no other blog post exists in this
        // database.
        Assert.Empty((await client.Post($"{b}/list")).Rows());
    }

    [Fact]
    public async Task Latest_news_item_is_saved_read_and_deleted()
    {
        var client = await _factory.SignIn();
        const string b = "/api/cms/latestnews";
        await client.Post($"{b}/save", new { title = "New route", description = "DXB-LHR", image = "n.png", isActive = true });
        var item = ByTitle(await client.Post($"{b}/list"), "New route");
        var id = item.GetProperty("id").GetInt64();
        // pageName is taken from the single-item read and image from the list row, so both read
        // paths are checked.
        Assert.Equal(("LatestNews", "n.png"), ((await client.Post($"{b}/{id}")).Data().Str("pageName"), item.Str("image")));
        Assert.Equal("Deleted.", (await client.Delete($"{b}/{id}")).DataMessage());
        Assert.Empty((await client.Post($"{b}/list")).Rows());
    }

    [Fact]
    public async Task Cms_admin_page_defaults_to_contact_us_and_lists_by_trimmed_name()
    {
        var client = await _factory.SignIn();
        const string b = "/api/cms/cmsadmin";
        // No pageName is sent, so the item goes to contactus.
        await client.Post($"{b}/save", new { title = "Call us", description = "c", isActive = true });
        await client.Post($"{b}/save", new { pageName = "privacy", title = "Privacy", description = "p", isActive = true });
        var contact = ByTitle(await client.Post($"{b}/list", new { }), "Call us");
        Assert.Equal("contactus", contact.Str("pageName"));
        // The padded query is trimmed before it is matched, so it finds the privacy page.
        var privacy = ByTitle(await client.Post($"{b}/list", new { pageName = "  privacy " }), "Privacy");
        var id = privacy.GetProperty("id").GetInt64();
        Assert.Equal("Status updated.", (await client.Post($"{b}/{id}/toggle")).DataMessage());
        Assert.Equal("Deleted.", (await client.Delete($"{b}/{id}")).DataMessage());
        // The privacy list is empty after the delete. If "privacy" had been mapped to contactus,
        // "Call us" would appear here, so "privacy" is kept as a page of its own.
        Assert.Empty((await client.Post($"{b}/list", new { pageName = "privacy" })).Rows());
        // A hyphenated page name is accepted as well, and listing by the same name finds the item.
        await client.Post($"{b}/save", new { pageName = "refund-policy", title = "Refunds", description = "r", isActive = true });
        ByTitle(await client.Post($"{b}/list", new { pageName = "refund-policy" }), "Refunds");
    }

    [Fact]
    public async Task Cms_page_needs_a_title_and_a_real_id()
    {
        var client = await _factory.SignIn();
        // A title made only of a space is rejected just like a missing title.
        Assert.Equal("Title is required.", (await client.Post("/api/cms/aboutus/save", new { title = " " })).DataMessage());
        Assert.Equal("Title is required.", (await client.Post("/api/cms/blog/save", new { description = "d" })).DataMessage());
        // Id 0 is rejected before any lookup.
        Assert.Equal("Invalid id.", (await client.Post("/api/cms/cmsadmin/0/toggle")).DataMessage());
        Assert.Equal("Nothing toggled.", (await client.Post("/api/cms/latestnews/999/toggle")).DataMessage());
        // A positive id with no row reports "Nothing deleted." instead of "Invalid id.".
        Assert.Equal("Nothing deleted.", (await client.Delete("/api/cms/blog/999")).DataMessage());
    }

    [Fact]
    public async Task Terms_categories_and_entries_are_saved_listed_toggled_and_deleted()
    {
        var client = await _factory.SignIn();
        const string b = "/api/cms/termsandconditions";
        // The category create answers "Category created.", a message of its own, distinct from the
        // entry messages.
        Assert.Equal("Category created.", (await client.Post($"{b}/categories", new { cateagoryName = "Hotels" })).DataMessage());
        // Category ids are read as Int32 here, while the other CMS items use Int64 ids.
        var catId = Assert.Single((await client.Post($"{b}/categories/list")).Rows(), r => r.Str("cateagoryName") == "Hotels").GetProperty("id").GetInt32();
        // Sending id switches the category save to an update.
        Assert.Equal("Category updated.", (await client.Post($"{b}/categories", new { id = catId, cateagoryName = "Hotels+" })).DataMessage());
        Assert.Equal("Status updated.", (await client.Post($"{b}/categories/{catId}/toggle")).DataMessage());
        var category = (await client.Post($"{b}/categories/{catId}")).Data();
        Assert.Equal(("Hotels+", false), (category.Str("cateagoryName"), category.GetProperty("isActive").GetBoolean()));
        Assert.Equal("Deleted.", (await client.Delete($"{b}/categories/{catId}")).DataMessage());
        // Reading the deleted category returns null data.
        Assert.Equal(JsonValueKind.Null, (await client.Post($"{b}/categories/{catId}")).Data().ValueKind);

        Assert.Equal("Created.", (await client.Post($"{b}/entries", new { pageName = "Blog", title = "Refunds", description = "r", isActive = true })).DataMessage());
        // The API saves entries without a category; one the site set shows its category's name.
        _factory.Database.RunScript("INSERT INTO TermsCateagory (Id, CateagoryName) VALUES (90, 'Refund rules'); UPDATE CmsDetails SET Category = '90' WHERE Title = 'Refunds';");
        var entry = ByTitle(await client.Post($"{b}/entries/list"), "Refunds");
        // Worked example: the Category column holds the text '90', and the list returns it as
        // catId 90 together with the name from TermsCateagory row 90.
        Assert.Equal((90, "Refund rules"), (entry.GetProperty("catId").GetInt32(), entry.Str("cateagoryName")));
        // The page name is fixed to TermsAndConditions.
        Assert.DoesNotContain((await client.Post("/api/cms/blog/list")).Rows(), r => r.Str("title") == "Refunds");
        var id = entry.GetProperty("id").GetInt64();
        Assert.Equal("Status updated.", (await client.Post($"{b}/entries/{id}/toggle")).DataMessage());
        // The toggle switched the new entry off, and the list still includes inactive entries.
        Assert.False(ByTitle(await client.Post($"{b}/entries/list"), "Refunds").GetProperty("isActive").GetBoolean());
        Assert.Equal("Deleted.", (await client.Delete($"{b}/entries/{id}")).DataMessage());
        // The entries list is empty after the delete, so no other terms entry exists in this
        // database.
        Assert.Empty((await client.Post($"{b}/entries/list")).Rows());
    }

    [Fact]
    public async Task Terms_need_a_category_name_an_entry_body_and_a_real_id()
    {
        var client = await _factory.SignIn();
        const string b = "/api/cms/termsandconditions";
        Assert.Equal("Category name is required.", (await client.Post($"{b}/categories", new { cateagoryName = "" })).DataMessage());
        Assert.Equal("Title is required.", (await client.Post($"{b}/entries", new { description = "d" })).DataMessage());
        Assert.Equal("Invalid id.", (await client.Post($"{b}/categories/0/toggle")).DataMessage());
        Assert.Equal("Nothing toggled.", (await client.Post($"{b}/entries/999/toggle")).DataMessage());
    }

    [Fact]
    public async Task Login_images_and_banners_are_added_listed_and_deleted()
    {
        var client = await _factory.SignIn();
        const string b = "/api/cms/adminloginimage";
        Assert.Equal("Image added.", (await client.Post($"{b}/images", new { imageName = "login1.png" })).DataMessage());
        // Posting the same image name a second time is refused rather than stored twice.
        Assert.Equal("This image is already saved.", (await client.Post($"{b}/images", new { imageName = "login1.png" })).DataMessage());
        var image = Assert.Single((await client.Post($"{b}/images/list")).Rows(), r => r.Str("imageName") == "login1.png");
        // Images are deleted by the id found in the list row.
        Assert.Equal("Deleted.", (await client.Delete($"{b}/images/{image.GetProperty("id").GetInt64()}")).DataMessage());
        Assert.DoesNotContain((await client.Post($"{b}/images/list")).Rows(), r => r.Str("imageName") == "login1.png");

        Assert.Equal("Login banner added.", (await client.Post($"{b}/deals", new { homeHeading = "Fly", homeDetail = "Cheap", imageUrl = "f.png" })).DataMessage());
        var deal = Assert.Single((await client.Post($"{b}/deals/list")).Rows(), r => r.Str("homeHeading") == "Fly");
        Assert.Equal(("Cheap", "f.png"), (deal.Str("homeDetail"), deal.Str("imageUrl")));
        Assert.Equal("Deleted.", (await client.Delete($"{b}/deals/{deal.GetProperty("id").GetInt64()}")).DataMessage());
        Assert.DoesNotContain((await client.Post($"{b}/deals/list")).Rows(), r => r.Str("homeHeading") == "Fly");
        // A banner needs an image URL, even when the heading and the detail are present.
        Assert.Equal("Image URL is required.", (await client.Post($"{b}/deals", new { homeHeading = "Fly", homeDetail = "Cheap" })).DataMessage());
        // Id 0 is rejected on delete.
        Assert.Equal("Invalid id.", (await client.Delete($"{b}/images/0")).DataMessage());
    }

    [Fact]
    public async Task Customer_reviews_are_listed_and_deleted()
    {
        // Reviews are added directly through SQL, because no save route is used for them.
        _factory.Database.RunScript("""
            INSERT INTO CustomerReview (FeedbackReviewerId, FeedBackReviewerName, FeedBackReviewerMessage, FeedBackReviewerCountry,
              FeedBackReviewerEmail, FeedBackPhoneNumber, IsActive, Date)
            VALUES (41, 'Sara', 'Great trip', 'AE', 'sara@example.com', '+971500000', 1, '2025-03-04 10:00:00');
            """);
        var client = await _factory.SignIn();
        const string b = "/api/cms/customerreviews";
        // Rows carry the seeded FeedbackReviewerId as feedBackReviewerID, so the review is found
        // by 41.
        var review = Assert.Single((await client.Post($"{b}/list")).Rows(), r => r.GetProperty("feedBackReviewerID").GetInt32() == 41);
        Assert.Equal(("Great trip", "sara@example.com"), (review.Str("feedBackReviewerMessage"), review.Str("feedBackReviewerEmail")));
        // The seeded IsActive value 1 reads back as true.
        Assert.True(review.GetProperty("feedBackReviewerIsActive").GetBoolean());
        // The time of day from the seeded date text is kept.
        Assert.Equal(new DateTime(2025, 3, 4, 10, 0, 0), review.GetProperty("date").GetDateTime());
        // The delete uses reviewer id 41. The second delete finds nothing and says so.
        Assert.Equal("Deleted.", (await client.Delete($"{b}/41")).DataMessage());
        Assert.Equal("Nothing deleted.", (await client.Delete($"{b}/41")).DataMessage());
        // Id 0 is rejected before any delete.
        Assert.Equal("Invalid id.", (await client.Delete($"{b}/0")).DataMessage());
    }

    [Fact]
    public async Task Duaa_is_saved_read_updated_and_deleted()
    {
        var client = await _factory.SignIn();
        const string b = "/api/cms/duaa";
        // A duaa without an id is created.
        Assert.Equal("Duaa created.", (await client.Post($"{b}/save", new { duaaText = "Bismillah", ranking = 2 })).DataMessage());
        var id = Assert.Single((await client.Post($"{b}/list")).Rows(), r => r.Str("duaaText") == "Bismillah").GetProperty("id").GetInt64();
        // An id in the body switches the save to an update of both the text and the ranking.
        Assert.Equal("Duaa updated.", (await client.Post($"{b}/save", new { id, duaaText = "Bismillah 2", ranking = 3 })).DataMessage());
        var read = (await client.Post($"{b}/{id}")).Data();
        Assert.Equal(("Bismillah 2", 3), (read.Str("duaaText"), read.GetProperty("ranking").GetInt32()));
        Assert.Equal("Deleted.", (await client.Delete($"{b}/{id}")).DataMessage());
        // Reading a deleted duaa returns null data.
        Assert.Equal(JsonValueKind.Null, (await client.Post($"{b}/{id}")).Data().ValueKind);
    }

    [Fact]
    public async Task Faq_is_saved_read_updated_toggled_and_deleted()
    {
        var client = await _factory.SignIn();
        const string b = "/api/cms/faq";
        // Neither a language nor an active flag is sent with this FAQ.
        Assert.Equal("FAQ created.", (await client.Post($"{b}/save", new { faqContentTitle = "Baggage?", faqContentDescription = "23kg", faqContentRank = 1 })).DataMessage());
        var faq = Assert.Single((await client.Post($"{b}/list")).Rows(), r => r.Str("faqContentTitle") == "Baggage?");
        var id = faq.GetProperty("faqContentId").GetInt64();
        // The FAQ defaults to "en" and starts active.
        Assert.Equal(("en", true), (faq.Str("faqContentLanguage"), faq.GetProperty("faqContentIsActive").GetBoolean()));
        // The update by faqContentId sets the language to "ar". The rank is not sent.
        Assert.Equal("FAQ updated.", (await client.Post($"{b}/save", new { faqContentId = id, faqContentTitle = "Baggage?", faqContentDescription = "30kg", faqContentLanguage = "ar" })).DataMessage());
        Assert.Equal("Status updated.", (await client.Post($"{b}/{id}/toggle")).DataMessage());
        var read = (await client.Post($"{b}/{id}")).Data();
        // The description and language come from the update, and the active flag comes from the
        // toggle.
        Assert.Equal(("30kg", "ar", false), (read.Str("faqContentDescription"), read.Str("faqContentLanguage"), read.GetProperty("faqContentIsActive").GetBoolean()));
        Assert.Equal("Deleted.", (await client.Delete($"{b}/{id}")).DataMessage());
        Assert.DoesNotContain((await client.Post($"{b}/list")).Rows(), r => r.GetProperty("faqContentId").GetInt64() == id);
    }

    [Fact]
    public async Task Feedback_is_saved_listed_by_language_updated_and_deleted()
    {
        var client = await _factory.SignIn();
        const string b = "/api/cms/feedback";
        // No feedBackTypId is sent, so the review belongs to language 1.
        Assert.Equal("Review created.", (await client.Post($"{b}/save", new { reviewerName = "Ali", reviewerMessage = "Good", reviewerStarRating = 5, designation = "CEO" })).DataMessage());
        // feedBackTypId 2 puts this review in the language 2 list.
        await client.Post($"{b}/save", new { reviewerName = "Omar", reviewerMessage = "جيد", feedBackTypId = 2, reviewerStarRating = 4 });
        // The language filter matches the feedback type. Single requires Ali's review to be the
        // only one in language 1.
        var english = Assert.Single((await client.Post($"{b}/list", new { language = 1 })).Rows());
        Assert.Equal(("Ali", "CEO", 5), (english.Str("reviewerName"), english.Str("designation"), english.GetProperty("reviewerStarRating").GetInt32()));
        Assert.Equal("Omar", Assert.Single((await client.Post($"{b}/list", new { language = 2 })).Rows()).Str("reviewerName"));
        // A language of 0 or below lists language 1.
        Assert.Equal("Ali", Assert.Single((await client.Post($"{b}/list", new { language = 0 })).Rows()).Str("reviewerName"));

        var id = english.GetProperty("feedBackID").GetInt32();
        Assert.Equal("Review updated.", (await client.Post($"{b}/save", new { feedBackID = id, reviewerName = "Ali B", reviewerMessage = "Better", reviewerStarRating = 3 })).DataMessage());
        // An empty body lists language 1, so only the updated review appears and Omar's does not.
        Assert.Equal("Better", Assert.Single((await client.Post($"{b}/list", new { })).Rows()).Str("reviewerMessage"));
        Assert.Equal("Deleted.", (await client.Delete($"{b}/{id}")).DataMessage());
        // Omar's review still exists in language 2, yet the default list is empty, which confirms
        // the default is language 1.
        Assert.Empty((await client.Post($"{b}/list", new { })).Rows());
        // Deleting the same id again reports "Nothing deleted.".
        Assert.Equal("Nothing deleted.", (await client.Delete($"{b}/{id}")).DataMessage());
    }

    [Fact]
    public async Task Home_page_video_is_added_once_listed_and_deleted()
    {
        var client = await _factory.SignIn();
        Assert.Equal("Video added.", (await client.Post("/api/cms/homepagevideo/save", new { videoName = "intro.mp4" })).DataMessage());
        // The same video name is refused the second time.
        Assert.Equal("This video is already saved.", (await client.Post("/api/cms/homepagevideo/save", new { videoName = "intro.mp4" })).DataMessage());
        // Single shows that the refused second save did not add a row.
        var video = Assert.Single((await client.Post("/api/cms/homepagevideo/list")).Rows());
        Assert.Equal("intro.mp4", video.Str("videoName"));
        Assert.Equal("Deleted.", (await client.Delete($"/api/cms/homepagevideo/{video.GetProperty("id").GetInt64()}")).DataMessage());
        Assert.Empty((await client.Post("/api/cms/homepagevideo/list")).Rows());
    }

    [Fact]
    public async Task Image_slide_is_added_trimmed_listed_and_deleted()
    {
        var client = await _factory.SignIn();
        // The name is sent with spaces around it.
        Assert.Equal("Slide added.", (await client.Post("/api/cms/imageslides/save", new { imageName = "  slide1.png " })).DataMessage());
        var slide = Assert.Single((await client.Post("/api/cms/imageslides/list")).Rows());
        // The stored name has those spaces trimmed.
        Assert.Equal("slide1.png", slide.Str("imageName"));
        Assert.Equal("Deleted.", (await client.Delete($"/api/cms/imageslides/{slide.GetProperty("id").GetInt64()}")).DataMessage());
        Assert.Empty((await client.Post("/api/cms/imageslides/list")).Rows());
    }

    [Fact]
    public async Task Meta_tags_keep_one_row_a_page_and_are_deleted()
    {
        var client = await _factory.SignIn();
        const string b = "/api/cms/metatags";
        Assert.Equal("Meta tag created.", (await client.Post($"{b}/save", new { page = "Home", title = "T", description = "D", keyWords = "k1,k2", footerContent = "f" })).DataMessage());
        var id = Assert.Single((await client.Post($"{b}/list")).Rows(), r => r.Str("page") == "Home").GetProperty("id").GetInt32();
        // The update by id leaves out footerContent.
        Assert.Equal("Meta tag updated.", (await client.Post($"{b}/save", new { id, page = "Home", title = "T2", description = "D2", keyWords = "k3" })).DataMessage());
        var read = (await client.Post($"{b}/{id}")).Data();
        // footerContent reads "" after the update, so a field left out replaces the earlier "f"
        // instead of keeping it.
        Assert.Equal(("T2", "k3", ""), (read.Str("title"), read.Str("keyWords"), read.Str("footerContent")));
        // The update did not add a second Home row.
        Assert.Single((await client.Post($"{b}/list")).Rows(), r => r.Str("page") == "Home");
        Assert.Equal("Deleted.", (await client.Delete($"{b}/{id}")).DataMessage());
        Assert.Equal(JsonValueKind.Null, (await client.Post($"{b}/{id}")).Data().ValueKind);
    }

    [Fact]
    public async Task News_room_item_is_saved_read_updated_toggled_and_deleted()
    {
        var client = await _factory.SignIn();
        const string b = "/api/cms/newsroom";
        // No language is sent with this news item.
        Assert.Equal("News created.", (await client.Post($"{b}/save", new { newsHeading = "Launch", newsDesc = "We launched", isActive = true, newsDate = "2025-05-05T00:00:00", image = "n.png" })).DataMessage());
        var news = Assert.Single((await client.Post($"{b}/list")).Rows(), r => r.Str("newsHeading") == "Launch");
        var id = news.GetProperty("newsID").GetInt64();
        // Language defaults to 1, and the news date keeps midnight.
        Assert.Equal((1, new DateTime(2025, 5, 5)), (news.GetProperty("language").GetInt32(), news.GetProperty("newsDate").GetDateTime()));
        // The update by newsID sets the language to 2.
        Assert.Equal("News updated.", (await client.Post($"{b}/save", new { newsID = id, newsHeading = "Launch 2", newsDesc = "d", language = 2, isActive = true })).DataMessage());
        Assert.Equal("Status updated.", (await client.Post($"{b}/{id}/toggle")).DataMessage());
        var read = (await client.Post($"{b}/{id}")).Data();
        Assert.Equal(("Launch 2", 2, false), (read.Str("newsHeading"), read.GetProperty("language").GetInt32(), read.GetProperty("isActive").GetBoolean()));
        Assert.Equal("Deleted.", (await client.Delete($"{b}/{id}")).DataMessage());
        Assert.DoesNotContain((await client.Post($"{b}/list")).Rows(), r => r.GetProperty("newsID").GetInt64() == id);
    }

    [Fact]
    public async Task Umrah_guide_is_saved_listed_by_location_read_and_deleted()
    {
        var client = await _factory.SignIn();
        const string b = "/api/cms/umrahguide";
        // The latitude is sent as text and comes back as the same text.
        Assert.Equal("Created.", (await client.Post($"{b}/save", new { name = "Kaaba", umrahType = "Makkah", latitude = "21.42", arabicName = "الكعبة", isActive = true })).DataMessage());
        await client.Post($"{b}/save", new { name = "Quba Mosque", umrahType = "Madinah", isActive = true });
        // An unknown type is saved as Makkah.
        await client.Post($"{b}/save", new { name = "Corniche", umrahType = "Jeddah" });
        // Order is checked: the Jeddah guide, stored as Makkah, comes after Kaaba in the Makkah
        // list.
        Assert.Equal(new[] { "Kaaba", "Corniche" }, (await client.Post($"{b}/list", new { location = "Makkah" })).Rows().Select(r => r.Str("name")));
        Assert.Equal("Quba Mosque", Assert.Single((await client.Post($"{b}/list", new { location = "Madinah" })).Rows()).Str("name"));
        // An unknown location lists every guide.
        Assert.Equal(3, (await client.Post($"{b}/list", new { location = "Jeddah" })).Rows().Count);

        // An empty body lists every guide, so Kaaba is picked out by name.
        var kaaba = Assert.Single((await client.Post($"{b}/list", new { })).Rows(), r => r.Str("name") == "Kaaba");
        var id = kaaba.GetProperty("umrahID").GetInt64();
        Assert.Equal(("21.42", "الكعبة"), (kaaba.Str("latitude"), kaaba.Str("arabicName")));
        // The update by umrahID renames the guide and keeps its type as Makkah.
        Assert.Equal("Updated.", (await client.Post($"{b}/save", new { umrahID = id, name = "Kaaba 2", umrahType = "Makkah" })).DataMessage());
        Assert.Equal("Kaaba 2", (await client.Post($"{b}/{id}")).Data().Str("name"));
        Assert.Equal("Deleted.", (await client.Delete($"{b}/{id}")).DataMessage());
        // Quba Mosque and Corniche remain after the delete.
        Assert.Equal(2, (await client.Post($"{b}/list", new { })).Rows().Count);
    }

    [Fact]
    public async Task Content_items_need_their_required_texts_a_valid_rating_and_a_real_id()
    {
        var client = await _factory.SignIn();
        Assert.Equal("Duaa text is required.", (await client.Post("/api/cms/duaa/save", new { ranking = 1 })).DataMessage());
        Assert.Equal("Answer (description) is required.", (await client.Post("/api/cms/faq/save", new { faqContentTitle = "Q" })).DataMessage());
        // Worked example: a rating of 6 is above the allowed range of 0 to 5, so the save is
        // refused.
        Assert.Equal("Star rating must be between 0 and 5.", (await client.Post("/api/cms/feedback/save", new { reviewerName = "A", reviewerMessage = "B", reviewerStarRating = 6 })).DataMessage());
        // Keywords are checked even when the page, title and description are all present.
        Assert.Equal("Keywords are required.", (await client.Post("/api/cms/metatags/save", new { page = "Home", title = "T", description = "D" })).DataMessage());
        Assert.Equal("Description is required.", (await client.Post("/api/cms/newsroom/save", new { newsHeading = "H" })).DataMessage());
        Assert.Equal("Name is required.", (await client.Post("/api/cms/umrahguide/save", new { umrahType = "Makkah" })).DataMessage());
        Assert.Equal("Video filename / URL is required.", (await client.Post("/api/cms/homepagevideo/save", new { })).DataMessage());
        // A name made only of a space counts as missing.
        Assert.Equal("Image URL/name is required.", (await client.Post("/api/cms/imageslides/save", new { imageName = " " })).DataMessage());
        Assert.Equal("Invalid id.", (await client.Post("/api/cms/faq/0/toggle")).DataMessage());
        // A positive id that matches no row reports "Nothing toggled.".
        Assert.Equal("Nothing toggled.", (await client.Post("/api/cms/newsroom/999/toggle")).DataMessage());
        Assert.Equal("Invalid id.", (await client.Delete("/api/cms/duaa/0")).DataMessage());
        // A positive id that matches no row reports "Nothing deleted.".
        Assert.Equal("Nothing deleted.", (await client.Delete("/api/cms/metatags/999")).DataMessage());
    }
}
