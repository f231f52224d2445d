/*
 * Lists, fetches, saves and disables flight combination flow settings, guarding ids and null
 * requests before calling the repository.
 */
using Admin.DTO;
using Admin.Repository.FlightCombinationFlowSettings;

namespace Admin.Services.FlightCombinationFlowSettings;

public class FlightCombinationFlowSettingsService : IFlightCombinationFlowSettingsService
{
    private readonly IFlightCombinationFlowSettingsRepository _repository;

    public FlightCombinationFlowSettingsService(IFlightCombinationFlowSettingsRepository repository)
    {
        _repository = repository;
    }

    public async Task<List<FlightCombinationFlowSettingsItemDTO>> List(bool onlyActive)
        => await _repository.List(0, onlyActive);

    public async Task<FlightCombinationFlowSettingsItemDTO?> GetById(long id)
        => id > 0 ? await _repository.GetById(id) : null;

    public async Task<bool> Save(FlightCombinationFlowSettingsSaveRequest req, long currentUserId)
    {
        if (req is null) return false;
        // No field checks here; the repository's own boolean result is returned as is.
        return await _repository.Save(req, currentUserId);
    }

    public async Task<bool> Disable(long id, long currentUserId)
    {
        if (id <= 0) return false;
        // Passes true as the second repository argument for every disable.
        return await _repository.Disable(id, true);
    }
}
