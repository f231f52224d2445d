/*
 * Inventory activity contract: a filtered list, load, save with optional creator, branch and
 * agency context, delete with an onlyDisable flag, and a duplicate that returns a long.
 */
using Admin.DTO;

namespace Admin.Repository.InventoryActivity;

public interface IInventoryActivityRepository
{
    Task<List<InventoryActivityDTO>> GetList(InventoryActivityFilter f);
    Task<InventoryActivityDTO?> GetById(long id);
    Task<long> Save(InventoryActivityDTO dto, int? createdByUserId, int? iataBranchId, int? agencyId, string? agencyName);
    Task<int> Delete(long id, bool onlyDisable);
    Task<long> Duplicate(long id);
}
