/*
 * CRM: B2B dashboard notifications, the chat switch, newsletter subscribers, push notifications
 * and their history, SMS and WhatsApp charge settings saved, read, switched and deleted through
 * the API, and the required fields, charge checks and id guards they rest on.
 */
using System.Text.Json;

namespace AdminApi.Tests;

public class MarketingCrmTests : IClassFixture<AdminApiFactory>
{
    private readonly AdminApiFactory _factory;

    public MarketingCrmTests(AdminApiFactory factory)
    {
        _factory = factory;
        // Seeds the lookup rows that the list endpoints join names from: branch 1, agencies 3 and
        // 22, agency type 2, and a transaction type whose TransactionTypeId is 3 while its Id is
        // 1. xUnit builds a new class instance for each test, so this runs before every test, and
        // INSERT OR IGNORE skips rows whose key already exists instead of failing on the rerun.
        _factory.Database.RunScript("""
            INSERT OR IGNORE INTO IATABranches (IATABranchId, BranchName) VALUES (1, 'Kuwait Main');
            INSERT OR IGNORE INTO AgencyDetails (AgencyId, AgencyName) VALUES (3, 'Blue Sky Travel'), (22, 'Desert Tours');
            INSERT OR IGNORE INTO AgencyTypes (AgencyTypeId, AgencyTypeName) VALUES (2, 'Affiliate');
            INSERT OR IGNORE INTO TransactionType (Id, TransactionTypeId, TransactionType) VALUES (1, 3, 'Hotel');
            """);
    }

    [Fact]
    public async Task B2b_dashboard_notification_is_saved_read_updated_toggled_and_deleted()
    {
        var client = await _factory.SignIn();
        const string b = "/api/cms/b2bdashboardnotification";
        // A save without dashBoardNotificationId creates a row. The id is not returned, so the
        // next step finds the row by name in the list.
        Assert.Equal("Notification created.", (await client.Post($"{b}/save", new
        {
            branchId = 1, agencyType = 2, agencyId = 3, dashBoardNtfnTypeId = 4, name = "Maintenance", nameAr = "صيانة",
            description = "Down at 2am", priority = 1, notificationFromDate = "2025-01-01T00:00:00", notificationToDate = "2025-02-01T00:00:00"
        })).DataMessage());
        // Assert.Single with a predicate fails on zero or several matches, so this relies on only
        // one notification named "Maintenance" existing when the list is read.
        var row = Assert.Single((await client.Post($"{b}/list", new { })).Rows(), r => r.Str("name") == "Maintenance");
        var id = row.GetProperty("dashBoardNotificationId").GetInt64();
        // isActive comes back true although the save never sent it, so a new notification starts
        // active.
        Assert.Equal((4, "صيانة", true), (row.GetProperty("dashBoardNtfnTypeId").GetInt32(), row.Str("nameAr"), row.GetProperty("isActive").GetBoolean()));
        Assert.Equal(new DateTime(2025, 2, 1), row.GetProperty("notificationToDate").GetDateTime());
        // The three names come from the seeded lookups through branchId 1, agencyType 2 and
        // agencyId 3, which proves the list joins them.
        Assert.Equal(("Kuwait Main", "Affiliate", "Blue Sky Travel"), (row.Str("branchName"), row.Str("agencyTypeName"), row.Str("agencyName")));

        // The update sends only the id, name, description and priority; the read below checks only
        // that the description changed.
        Assert.Equal("Notification updated.", (await client.Post($"{b}/save", new { dashBoardNotificationId = id, name = "Maintenance 2", description = "Down at 3am", priority = 2 })).DataMessage());
        Assert.Equal("Down at 3am", (await client.Post($"{b}/{id}")).Data().Str("description"));
        // Toggle takes no body and turns the active notification inactive. Both the onlyActive
        // filter and the direct read then confirm isActive is false.
        Assert.Equal("Status updated.", (await client.Post($"{b}/{id}/toggle")).DataMessage());
        Assert.DoesNotContain((await client.Post($"{b}/list", new { onlyActive = true })).Rows(), r => r.GetProperty("dashBoardNotificationId").GetInt64() == id);
        Assert.False((await client.Post($"{b}/{id}")).Data().GetProperty("isActive").GetBoolean());
        Assert.Equal("Deleted.", (await client.Delete($"{b}/{id}")).DataMessage());
        // Reading a deleted id still returns a response, but its data is JSON null rather than an
        // error.
        Assert.Equal(JsonValueKind.Null, (await client.Post($"{b}/{id}")).Data().ValueKind);
        // A second delete of the same id reports "Nothing deleted." instead of failing.
        Assert.Equal("Nothing deleted.", (await client.Delete($"{b}/{id}")).DataMessage());
    }

