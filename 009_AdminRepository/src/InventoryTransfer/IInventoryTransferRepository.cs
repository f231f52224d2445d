/*
 * Inventory transfer contract: a filtered list, load, save with optional user, branch and agency
 * context, delete with an onlyDisable flag, and a duplicate that returns a long.
 */
using Admin.DTO;

namespace Admin.Repository.InventoryTransfer;

public interface IInventoryTransferRepository
{
    Task<List<InventoryTransferDTO>> GetList(InventoryTransferFilter f);
    Task<InventoryTransferDTO?> GetById(long id);
    Task<long> Save(InventoryTransferDTO dto, int? userId, int? iataBranchId, int? agencyId, string? agencyName);
    Task<int> Delete(long id, bool onlyDisable);
    Task<long> Duplicate(long id);
}
