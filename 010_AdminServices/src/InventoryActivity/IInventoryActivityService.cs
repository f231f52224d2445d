/*
 * Contract for inventory activities: filtered listing, get, save with user and branch ids, toggle,
 * delete, a duplicate that returns a long, and lookups scoped by branch and super-admin flag.
 */
using Admin.DTO;

namespace Admin.Services.InventoryActivity;

public interface IInventoryActivityService
{
    Task<List<InventoryActivityDTO>> GetList(InventoryActivityFilter filter);
    Task<InventoryActivityDTO?> GetById(long id);
    Task<InventoryActivitySaveResult> Save(InventoryActivityDTO dto, int? userId, int? iataBranchId);
    Task<bool> Toggle(long id);
    Task<bool> Delete(long id);
    Task<long> Duplicate(long id);
    Task<InventoryActivityLookupsDTO> GetBootstrapLookups(int? userIataBranchId, bool isSuperAdmin);
}
