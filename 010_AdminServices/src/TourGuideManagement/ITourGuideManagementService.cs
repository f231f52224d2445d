/*
 * Declares tour-guide CRUD with an on/off toggle; every call, reads included, takes the current
 * user's id.
 */
using Admin.DTO;

namespace Admin.Services.TourGuideManagement;

public interface ITourGuideManagementService
{
    Task<List<TourGuideManagementDTO>>   GetList(bool onlyActive, long currentUserId);
    /// <summary>
    /// Nullable result; check before use.
    /// </summary>
    Task<TourGuideManagementDTO?>        GetById(long id, long currentUserId);
    Task<TourGuideManagementSaveResult>  Save(SaveTourGuideManagementRequest req, long currentUserId);
    /// <summary>
    /// Toggle and Delete report only a bool.
    /// </summary>
    Task<bool>                           Toggle(long id, long currentUserId);
    Task<bool>                           Delete(long id, long currentUserId);
}
