/*
 * Manages B2B dashboard notifications: list with an active filter, fetch, save, delete and toggle.
 */
using Admin.DTO;

namespace Admin.Repository.B2BDashboardNotification;

public interface IB2BDashboardNotificationRepository
{
    Task<List<B2BDashboardNotificationDTO>> GetAll(bool onlyActive);
    Task<B2BDashboardNotificationDTO?> GetById(long id);

    /// <summary>Insert when id == 0, otherwise update. Returns true on success.</summary>
    Task<bool> Save(B2BDashboardNotificationSaveRequest req);

    /// <summary>
    /// Returns an int count, while Save returns bool.
    /// </summary>
    Task<int> Delete(long id);

    /// <summary>Flip IsActive. Returns 1 on success, 0 on no change.</summary>
    Task<int> Toggle(long id);
}