    [Fact]
    public async Task Chat_setting_is_switched_on_and_off()
    {
        var client = await _factory.SignIn();
        Assert.Equal("Chat enabled.", (await client.Post("/api/admin/chatsettings/save", new { enabled = true })).DataMessage());
        Assert.True((await client.Post("/api/admin/chatsettings")).Data().GetProperty("chatEnabled").GetBoolean());
        // An empty body turns chat off, so a missing enabled flag counts as false.
        Assert.Equal("Chat disabled.", (await client.Post("/api/admin/chatsettings/save", new { })).DataMessage());
        Assert.False((await client.Post("/api/admin/chatsettings")).Data().GetProperty("chatEnabled").GetBoolean());
    }

    [Fact]
    public async Task Newsletter_subscribers_are_listed()
    {
        // The subscriber is inserted straight into the table because this test only covers
        // listing. The stored text date must come back as 2025-02-01 09:00.
        _factory.Database.RunScript("""
            INSERT INTO NewsLetterSubscribers (email, newsType, date) VALUES ('ann@example.com', 'Deals', '2025-02-01 09:00:00');
            """);
        var client = await _factory.SignIn();
        var row = Assert.Single((await client.Post("/api/cms/newslettersubscribers/list")).Rows(), r => r.Str("email") == "ann@example.com");
        Assert.Equal(("Deals", new DateTime(2025, 2, 1, 9, 0, 0)), (row.Str("newsType"), row.GetProperty("date").GetDateTime()));
    }

    [Fact]
    public async Task Push_notification_is_saved_updated_toggled_and_its_history_cleared()
    {
        var client = await _factory.SignIn();
        const string b = "/api/pushnotification";
        // The Guid makes the content unique, so Assert.Single below matches only this test's row
        // even if the database holds rows from earlier runs.
        var content = "Fares drop " + Guid.NewGuid();
        var saved = await client.Post($"{b}/save", new { property = 1, culture = "en", notificationContent = content, hour = 9, minute = 30 });
        Assert.True(saved.Success());
        var row = Assert.Single((await client.Post($"{b}/list")).Rows(), r => r.Str("notificationContent") == content);
        var id = row.GetProperty("notificationId").GetInt64();
        // The save message carries the new id, which the test can only check after reading the id
        // back from the list.
        Assert.Equal($"Saved (id={id})", saved.Message());
        // createdBy is returned as the string "1" although the save never sent it, and minute 30
        // is stored as given.
        Assert.Equal(("1", true, 30), (row.Str("createdBy"), row.GetProperty("isActive").GetBoolean(), row.GetProperty("minute").GetInt32()));

        // The update result is not asserted. Its effect is checked through the read below, after
        // the toggle.
        await client.Post($"{b}/save", new { notificationId = id, property = 2, culture = "ar", notificationContent = content + " 2", hour = 10, isActive = true });
        // This toggle takes the target state in its body. Sending isActive = false sets the
        // notification inactive, unlike the WhatsApp toggle, which flips the state.
        Assert.Equal("Toggled", (await client.Post($"{b}/{id}/toggle", new { isActive = false })).Message());
        var read = (await client.Post($"{b}/{id}")).Data();
        Assert.Equal((content + " 2", "ar", false), (read.Str("notificationContent"), read.Str("culture"), read.GetProperty("isActive").GetBoolean()));
        // Both the original and the updated content appear in history, so an update adds to
        // history and does not overwrite the earlier entry.
        var history = (await client.Post($"{b}/history")).Rows().Select(r => r.Str("notificationContent")).ToList();
        Assert.Contains(content, history);
        Assert.Contains(content + " 2", history);
        // Assert.Empty afterwards checks the whole history, so clearing removes every entry and
        // not only this notification's.
        Assert.Equal("History cleared", (await client.Post($"{b}/history/clear")).Message());
        Assert.Empty((await client.Post($"{b}/history")).Rows());
    }

