/*
 * Contract for flight-hotel cross-selling entries keyed by int id: a summary list, a detail read,
 * hotel options searched by city code, and save, toggle and delete results.
 */
using Admin.DTO;

namespace Admin.Services.FlightHotelCrossSelling;

public interface IFlightHotelCrossSellingService
{
    Task<List<FlightHotelCrossSellingDTO>> GetAll();
    Task<FlightHotelCrossSellingDetailDTO?> GetById(int id);
    Task<List<CrossSellingHotelOption>> SearchHotels(string cityCode);
    Task<FlightHotelCrossSellingSaveResult> Save(FlightHotelCrossSellingSaveRequest req);
    Task<FlightHotelCrossSellingSaveResult> Toggle(int id);
    Task<FlightHotelCrossSellingSaveResult> Delete(int id);
}
