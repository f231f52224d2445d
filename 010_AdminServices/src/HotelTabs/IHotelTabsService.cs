/*
 * Contract for the per-hotel tabs of a hotel master record: rooms, images, seasons, cancellations,
 * meal plans, sales stops, pax age ranges and offers. Each tab is listed by hotelMasterId, and all
 * but images and pax age ranges also take an active-only switch. Rows are saved from their DTO and
 * toggled or deleted by their own long id. Every save returns HotelTabSaveResult, and a final
 * lookup lists meal plan type options.
 */
using Admin.DTO;

namespace Admin.Services.HotelTabs;

public interface IHotelTabsService
{
    // Rooms
    Task<List<HotelRoomDTO>> GetRooms(long hotelMasterId, bool onlyActive);
    /// <summary>
    /// No hotelMasterId argument is passed on save, unlike on the list reads.
    /// </summary>
    Task<HotelTabSaveResult> SaveRoom(HotelRoomDTO dto);
    Task<bool> ToggleRoom(long id);
    Task<bool> DeleteRoom(long id);

    // Images
    Task<List<HotelImageDTO>> GetImages(long hotelMasterId);
    /// <summary>
    /// Images are listed without an active-only switch, yet they can still be toggled here.
    /// </summary>
    Task<HotelTabSaveResult> SaveImage(HotelImageDTO dto);
    Task<bool> ToggleImage(long id);
    Task<bool> DeleteImage(long id);

    // Seasons
    Task<List<HotelSeasonDTO>> GetSeasons(long hotelMasterId, bool onlyActive);
    Task<HotelTabSaveResult> SaveSeason(HotelSeasonDTO dto);
    Task<bool> ToggleSeason(long id);
    Task<bool> DeleteSeason(long id);

    // Cancellations
    Task<List<HotelCancellationDTO>> GetCancellations(long hotelMasterId, bool onlyActive);
    Task<HotelTabSaveResult> SaveCancellation(HotelCancellationDTO dto);
    Task<bool> ToggleCancellation(long id);
    Task<bool> DeleteCancellation(long id);

    // Meal Plans
    Task<List<HotelMealPlanDTO>> GetMealPlans(long hotelMasterId, bool onlyActive);
    Task<HotelTabSaveResult> SaveMealPlan(HotelMealPlanDTO dto);
    Task<bool> ToggleMealPlan(long id);
    Task<bool> DeleteMealPlan(long id);

    // Sales Stops
    Task<List<HotelSalesStopDTO>> GetSalesStops(long hotelMasterId, bool onlyActive);
    Task<HotelTabSaveResult> SaveSalesStop(HotelSalesStopDTO dto);
    Task<bool> ToggleSalesStop(long id);
    Task<bool> DeleteSalesStop(long id);

    // Pax Age Ranges
    Task<List<HotelPaxAgeRangeDTO>> GetPaxAgeRanges(long hotelMasterId);
    Task<HotelTabSaveResult> SavePaxAgeRange(HotelPaxAgeRangeDTO dto);
    Task<bool> TogglePaxAgeRange(long id);
    Task<bool> DeletePaxAgeRange(long id);

    // Offers
    Task<List<HotelOfferDTO>> GetOffers(long hotelMasterId, bool onlyActive);
    Task<HotelTabSaveResult> SaveOffer(HotelOfferDTO dto);
    Task<bool> ToggleOffer(long id);
    Task<bool> DeleteOffer(long id);

    // Lookups
    Task<List<HotelMealPlanTypeOption>> GetMealPlanTypes();
}
