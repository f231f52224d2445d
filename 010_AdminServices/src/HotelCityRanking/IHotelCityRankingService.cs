/*
 * Contract for hotel city rankings; list and get by id, while save and reset take the current user
 * id and report a bool.
 */
using Admin.DTO;

namespace Admin.Services.HotelCityRanking;

public interface IHotelCityRankingService
{
    Task<List<HotelCityRankingDTO>> List();
    Task<HotelCityRankingDTO?> GetById(long id);
    Task<bool> Save(HotelCityRankingSaveRequest req, long currentUserId);
    Task<bool> Reset(long id, long currentUserId);
}
