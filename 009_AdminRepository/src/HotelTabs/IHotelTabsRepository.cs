/*
 * Edits the per-hotel tabs of a hotel master record: rooms, images, seasons, cancellations, meal
 * plans, sales stops, pax age ranges and offers. Each tab is listed by hotel master id, saved from
 * its DTO with a long result, and deleted by id with an onlyDisable flag. Seasons, meal plans and
 * offers also load child rows by the parent row's own id.
 */
using Admin.DTO;
namespace Admin.Repository.HotelTabs;
public interface IHotelTabsRepository
{
    Task<List<HotelRoomDTO>> GetRooms(long hotelMasterId, bool onlyActive);
    Task<long> SaveRoom(HotelRoomDTO dto);
    Task<int> DeleteRoom(long id, bool onlyDisable);
    /// <summary>
    /// Unlike most tabs, images and pax age ranges are listed without an active filter.
    /// </summary>
    Task<List<HotelImageDTO>> GetImages(long hotelMasterId);
    Task<long> SaveImage(HotelImageDTO dto);
    Task<int> DeleteImage(long id, bool onlyDisable);
    Task<List<HotelSeasonDTO>> GetSeasons(long hotelMasterId, bool onlyActive);
    Task<List<HotelSeasonDateDTO>> GetSeasonDates(long seasonId);
    Task<long> SaveSeason(HotelSeasonDTO dto);
    Task<int> DeleteSeason(long id, bool onlyDisable);
    Task<List<HotelCancellationDTO>> GetCancellations(long hotelMasterId, bool onlyActive);
    Task<long> SaveCancellation(HotelCancellationDTO dto);
    Task<int> DeleteCancellation(long id, bool onlyDisable);
    Task<List<HotelMealPlanDTO>> GetMealPlans(long hotelMasterId, bool onlyActive);
    Task<List<HotelMealPlanChildRateDTO>> GetMealPlanChildRates(long mealPlanId);
    Task<long> SaveMealPlan(HotelMealPlanDTO dto);
    Task<int> DeleteMealPlan(long id, bool onlyDisable);
    Task<List<HotelSalesStopDTO>> GetSalesStops(long hotelMasterId, bool onlyActive);
    Task<long> SaveSalesStop(HotelSalesStopDTO dto);
    Task<int> DeleteSalesStop(long id, bool onlyDisable);
    Task<List<HotelPaxAgeRangeDTO>> GetPaxAgeRanges(long hotelMasterId);
    Task<long> SavePaxAgeRange(HotelPaxAgeRangeDTO dto);
    Task<int> DeletePaxAgeRange(long id, bool onlyDisable);
    Task<List<HotelOfferDTO>> GetOffers(long hotelMasterId, bool onlyActive);
    Task<List<HotelRateDetailDTO>> GetOfferRateDetails(long offerId);
    Task<long> SaveOffer(HotelOfferDTO dto);
    Task<int> DeleteOffer(long id, bool onlyDisable);
    /// <summary>
    /// Returns meal plan type option rows and takes no filter argument.
    /// </summary>
    Task<List<HotelMealPlanTypeOption>> GetMealPlanTypes();
}
