/*
 * Keeps push notifications and a history of their saves in static lists, so every instance in the
 * process shares one store, which lasts until the process ends. All reads and writes take the
 * single _lock, and each read returns a new sorted list whose items are the stored objects
 * themselves. Save handles both insert and edit and appends a history entry each time, while
 * ToggleActive adds none and ClearHistory empties only the history.
 */
using Admin.DTO;
using Admin.Repository.Interfaces;
using Microsoft.Extensions.Logging;

namespace Admin.Repository.PushNotification;

/// <summary>
/// PushManagement repository backed by an <b>in-memory store</b> that preserves
/// add/edit/toggle/history semantics.
/// </summary>
public class PushNotificationRepository : IPushNotificationRepository
{
    private static readonly List<PushNotificationItemDTO> _store = new();
    private static readonly List<PushNotificationHistoryDTO> _history = new();
    private static readonly object _lock = new();
    /// <summary>
    /// Both counters start at 1 and advance only inside the lock, so two concurrent saves never get
    /// the same id; ClearHistory does not reset _nextHistoryId.
    /// </summary>
    private static long _nextId = 1;
    private static long _nextHistoryId = 1;

    public PushNotificationRepository(ILogger<PushNotificationRepository> logger) { }

    public async Task<List<PushNotificationItemDTO>> List()
    {
        lock (_lock) return _store.OrderByDescending(x => x.CreatedDate ?? DateTime.MinValue).ToList();
    }

    public async Task<PushNotificationItemDTO?> GetById(long notificationId)
    {
        if (notificationId <= 0) return null;
        lock (_lock) return _store.FirstOrDefault(x => x.NotificationId == notificationId);
    }

    public async Task<long> Save(PushNotificationItemDTO dto, string createdBy)
    {
        lock (_lock)
        {
            var now = DateTime.Now;
            // A positive id means an edit. An unknown id returns 0 and changes nothing, while a
            // match keeps its CreatedBy and CreatedDate and takes the other fields from dto.
            if (dto.NotificationId > 0)
            {
                var ex = _store.FirstOrDefault(x => x.NotificationId == dto.NotificationId);
                if (ex == null) return 0;
                ex.Property           = dto.Property;
                ex.Culture            = dto.Culture;
                ex.NotificationContent = dto.NotificationContent;
                ex.Hour               = dto.Hour;
                ex.Minute             = dto.Minute;
                ex.IsActive           = dto.IsActive;
                ex.ModifiedDate       = now;
                AppendHistory(ex, sent: false);
                return ex.NotificationId;
            }

            // A new item gets the next id (the first save gets 1, the next gets 2), is forced
            // active whatever dto.IsActive held, and the object that was passed in is the one
            // stored.
            dto.NotificationId = _nextId++;
            dto.IsActive = true;
            dto.CreatedBy = createdBy;
            dto.CreatedDate = now;
            dto.ModifiedDate = now;
            _store.Add(dto);
            AppendHistory(dto, sent: false);
            return dto.NotificationId;
        }
    }

    public async Task<bool> ToggleActive(long notificationId, bool isActive)
    {
        lock (_lock)
        {
            var ex = _store.FirstOrDefault(x => x.NotificationId == notificationId);
            if (ex == null) return false;
            ex.IsActive = isActive;
            ex.ModifiedDate = DateTime.Now;
            return true;
        }
    }

    public async Task<List<PushNotificationHistoryDTO>> History()
    {
        lock (_lock) return _history.OrderByDescending(x => x.ModifiedDate ?? DateTime.MinValue).ToList();
    }

    public async Task<bool> ClearHistory()
    {
        lock (_lock) { _history.Clear(); return true; }
    }

    /// <summary>
    /// Called only from Save while _lock is held. Save always sets ModifiedDate first, so the
    /// fallback to the current time is not reached from there.
    /// </summary>
    private void AppendHistory(PushNotificationItemDTO src, bool sent)
    {
        _history.Add(new PushNotificationHistoryDTO
        {
            NotificationHistoryID = _nextHistoryId++,
            Property = src.Property,
            NotificationContent = src.NotificationContent,
            ModifiedDate = src.ModifiedDate ?? DateTime.Now,
            IsSend = sent,
        });
    }
}
