/*
 * Carries push notifications keyed by a long id (the item that is listed and also posted to save)
 * and the history entries written on each save.
 */
namespace Admin.DTO;

public class PushNotificationItemDTO
{
    public long NotificationId { get; set; }
    public int Property { get; set; }
    public string? Culture { get; set; }
    public string? NotificationContent { get; set; }
    public int Hour { get; set; }
    public int Minute { get; set; }
    public bool IsActive { get; set; }
    public string? CreatedBy { get; set; }
    public DateTime? CreatedDate { get; set; }
    public DateTime? ModifiedDate { get; set; }
}

public class PushNotificationHistoryDTO
{
    public long NotificationHistoryID { get; set; }
    public int Property { get; set; }
    public string NotificationContent { get; set; }
    public DateTime? ModifiedDate { get; set; }
    public bool IsSend { get; set; }
}
