/*
 * Contract for recommended hotel settings: list filtered by type, id and an only-active flag,
 * fetch by long id, save from a request, and delete or only disable.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Admin.DTO;

namespace Admin.Repository.RecommendedHotelSettings;

public interface IRecommendedHotelSettingsRepository
{
    Task<List<RecommendedHotelSettingsItemDTO>> List(int type, long recommendedHotelId, bool onlyActive);
    Task<RecommendedHotelSettingsItemDTO?> GetById(long recommendedHotelId);
    Task<bool> Save(RecommendedHotelSettingsSaveRequest req);
    Task<bool> Delete(long recommendedHotelId, bool disableOnly);
}
