/*
 * Inventory supplier contract: list, load and save all take the creating user's id, delete takes
 * an onlyDisable flag, and transport type options are listed.
 */
using Admin.DTO;

namespace Admin.Repository.InventorySupplier;

public interface IInventorySupplierRepository
{
    Task<List<InventorySupplierDTO>> GetList(InventorySupplierFilter filter, int createdByUserId);
    Task<InventorySupplierDTO?> GetById(long supplierManagementId, int createdByUserId);
    Task<long> Save(InventorySupplierDTO dto, int createdByUserId);
    Task<int> Delete(long supplierManagementId, bool onlyDisable);
    Task<List<TransportTypeOption>> GetTransportTypes();
}
