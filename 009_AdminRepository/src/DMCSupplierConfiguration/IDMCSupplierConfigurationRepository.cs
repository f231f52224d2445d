/*
 * Lists, fetches, saves and deletes DMC supplier configurations by an int id; Delete returns bool.
 */
using Admin.DTO;

namespace Admin.Repository.DMCSupplierConfiguration;

public interface IDMCSupplierConfigurationRepository
{
    Task<List<DMCSupplierConfigurationItemDTO>> List();
    Task<DMCSupplierConfigurationItemDTO?> GetById(int dmcId);
    Task<int> Save(DMCSupplierConfigurationSaveRequest req);
    Task<bool> Delete(int dmcId);
}
