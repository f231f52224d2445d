/*
 * Reads tracking types and tracking settings, filtered by track, type and branch ids plus an
 * active flag. Fetches one setting, saves it and deletes it with a disable switch.
 */
using Admin.DTO;

namespace Admin.Repository.TrackingSettings;

public interface ITrackingSettingsRepository
{
    Task<List<TrackingTypeOptionDTO>> GetTrackingTypes(long trackTypeId, bool onlyActive);

    Task<List<TrackingSettingsItemDTO>> GetList(long trackId, long trackTypeId, long branchId, bool onlyActive);

    Task<TrackingSettingsItemDTO> GetById(long trackId);

    Task<long> Save(TrackingSettingsSaveRequest req);

    Task<bool> Delete(long trackId, bool onlyDisable);
}
