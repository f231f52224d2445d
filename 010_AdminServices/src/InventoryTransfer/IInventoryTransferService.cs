/*
 * Contract for inventory transfers, shaped like the activity contract: filtered list, get, save
 * with user and branch ids, toggle, delete, a duplicate returning a long, and branch-scoped
 * lookups.
 */
using Admin.DTO;

namespace Admin.Services.InventoryTransfer;

/// <summary>
/// Contract operations and screen lookups; the implementation in IInventoryTransferService.cs
/// reports failures as sentinel values or failed results rather than exceptions.
/// </summary>
public interface IInventoryTransferService
{
    Task<List<InventoryTransferDTO>> GetList(InventoryTransferFilter f);
    Task<InventoryTransferDTO?> GetById(long id);
    Task<InventoryTransferSaveResult> Save(InventoryTransferDTO dto, int? userId, int? iataBranchId);
    Task<bool> Toggle(long id);
    Task<bool> Delete(long id);
    Task<long> Duplicate(long id);
    Task<InventoryTransferLookupsDTO> GetBootstrapLookups(int? userIataBranchId, bool isSuperAdmin);
}
