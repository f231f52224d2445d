/*
 * Lists dashboard notification rows, optionally only active ones, and fetches one by id. Saves,
 * deletes and toggles all return B2BDashboardNotificationSaveResult, so callers read one outcome
 * shape.
 */
using Admin.DTO;

namespace Admin.Services.B2BDashboardNotification;

/// <summary>
/// B2B portal dashboard notification ticker.
/// All rows are global (VisitorCmsNoticeId NULL + RegisterAgency = 0) —
/// the multi-scope targeting (per-visitor-group / per-agency) present in v9/v12 was preserved but
/// not surfaced in the Blazor UI.
/// </summary>
public interface IB2BDashboardNotificationService
{
    Task<List<B2BDashboardNotificationDTO>> GetAll(bool onlyActive);
    /// <summary>
    /// Nullable result, so callers must handle a missing id.
    /// </summary>
    Task<B2BDashboardNotificationDTO?> GetById(long id);

    Task<B2BDashboardNotificationSaveResult> Save(B2BDashboardNotificationSaveRequest req);

    Task<B2BDashboardNotificationSaveResult> Delete(long id);

    Task<B2BDashboardNotificationSaveResult> Toggle(long id);
}
