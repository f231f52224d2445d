/*
 * Contract for push notifications keyed by a long id: list, fetch, save with the creator's name
 * (returning a long), and set the active state. It also reads or clears a history list.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Admin.DTO;

namespace Admin.Repository.PushNotification;

public interface IPushNotificationRepository
{
    Task<List<PushNotificationItemDTO>> List();
    Task<PushNotificationItemDTO?> GetById(long notificationId);
    Task<long> Save(PushNotificationItemDTO dto, string createdBy);
    Task<bool> ToggleActive(long notificationId, bool isActive);
    Task<List<PushNotificationHistoryDTO>> History();
    Task<bool> ClearHistory();
}
