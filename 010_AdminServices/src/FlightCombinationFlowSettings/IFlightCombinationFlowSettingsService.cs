/*
 * Contract for flight combination flow settings: listing with an active-only switch, get by id,
 * and save and disable calls that take the current user id and report success as a bool.
 */
using Admin.DTO;

namespace Admin.Services.FlightCombinationFlowSettings;

public interface IFlightCombinationFlowSettingsService
{
    Task<List<FlightCombinationFlowSettingsItemDTO>> List(bool onlyActive);
    Task<FlightCombinationFlowSettingsItemDTO?> GetById(long id);
    Task<bool> Save(FlightCombinationFlowSettingsSaveRequest req, long currentUserId);
    Task<bool> Disable(long id, long currentUserId);
}
