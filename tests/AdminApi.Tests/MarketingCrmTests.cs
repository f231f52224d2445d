/*
 * CRM: B2B dashboard notifications, the chat switch, newsletter subscribers, push notifications
 * and their history, SMS and WhatsApp charge settings saved, read, switched and deleted through
 * the API, and the required fields, charge checks and id guards they rest on.
 */
using System.Text.Json;
using static AdminApi.Tests.MarketingHttp;

namespace AdminApi.Tests;

public class MarketingCrmTests : IClassFixture<AdminApiFactory>
{
    private readonly AdminApiFactory _factory;

    public MarketingCrmTests(AdminApiFactory factory) => _factory = factory;

    /// <summary>The top-level message of an envelope (the SMS, WhatsApp and push routes answer there).</summary>
    private static string? Said(JsonElement json) => json.GetProperty("message").GetString();

    private static bool Success(JsonElement json) => json.GetProperty("success").GetBoolean();

    [Fact]
    public async Task B2b_dashboard_notification_is_saved_read_updated_toggled_and_deleted()
    {
        var client = await _factory.SignIn();
        const string b = "/api/cms/b2bdashboardnotification";
        Assert.Equal("Notification created.", Message(await client.Post($"{b}/save", new
        {
            branchId = 1, agencyType = 2, agencyId = 3, dashBoardNtfnTypeId = 4, name = "Maintenance", nameAr = "صيانة",
            description = "Down at 2am", priority = 1, notificationFromDate = "2025-01-01T00:00:00", notificationToDate = "2025-02-01T00:00:00"
        })));
        var row = Assert.Single(Rows(await client.Post($"{b}/list", new { })), r => Str(r, "name") == "Maintenance");
        var id = row.GetProperty("dashBoardNotificationId").GetInt64();
        Assert.Equal((4, "صيانة", true), (row.GetProperty("dashBoardNtfnTypeId").GetInt32(), Str(row, "nameAr"), row.GetProperty("isActive").GetBoolean()));
        Assert.Equal(new DateTime(2025, 2, 1), row.GetProperty("notificationToDate").GetDateTime());

        Assert.Equal("Notification updated.", Message(await client.Post($"{b}/save", new { dashBoardNotificationId = id, name = "Maintenance 2", description = "Down at 3am", priority = 2 })));
        Assert.Equal("Down at 3am", Str(Data(await client.Post($"{b}/{id}")), "description"));
        Assert.Equal("Status updated.", Message(await client.Post($"{b}/{id}/toggle")));
        Assert.DoesNotContain(Rows(await client.Post($"{b}/list", new { onlyActive = true })), r => r.GetProperty("dashBoardNotificationId").GetInt64() == id);
        Assert.False(Data(await client.Post($"{b}/{id}")).GetProperty("isActive").GetBoolean());
        Assert.Equal("Deleted.", Str(await Delete(client, $"{b}/{id}"), "message"));
        Assert.Equal(JsonValueKind.Null, Data(await client.Post($"{b}/{id}")).ValueKind);
        Assert.Equal("Nothing deleted.", Str(await Delete(client, $"{b}/{id}"), "message"));
    }

    [Fact]
    public async Task Chat_setting_is_switched_on_and_off()
    {
        var client = await _factory.SignIn();
        Assert.Equal("Chat enabled.", Message(await client.Post("/api/admin/chatsettings/save", new { enabled = true })));
        Assert.True(Data(await client.Post("/api/admin/chatsettings")).GetProperty("chatEnabled").GetBoolean());
        Assert.Equal("Chat disabled.", Message(await client.Post("/api/admin/chatsettings/save", new { })));
        Assert.False(Data(await client.Post("/api/admin/chatsettings")).GetProperty("chatEnabled").GetBoolean());
    }

    [Fact]
    public async Task Newsletter_subscribers_are_listed()
    {
        _factory.Database.RunScript("""
            INSERT INTO NewsLetterSubscribers (email, newsType, date) VALUES ('ann@example.com', 'Deals', '2025-02-01 09:00:00');
            """);
        var client = await _factory.SignIn();
        var row = Assert.Single(Rows(await client.Post("/api/cms/newslettersubscribers/list")), r => Str(r, "email") == "ann@example.com");
        Assert.Equal(("Deals", new DateTime(2025, 2, 1, 9, 0, 0)), (Str(row, "newsType"), row.GetProperty("date").GetDateTime()));
    }

    [Fact]
    public async Task Push_notification_is_saved_updated_toggled_and_its_history_cleared()
    {
        var client = await _factory.SignIn();
        const string b = "/api/pushnotification";
        var content = "Fares drop " + Guid.NewGuid();
        var saved = await client.Post($"{b}/save", new { property = 1, culture = "en", notificationContent = content, hour = 9, minute = 30 });
        Assert.True(Success(saved));
        var row = Assert.Single(Rows(await client.Post($"{b}/list")), r => Str(r, "notificationContent") == content);
        var id = row.GetProperty("notificationId").GetInt64();
        Assert.Equal($"Saved (id={id})", Said(saved));
        Assert.Equal(("1", true, 30), (Str(row, "createdBy"), row.GetProperty("isActive").GetBoolean(), row.GetProperty("minute").GetInt32()));

        await client.Post($"{b}/save", new { notificationId = id, property = 2, culture = "ar", notificationContent = content + " 2", hour = 10, isActive = true });
        Assert.Equal("Toggled", Said(await client.Post($"{b}/{id}/toggle", new { isActive = false })));
        var read = Data(await client.Post($"{b}/{id}"));
        Assert.Equal((content + " 2", "ar", false), (Str(read, "notificationContent"), Str(read, "culture"), read.GetProperty("isActive").GetBoolean()));
        var history = Rows(await client.Post($"{b}/history")).Select(r => Str(r, "notificationContent")).ToList();
        Assert.Contains(content, history);
        Assert.Contains(content + " 2", history);
        Assert.Equal("History cleared", Said(await client.Post($"{b}/history/clear")));
        Assert.Empty(Rows(await client.Post($"{b}/history")));
    }

