/*
 * Flight-hotel cross-selling contract: list, load detail, search hotel options by city code, save,
 * toggle and delete.
 */
using Admin.DTO;
namespace Admin.Repository.FlightHotelCrossSelling;
public interface IFlightHotelCrossSellingRepository
{
    Task<List<FlightHotelCrossSellingDTO>> GetAll();
    Task<FlightHotelCrossSellingDetailDTO?> GetById(int id);
    Task<List<CrossSellingHotelOption>> SearchHotels(string cityCode);
    Task<bool> Save(FlightHotelCrossSellingSaveRequest req);
    Task<int> Toggle(int id);
    Task<int> Delete(int id);
}
