/*
 * Declares data access for supplement services at three levels: category, type and master. Each
 * level has list, save and delete operations. Saves return a long and deletes return an int.
 */
using Admin.DTO;

namespace Admin.Repository.SupplementServices;

public interface ISupplementServicesRepository
{
    // Category
    Task<List<SupplementServiceCategoryDTO>> ListCategories(long id, bool activeOnly);
    Task<long> SaveCategory(SupplementServiceCategorySaveRequest req);
    /// <summary>
    /// softDelete lets the caller pick between the implementation's two delete modes through one
    /// method; types and masters take the same switch.
    /// </summary>
    Task<int> DeleteCategory(long id, bool softDelete);

    // Type
    Task<List<SupplementServiceTypeDTO>> ListTypes(long id, bool activeOnly);
    /// <summary>
    /// Filters by the owning category's id rather than the type's own id, and takes the same
    /// activeOnly switch as ListTypes.
    /// </summary>
    Task<List<SupplementServiceTypeDTO>> ListTypesByCategory(long categoryId, bool activeOnly);
    Task<long> SaveType(SupplementServiceTypeSaveRequest req);
    Task<int> DeleteType(long id, bool softDelete);

    // Master
    Task<List<SupplementServiceMasterDTO>> ListMasters(long id);
    Task<long> SaveMaster(SupplementServiceMasterSaveRequest req);
    Task<int> DeleteMaster(long id, bool softDelete);
}
