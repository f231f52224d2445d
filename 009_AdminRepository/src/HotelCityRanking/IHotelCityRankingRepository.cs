/*
 * Hotel city ranking contract: list, load, save, and reset a ranking by long id.
 */
using Admin.DTO;
namespace Admin.Repository.HotelCityRanking;
public interface IHotelCityRankingRepository
{
    Task<List<HotelCityRankingDTO>> List();
    Task<HotelCityRankingDTO?> GetById(long id);
    Task<int> Save(HotelCityRankingSaveRequest req);
    Task<int> Reset(long id);
}
