/*
 * Lists, fetches, saves and deletes supplier airport items keyed by a long id; Delete reports a
 * bool while Save returns an int.
 */
using Admin.DTO;

namespace Admin.Repository.SupplierAirPortManagement;

public interface ISupplierAirPortManagementRepository
{
    Task<List<SupplierAirPortItemDTO>> List();
    Task<SupplierAirPortItemDTO> GetById(long id);
    Task<int> Save(SupplierAirPortSaveRequest req);
    Task<bool> Delete(long id);
}
