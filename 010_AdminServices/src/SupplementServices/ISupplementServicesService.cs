/*
 * Declares admin CRUD for three levels of supplement services: categories, types and masters.
 * Every save and delete returns SupplementServiceSaveResult and takes the acting user's id. Each
 * delete also takes a softDelete flag that the caller chooses per call.
 */
using Admin.DTO;

namespace Admin.Services.SupplementServices;

/// <summary>
/// Supplement-services admin service. Covers service categories, service
/// types and service masters.
/// </summary>
public interface ISupplementServicesService
{
    // ---- Categories ----
    Task<List<SupplementServiceCategoryDTO>> ListCategories(long id, bool activeOnly);
    Task<SupplementServiceSaveResult> SaveCategory(SupplementServiceCategorySaveRequest req, long currentUserId);
    /// <summary>
    /// The result type does not say which delete mode was applied, so callers rely on the flag they
    /// passed.
    /// </summary>
    Task<SupplementServiceSaveResult> DeleteCategory(long id, bool softDelete, long currentUserId);

    // ---- Types ----
    Task<List<SupplementServiceTypeDTO>> ListTypes(long id, bool activeOnly);
    /// <summary>
    /// Here the id is a category id, whereas ListTypes takes a plain id.
    /// </summary>
    Task<List<SupplementServiceTypeDTO>> ListTypesByCategory(long categoryId, bool activeOnly);
    Task<SupplementServiceSaveResult> SaveType(SupplementServiceTypeSaveRequest req, long currentUserId);
    Task<SupplementServiceSaveResult> DeleteType(long id, bool softDelete, long currentUserId);

    // ---- Masters ----
    Task<List<SupplementServiceMasterDTO>> ListMasters(long id);
    Task<SupplementServiceSaveResult> SaveMaster(SupplementServiceMasterSaveRequest req, long currentUserId);
    /// <summary>
    /// Masters have no activeOnly filter on their list, unlike categories and types.
    /// </summary>
    Task<SupplementServiceSaveResult> DeleteMaster(long id, bool softDelete, long currentUserId);
}