    [Fact]
    public async Task Sms_setting_is_saved_read_replaced_on_update_and_deleted()
    {
        var client = await _factory.SignIn();
        const string b = "/api/smsmanagement";
        // The field name reminderSMSChrage is used exactly as the API expects it.
        Assert.Equal("Saved", (await client.Post($"{b}/save", new { smsCharge = 0.5, reminderSMSChrage = 0.2, currency = "AED", schedulerHours = 4, isMultiCity = true })).Message());
        var row = Assert.Single((await client.Post($"{b}/list")).Rows(), r => r.Str("currency") == "AED");
        // The id is read from the list because the save returns only "Saved".
        var id = row.GetProperty("id").GetInt32();
        var read = (await client.Post($"{b}/{id}")).Data();
        Assert.Equal((0.5, 0.2, 4, true), (read.GetProperty("smsCharge").GetDouble(), read.GetProperty("reminderSMSChrage").GetDouble(),
            read.GetProperty("schedulerHours").GetInt32(), read.GetProperty("isMultiCity").GetBoolean()));

        // An update deletes the old row and saves the setting anew.
        Assert.Equal("Saved", (await client.Post($"{b}/save", new { id, smsCharge = 0.9, currency = "AED" })).Message());
        // Single again holds because the update removed the old AED row before adding the new one.
        var replaced = Assert.Single((await client.Post($"{b}/list")).Rows(), r => r.Str("currency") == "AED");
        Assert.NotEqual(id, replaced.GetProperty("id").GetInt32());
        Assert.Equal(0.9, replaced.GetProperty("smsCharge").GetDouble());
        Assert.Equal(JsonValueKind.Null, (await client.Post($"{b}/{id}")).Data().ValueKind);

        // Deleting goes through a POST to the /delete route, while the B2B notification uses an
        // HTTP DELETE.
        Assert.Equal("Deleted", (await client.Post($"{b}/{replaced.GetProperty("id").GetInt32()}/delete")).Message());
        Assert.DoesNotContain((await client.Post($"{b}/list")).Rows(), r => r.Str("currency") == "AED");
    }

