/*
 * Flight combination flow settings contract: a list by combination id and active flag, load, a
 * save that takes the current user id, and disable.
 */
using Admin.DTO;

namespace Admin.Repository.FlightCombinationFlowSettings;

public interface IFlightCombinationFlowSettingsRepository
{
    Task<List<FlightCombinationFlowSettingsItemDTO>> List(long idCombination, bool onlyActive);
    Task<FlightCombinationFlowSettingsItemDTO?> GetById(long idCombination);
    Task<bool> Save(FlightCombinationFlowSettingsSaveRequest req, long currentUserId);
    Task<bool> Disable(long idCombination, bool onlyDisable);
}
