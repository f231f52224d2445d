/*
 * Passes tracking-setting reads and writes to the repository, adding only id and request checks
 * before each write. The list and type lookups pass 0 as the repository's leading arguments.
 * Delete and Disable share one repository call that differs only in its boolean flag.
 */
using Microsoft.Extensions.Logging;
using Admin.Repository.TrackingSettings;
using Admin.DTO;

namespace Admin.Services.TrackingSettings;

public class TrackingSettingsService : ITrackingSettingsService
{
    private readonly ITrackingSettingsRepository _repository;

    public TrackingSettingsService(ITrackingSettingsRepository repository, ILogger<TrackingSettingsService> logger)
    {
        _repository = repository;
    }

    public async Task<List<TrackingTypeOptionDTO>> GetTrackingTypes(bool onlyActive)
        => await _repository.GetTrackingTypes(0, onlyActive);

    public async Task<List<TrackingSettingsItemDTO>> List(bool onlyActive)
        => await _repository.GetList(0, 0, 0, onlyActive);

    public async Task<TrackingSettingsItemDTO?> GetById(long trackId)
        => trackId > 0 ? await _repository.GetById(trackId) : null;

    public async Task<bool> Save(TrackingSettingsSaveRequest req, long currentUserId)
    {
        // A null request, or one without a positive track type and branch id, returns false
        // without reaching the repository. Otherwise success means the repository returned a value
        // above zero.
        if (req == null || req.TrackTypeId <= 0 || req.BranchId <= 0) return false;
        return await _repository.Save(req) > 0;
    }

    /// <summary>
    /// A non-positive id short-circuits to false without a call. This passes false to the
    /// repository's Delete, and Disable passes true.
    /// </summary>
    public async Task<bool> Delete(long trackId, long currentUserId)
        => trackId > 0 && await _repository.Delete(trackId, false);

    public async Task<bool> Disable(long trackId, long currentUserId)
        => trackId > 0 && await _repository.Delete(trackId, true);
}
