/*
 * Contract for recommended hotel settings. Entries are listed by an int type, with an option to
 * return only active ones.
 */
using Admin.DTO;

namespace Admin.Services.RecommendedHotelSettings;

public interface IRecommendedHotelSettingsService
{
    Task<List<RecommendedHotelSettingsItemDTO>> List(int type, bool onlyActive);
    Task<RecommendedHotelSettingsItemDTO?> GetById(long id);
    Task<bool> Save(RecommendedHotelSettingsSaveRequest req, long currentUserId);
    Task<bool> Delete(long id, long currentUserId);
    /// <summary>
    /// Disable is a separate call from Delete, and both take the user id.
    /// </summary>
    Task<bool> Disable(long id, long currentUserId);
}
