/*
 * Lists destination configurations by city name with an active switch and fetches by an int id.
 * Save returns an int, and delete and disable take a long id.
 */
using Admin.DTO;

namespace Admin.Services.DynamicDestinationConfiguration;

public interface IDynamicDestinationConfigurationService
{
    Task<List<DynamicDestinationConfigurationDTO>> List(string? cityNameFilter, bool onlyActive);
    Task<DynamicDestinationConfigurationDTO?> GetById(int id);
    Task<int> Save(DynamicDestinationConfigurationSaveRequest req, long currentUserId);
    Task<bool> Delete(long id, long currentUserId);
    Task<bool> Disable(long id, long currentUserId);
}
