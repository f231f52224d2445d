/*
 * Lists, fetches, saves, deletes and disables dynamic destination configurations. Delete and
 * Disable both call the repository's Delete and differ only in the boolean flag they pass. Save
 * returns the repository's integer result, with 0 meaning the request was refused.
 */
using Admin.DTO;
using Admin.Repository.DynamicDestinationConfiguration;
using Microsoft.Extensions.Logging;

namespace Admin.Services.DynamicDestinationConfiguration;

public class DynamicDestinationConfigurationService : IDynamicDestinationConfigurationService
{
    private readonly IDynamicDestinationConfigurationRepository _repository;

    public DynamicDestinationConfigurationService(IDynamicDestinationConfigurationRepository repository, ILogger<DynamicDestinationConfigurationService> logger)
    {
        _repository = repository;
    }

    public async Task<List<DynamicDestinationConfigurationDTO>> List(string? cityNameFilter, bool onlyActive)
        => await _repository.List(0, cityNameFilter, onlyActive);

    public async Task<DynamicDestinationConfigurationDTO?> GetById(int id)
        => id > 0 ? await _repository.GetById(id) : null;

    public async Task<int> Save(DynamicDestinationConfigurationSaveRequest req, long currentUserId)
    {
        // A null request, blank city name or blank country code returns 0 without reaching the
        // repository.
        if (req is null) return 0;
        if (string.IsNullOrWhiteSpace(req.CityName)) return 0;
        if (string.IsNullOrWhiteSpace(req.CountryCode)) return 0;
        return await _repository.Save(req);
    }

    public async Task<bool> Delete(long id, long currentUserId)
    {
        if (id <= 0) return false;
        // false here versus true in Disable is the only difference between the two operations.
        return await _repository.Delete(id, false);
    }

    public async Task<bool> Disable(long id, long currentUserId)
    {
        if (id <= 0) return false;
        return await _repository.Delete(id, true);
    }
}
