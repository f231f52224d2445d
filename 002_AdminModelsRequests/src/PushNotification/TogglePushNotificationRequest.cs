/*
 * Carries the requested active state for a push notification toggle.
 */
namespace Admin.Models.Requests.PushNotification;

public sealed class TogglePushNotificationRequest
{
    public bool IsActive { get; set; }
}
