/*
 * Lists, saves and switches push notifications, and reads or clears their send history, all
 * through the injected repository.
 */
using Admin.DTO;
using Admin.Repository.PushNotification;


namespace Admin.Services.PushNotification
{
    public class PushNotificationService : IPushNotificationService
    {
        private readonly IPushNotificationRepository repo;

        public PushNotificationService(IPushNotificationRepository repository)
        {
            repo = repository;
        }

        public async Task<List<PushNotificationItemDTO>> List()
        {
            return await repo.List();
        }

        public async Task<PushNotificationItemDTO?> GetById(long notificationId)
        {
            return await repo.GetById(notificationId);
        }

        public async Task<long> Save(PushNotificationItemDTO dto, long currentUserId)
        {
            // Every check returns 0 rather than a message, so zero is the only failure signal the
            // caller gets.
            if (dto == null)
            {
                return 0;
            }
            // A Property of zero or less counts as missing.
            if (dto.Property <= 0)
            {
                return 0;
            }
            if (string.IsNullOrWhiteSpace(dto.NotificationContent))
            {
                return 0;
            }
            // The user id goes to the repository as text, or as null when it is zero or less, and
            // the repository's returned value is passed back unchanged.
            string? uid = currentUserId > 0 ? currentUserId.ToString() : null;
            return await repo.Save(dto, uid);
        }

        public async Task<bool> ToggleActive(long notificationId, bool isActive, long currentUserId)
        {
            // The id and the requested state go through unchecked, and the repository decides what
            // an unknown id yields.
            return await repo.ToggleActive(notificationId, isActive);
        }

        public async Task<List<PushNotificationHistoryDTO>> History()
        {
            return await repo.History();
        }

        public async Task<bool> ClearHistory(long currentUserId)
        {
            return await repo.ClearHistory();
        }
    }
}
