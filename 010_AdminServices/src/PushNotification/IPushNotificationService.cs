/*
 * Contract for push notifications keyed by a long id, with a notification history that can be
 * listed and cleared.
 */
using Admin.DTO;

namespace Admin.Services.PushNotification;

public interface IPushNotificationService
{
    Task<List<PushNotificationItemDTO>> List();
    Task<PushNotificationItemDTO?> GetById(long notificationId);
    Task<long> Save(PushNotificationItemDTO dto, long currentUserId);
    /// <summary>
    /// ToggleActive takes the target active state as a parameter instead of flipping it.
    /// </summary>
    Task<bool> ToggleActive(long notificationId, bool isActive, long currentUserId);
    Task<List<PushNotificationHistoryDTO>> History();
    Task<bool> ClearHistory(long currentUserId);
}