    [Fact]
    public async Task Sms_setting_is_saved_read_replaced_on_update_and_deleted()
    {
        var client = await _factory.SignIn();
        const string b = "/api/smsmanagement";
        Assert.Equal("Saved", Said(await client.Post($"{b}/save", new { smsCharge = 0.5, reminderSMSChrage = 0.2, currency = "AED", schedulerHours = 4, isMultiCity = true })));
        var row = Assert.Single(Rows(await client.Post($"{b}/list")), r => Str(r, "currency") == "AED");
        var id = row.GetProperty("id").GetInt32();
        var read = Data(await client.Post($"{b}/{id}"));
        Assert.Equal((0.5, 0.2, 4, true), (read.GetProperty("smsCharge").GetDouble(), read.GetProperty("reminderSMSChrage").GetDouble(),
            read.GetProperty("schedulerHours").GetInt32(), read.GetProperty("isMultiCity").GetBoolean()));

        // An update deletes the old row and saves the setting anew.
        Assert.Equal("Saved", Said(await client.Post($"{b}/save", new { id, smsCharge = 0.9, currency = "AED" })));
        var replaced = Assert.Single(Rows(await client.Post($"{b}/list")), r => Str(r, "currency") == "AED");
        Assert.NotEqual(id, replaced.GetProperty("id").GetInt32());
        Assert.Equal(0.9, replaced.GetProperty("smsCharge").GetDouble());
        Assert.Equal(JsonValueKind.Null, Data(await client.Post($"{b}/{id}")).ValueKind);

        Assert.Equal("Deleted", Said(await client.Post($"{b}/{replaced.GetProperty("id").GetInt32()}/delete")));
        Assert.DoesNotContain(Rows(await client.Post($"{b}/list")), r => Str(r, "currency") == "AED");
    }

    [Fact]
    public async Task Whatsapp_setting_is_saved_read_updated_toggled_and_deleted()
    {
        var client = await _factory.SignIn();
        const string b = "/api/whatsappsettings";
        Assert.Equal("Saved", Said(await client.Post($"{b}/save", new { iataBranchId = 1, agencyId = 22, transactionTypeId = 3, serviceCharge = 4.5, isPercentage = true, isActive = true })));
        var row = Assert.Single(Rows(await client.Post($"{b}/list")), r => r.GetProperty("agencyId").GetInt32() == 22);
        var id = row.GetProperty("whatsappsettingsID").GetInt64();
        Assert.Equal((3, 4.5m, true), (row.GetProperty("transactionTypeId").GetInt32(), row.GetProperty("serviceCharge").GetDecimal(), row.GetProperty("isPercentage").GetBoolean()));

        Assert.Equal("Saved", Said(await client.Post($"{b}/save", new { whatsappsettingsID = id, iataBranchId = 1, agencyId = 22, transactionTypeId = 3, serviceCharge = 6, isActive = true })));
        Assert.Equal(6m, Data(await client.Post($"{b}/{id}")).GetProperty("serviceCharge").GetDecimal());
        Assert.Equal("Toggled", Said(await client.Post($"{b}/{id}/toggle")));
        Assert.False(Data(await client.Post($"{b}/{id}")).GetProperty("isActive").GetBoolean());
        Assert.Equal("Toggled", Said(await client.Post($"{b}/{id}/toggle")));
        Assert.True(Data(await client.Post($"{b}/{id}")).GetProperty("isActive").GetBoolean());
        Assert.Equal("Deleted", Said(await client.Post($"{b}/{id}/delete")));
        Assert.Equal(JsonValueKind.Null, Data(await client.Post($"{b}/{id}")).ValueKind);
    }

    [Fact]
    public async Task Crm_saves_refuse_missing_fields_negative_charges_and_unknown_ids()
    {
        var client = await _factory.SignIn();
        Assert.Equal("Description is required.", Message(await client.Post("/api/cms/b2bdashboardnotification/save", new { name = "Promo" })));
        Assert.Equal("Invalid id.", Message(await client.Post("/api/cms/b2bdashboardnotification/0/toggle")));

        var push = await client.Post("/api/pushnotification/save", new { property = 0, notificationContent = "x" });
        Assert.Equal((false, "Save failed"), (Success(push), Said(push)));
        Assert.False(Success(await client.Post("/api/pushnotification/save", new { property = 1 })));
        Assert.Equal("Toggle failed", Said(await client.Post("/api/pushnotification/987654/toggle", new { isActive = true })));

        var sms = await client.Post("/api/smsmanagement/save", new { smsCharge = -1, currency = "AED" });
        Assert.Equal((false, "Save failed", "400"), (Success(sms), Said(sms), sms.GetProperty("code").GetString()));
        Assert.False(Success(await client.Post("/api/smsmanagement/0/delete")));
        Assert.Equal(JsonValueKind.Null, Data(await client.Post("/api/smsmanagement/0")).ValueKind);

        Assert.Equal("Save failed", Said(await client.Post("/api/whatsappsettings/save", new { iataBranchId = 1, agencyId = 0, transactionTypeId = 3 })));
        Assert.Equal("Save failed", Said(await client.Post("/api/whatsappsettings/save", new { iataBranchId = 1, agencyId = 2, transactionTypeId = 3, serviceCharge = -1 })));
        Assert.Equal("Toggle failed", Said(await client.Post("/api/whatsappsettings/999/toggle")));
        Assert.Equal("Delete failed", Said(await client.Post("/api/whatsappsettings/0/delete")));
    }
}