    [Fact]
    public async Task Whatsapp_setting_is_saved_read_updated_toggled_and_deleted()
    {
        var client = await _factory.SignIn();
        const string b = "/api/whatsappsettings";
        Assert.Equal("Saved", (await client.Post($"{b}/save", new { iataBranchId = 1, agencyId = 22, transactionTypeId = 3, serviceCharge = 4.5, isPercentage = true, isActive = true })).Message());
        var row = Assert.Single((await client.Post($"{b}/list")).Rows(), r => r.GetProperty("agencyId").GetInt32() == 22);
        var id = row.GetProperty("whatsappsettingsID").GetInt64();
        // serviceCharge is compared as a decimal, 4.5m, rather than a double.
        Assert.Equal((3, 4.5m, true), (row.GetProperty("transactionTypeId").GetInt32(), row.GetProperty("serviceCharge").GetDecimal(), row.GetProperty("isPercentage").GetBoolean()));
        // "Hotel" resolves from transactionTypeId 3, which matches the seeded TransactionTypeId
        // column and not its Id of 1.
        Assert.Equal(("Desert Tours", "Hotel", "Kuwait Main"), (row.Str("agencyName"), row.Str("transactionName"), row.Str("iataBranchName")));

        // Unlike the SMS setting, this update keeps the same whatsappsettingsID, and the read
        // below finds the new charge of 6 under it.
        Assert.Equal("Saved", (await client.Post($"{b}/save", new { whatsappsettingsID = id, iataBranchId = 1, agencyId = 22, transactionTypeId = 3, serviceCharge = 6, isActive = true })).Message());
        Assert.Equal(6m, (await client.Post($"{b}/{id}")).Data().GetProperty("serviceCharge").GetDecimal());
        // This toggle has no body and flips the current state. Two calls return the setting to
        // active.
        Assert.Equal("Toggled", (await client.Post($"{b}/{id}/toggle")).Message());
        Assert.False((await client.Post($"{b}/{id}")).Data().GetProperty("isActive").GetBoolean());
        Assert.Equal("Toggled", (await client.Post($"{b}/{id}/toggle")).Message());
        Assert.True((await client.Post($"{b}/{id}")).Data().GetProperty("isActive").GetBoolean());
        Assert.Equal("Deleted", (await client.Post($"{b}/{id}/delete")).Message());
        Assert.Equal(JsonValueKind.Null, (await client.Post($"{b}/{id}")).Data().ValueKind);
    }

    [Fact]
    public async Task Crm_saves_refuse_missing_fields_negative_charges_and_unknown_ids()
    {
        var client = await _factory.SignIn();
        // A save with a name but no description is refused, and the message comes back inside
        // data.
        Assert.Equal("Description is required.", (await client.Post("/api/cms/b2bdashboardnotification/save", new { name = "Promo" })).DataMessage());
        // Id 0 is rejected before any row is looked up.
        Assert.Equal("Invalid id.", (await client.Post("/api/cms/b2bdashboardnotification/0/toggle")).DataMessage());

        // property 0 makes the save fail with Success false and "Save failed" as the top-level
        // message.
        var push = await client.Post("/api/pushnotification/save", new { property = 0, notificationContent = "x" });
        Assert.Equal((false, "Save failed"), (push.Success(), push.Message()));
        // A save without notificationContent also fails.
        Assert.False((await client.Post("/api/pushnotification/save", new { property = 1 })).Success());
        // An id with no matching notification gives "Toggle failed".
        Assert.Equal("Toggle failed", (await client.Post("/api/pushnotification/987654/toggle", new { isActive = true })).Message());

        var sms = await client.Post("/api/smsmanagement/save", new { smsCharge = -1, currency = "AED" });
        // A negative smsCharge is refused, and the response code is the string "400".
        Assert.Equal((false, "Save failed", "400"), (sms.Success(), sms.Message(), sms.GetProperty("code").GetString()));
        Assert.False((await client.Post("/api/smsmanagement/0/delete")).Success());
        // A read of id 0 returns null data rather than failing.
        Assert.Equal(JsonValueKind.Null, (await client.Post("/api/smsmanagement/0")).Data().ValueKind);

        // agencyId 0 is refused even though branch 1 and transaction type 3 exist.
        Assert.Equal("Save failed", (await client.Post("/api/whatsappsettings/save", new { iataBranchId = 1, agencyId = 0, transactionTypeId = 3 })).Message());
        // This save sends a negative serviceCharge and is refused.
        Assert.Equal("Save failed", (await client.Post("/api/whatsappsettings/save", new { iataBranchId = 1, agencyId = 2, transactionTypeId = 3, serviceCharge = -1 })).Message());
        // Id 999 matches no seeded setting, so the toggle fails.
        Assert.Equal("Toggle failed", (await client.Post("/api/whatsappsettings/999/toggle")).Message());
        // Delete of id 0 reports "Delete failed".
        Assert.Equal("Delete failed", (await client.Post("/api/whatsappsettings/0/delete")).Message());
    }
}
