/*
 * Declares tracking-settings management: tracking-type options, listing and reading settings, then
 * save, delete and disable, with each write tagged by the user's id.
 */
using Admin.DTO;

namespace Admin.Services.TrackingSettings;

public interface ITrackingSettingsService
{
    Task<List<TrackingTypeOptionDTO>>     GetTrackingTypes(bool onlyActive);
    Task<List<TrackingSettingsItemDTO>>   List(bool onlyActive);
    /// <summary>
    /// Declared non-nullable, so how a missing trackId is reported is left to the implementation.
    /// </summary>
    Task<TrackingSettingsItemDTO>         GetById(long trackId);
    Task<bool>                            Save(TrackingSettingsSaveRequest req, long currentUserId);
    Task<bool>                            Delete(long trackId, long currentUserId);
    /// <summary>
    /// Disable is a separate operation from Delete, and both take a trackId.
    /// </summary>
    Task<bool>                            Disable(long trackId, long currentUserId);
}
