/*
 * Dynamic destination configuration contract: a list filtered by id, city name and active state,
 * load, save, and a delete that takes an onlyDisable flag.
 */
using Admin.DTO;
namespace Admin.Repository.DynamicDestinationConfiguration;
public interface IDynamicDestinationConfigurationRepository
{
    Task<List<DynamicDestinationConfigurationDTO>> List(int id, string cityNameFilter, bool onlyActive);
    Task<DynamicDestinationConfigurationDTO?> GetById(int id);
    Task<int> Save(DynamicDestinationConfigurationSaveRequest req);
    Task<bool> Delete(long id, bool onlyDisable);
}
