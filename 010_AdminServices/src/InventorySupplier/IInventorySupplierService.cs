/*
 * Contract for inventory suppliers keyed by supplierManagementId; listing takes an optional
 * contract creator filter, and both get and save take the current user id as an int.
 */
using Admin.DTO;

namespace Admin.Services.InventorySupplier;

public interface IInventorySupplierService
{
    Task<List<InventorySupplierDTO>> GetList(InventorySupplierFilter filter, int? contractCreatorFilter);
    Task<InventorySupplierDTO?> GetById(long supplierManagementId, int currentUserId);
    Task<InventorySupplierSaveResult> Save(SaveInventorySupplierRequest req, int currentUserId);
    Task<bool> Toggle(long supplierManagementId);
    Task<bool> Delete(long supplierManagementId);
    Task<InventorySupplierLookupsDTO> GetBootstrapLookups();
}
