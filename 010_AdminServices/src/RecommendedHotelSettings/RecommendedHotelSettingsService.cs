/*
 * Thin service over the recommended hotel repository that checks ids and required save fields
 * before calling it. Invalid input returns false or null without a repository call, and exceptions
 * are not caught here.
 */
using Admin.DTO;
using Admin.Repository.RecommendedHotelSettings;

namespace Admin.Services.RecommendedHotelSettings;

public class RecommendedHotelSettingsService : IRecommendedHotelSettingsService
{
    private readonly IRecommendedHotelSettingsRepository _repository;

    public RecommendedHotelSettingsService(IRecommendedHotelSettingsRepository repository)
    {
        _repository = repository;
    }

    public async Task<List<RecommendedHotelSettingsItemDTO>> List(int type, bool onlyActive)
        => await _repository.List(type, 0, onlyActive);

    public async Task<RecommendedHotelSettingsItemDTO?> GetById(long id)
        => id > 0 ? await _repository.GetById(id) : null;

    public async Task<bool> Save(RecommendedHotelSettingsSaveRequest req, long currentUserId)
    {
        // A request needs a positive CaxHotelId and a non-blank HotelName, otherwise false.
        if (req is null || req.CaxHotelId <= 0 || string.IsNullOrWhiteSpace(req.HotelName)) return false;
        return await _repository.Save(req);
    }

    public async Task<bool> Delete(long id, long currentUserId)
        => id > 0 && await _repository.Delete(id, disableOnly: false);

    public async Task<bool> Disable(long id, long currentUserId)
        => id > 0 && await _repository.Delete(id, disableOnly: true);
}
