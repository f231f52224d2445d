/*
 * Declares async list, nullable detail, save, toggle and delete calls for additional-service
 * markups, all keyed by a long id. Save also takes the caller's nullable branch and super-admin
 * flag.
 */
using Admin.DTO;

namespace Admin.Services.AdditionalServiceMarkup;

/// <summary>
/// Manage Additional Service Markup — analog v v9/v12
/// additional_service_markup_*.php.
/// </summary>
public interface IAdditionalServiceMarkupService
{
    Task<List<AdditionalServiceMarkupListRow>> GetList();
    /// <summary>
    /// Nullable result, so callers must handle an id with no detail.
    /// </summary>
    Task<AdditionalServiceMarkupDetail?> GetById(long id);

    /// <summary>
    /// Lưu Additional Service Markup. Sprocs tự derive scope từ item_sid +
    /// ai_dmc.
    /// </summary>
    Task<MarkupSaveResult> Save(
        SaveAdditionalServiceMarkupRequest req,
        int? userIataBranchId,
        bool isSuperAdmin);

    Task<bool> ToggleActive(long id);
    Task<bool> Delete(long id);
}
