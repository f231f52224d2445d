/*
 * Notification list filter whose OnlyActive flag defaults to false when omitted.
 */
namespace Admin.Models.Requests.B2BDashboardNotification;

public sealed class ListB2BDashboardNotificationRequest
{
    public bool OnlyActive { get; set; }
}
