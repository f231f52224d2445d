/*
 * Gives the hotel editor's per-hotel tabs one service that checks input, forwards work to the tabs
 * repository and turns failures into plain results. Every section has the same shape: a list
 * method keyed by the hotel master id, a save method that checks required fields before any
 * repository call, and toggle and delete methods that share one repository call. Repository
 * exceptions inside the try blocks are logged and swallowed, so callers get an empty list, a
 * failed result or false instead of an exception. The meal plan type lookup at the end has no try
 * block.
 */
using Admin.DTO;
using Admin.Repository.HotelTabs;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Admin.Services.HotelTabs
{
    /// <summary>
    /// Keeps no per-call state: the only fields are the repository and logger assigned in the
    /// constructor, so the methods can be called in any order.
    /// </summary>
    public class HotelTabsService : IHotelTabsService
    {
        private IHotelTabsRepository _repo;
        private ILogger<HotelTabsService> _logger;
        public HotelTabsService(IHotelTabsRepository repository, ILogger<HotelTabsService> logger)
        { _repo = repository; _logger = logger; }

        /// <summary>
        /// Returns the rooms of one hotel, with the active flag passed straight to the repository
        /// as a filter. A master id of zero or below short-circuits to an empty list without
        /// touching the repository.
        /// </summary>
        public async Task<List<HotelRoomDTO>> GetRooms(long hotelMasterId, bool active)
        {
            if (hotelMasterId <= 0) return new List<HotelRoomDTO>();
            // A repository exception is logged and an empty list returned, so the caller cannot
            // tell a failed query from a hotel with no rooms.
            try { return await _repo.GetRooms(hotelMasterId, active); }
            catch (Exception ex) { _logger.LogError(ex, "Rooms list failed"); return new List<HotelRoomDTO>(); }
        }

        /// <summary>
        /// The checks run in order and the first failing one's message is returned. They all run
        /// before the try, so input that fails them never reaches the repository. Example: master
        /// id 7 and a name but stock 0 stops at the stock check with "Room stock is required".
        /// </summary>
        public async Task<HotelTabSaveResult> SaveRoom(HotelRoomDTO dto)
        {
            // The owning hotel must already have an id, because every tab row is saved against
            // IHotelMasterId.
            if (dto.IHotelMasterId <= 0) return Fail("Master record not saved yet");
            if (string.IsNullOrWhiteSpace(dto.IHotelRoomName)) return Fail("Room name is required");
            if (dto.IHotelRoomStock <= 0) return Fail("Room stock is required");
            try
            {
                var id = await _repo.SaveRoom(dto);
                // The repository returns the row id, and any value of zero or below counts as
                // failure. The message comes from the incoming room id: above zero reports
                // "Updated" and zero reports "Saved". The id sent back to the caller is the one
                // the repository returned.
                return id > 0 ? Ok(id, dto.IHotelRoomsId > 0 ? "Updated" : "Saved") : Fail("Save failed");
            }
            catch (Exception ex) { _logger.LogError(ex, "Save room failed"); return Fail("Error saving"); }
        }

        /// <summary>
        /// Toggle and delete share DeleteRoom and differ only in the flag, true here and false in
        /// DeleteRoom. Success means the repository returned a value above zero.
        /// </summary>
        public async Task<bool> ToggleRoom(long id)
        {
            try { return await _repo.DeleteRoom(id, true) > 0; }
            catch (Exception ex) { _logger.LogError(ex, "Toggle"); return false; }
        }
        public async Task<bool> DeleteRoom(long id)
        {
            try { return await _repo.DeleteRoom(id, false) > 0; }
            catch (Exception ex) { _logger.LogError(ex, "Delete"); return false; }
        }

        /// <summary>
        /// Images take no active filter, unlike most tabs, so only the master id is passed to the
        /// repository.
        /// </summary>
        public async Task<List<HotelImageDTO>> GetImages(long hotelMasterId)
        {
            if (hotelMasterId <= 0) return new List<HotelImageDTO>();
            try { return await _repo.GetImages(hotelMasterId); }
            catch (Exception ex) { _logger.LogError(ex, "Images list failed"); return new List<HotelImageDTO>(); }
        }

        /// <summary>
        /// Requires a name and an image URL. The URL is only checked for being non-blank, not for
        /// its format.
        /// </summary>
        public async Task<HotelTabSaveResult> SaveImage(HotelImageDTO dto)
        {
            if (dto.IHotelMasterId <= 0) return Fail("Master record not saved yet");
            if (string.IsNullOrWhiteSpace(dto.Name)) return Fail("Name is required");
            if (string.IsNullOrWhiteSpace(dto.Image)) return Fail("Image URL is required");
            try
            {
                var id = await _repo.SaveImage(dto);
                return id > 0 ? Ok(id, dto.HotelImagesId > 0 ? "Updated" : "Saved") : Fail("Save failed");
            }
            catch (Exception ex) { _logger.LogError(ex, "Save image failed"); return Fail("Error saving"); }
        }

        public async Task<bool> ToggleImage(long id)
        {
            try { return await _repo.DeleteImage(id, true) > 0; }
            catch (Exception ex) { _logger.LogError(ex, "Toggle"); return false; }
        }
        public async Task<bool> DeleteImage(long id)
        {
            try { return await _repo.DeleteImage(id, false) > 0; }
            catch (Exception ex) { _logger.LogError(ex, "Delete"); return false; }
        }

        // ===== Seasons =====
        public async Task<List<HotelSeasonDTO>> GetSeasons(long hotelMasterId, bool active)
        {
            if (hotelMasterId <= 0) return new List<HotelSeasonDTO>();
            try { return await _repo.GetSeasons(hotelMasterId, active); }
            catch (Exception ex) { _logger.LogError(ex, "Seasons list failed"); return new List<HotelSeasonDTO>(); }
        }

        public async Task<HotelTabSaveResult> SaveSeason(HotelSeasonDTO dto)
        {
            if (dto.IHotelMasterId <= 0) return Fail("Master record not saved yet");
            if (string.IsNullOrWhiteSpace(dto.HotelSeasonName)) return Fail("Season name is required");
            // A season must carry at least one date range, so an empty HotelSeasonDates list is
            // rejected before saving. The whole DTO, with its dates, goes to the repository in one
            // call.
            if (dto.HotelSeasonDates.Count == 0) return Fail("At least one date range is required");
            try
            {
                var id = await _repo.SaveSeason(dto);
                return id > 0 ? Ok(id, dto.IHotelSeasonId > 0 ? "Updated" : "Saved") : Fail("Save failed");
            }
            catch (Exception ex) { _logger.LogError(ex, "Save season failed"); return Fail("Error saving"); }
        }

        public async Task<bool> ToggleSeason(long id)
        {
            try { return await _repo.DeleteSeason(id, true) > 0; }
            catch (Exception ex) { _logger.LogError(ex, "Toggle"); return false; }
        }
        public async Task<bool> DeleteSeason(long id)
        {
            try { return await _repo.DeleteSeason(id, false) > 0; }
            catch (Exception ex) { _logger.LogError(ex, "Delete"); return false; }
        }

        public async Task<List<HotelCancellationDTO>> GetCancellations(long hotelMasterId, bool active)
        {
            if (hotelMasterId <= 0) return new List<HotelCancellationDTO>();
            try { return await _repo.GetCancellations(hotelMasterId, active); }
            catch (Exception ex) { _logger.LogError(ex, "Cancellations list failed"); return new List<HotelCancellationDTO>(); }
        }

        public async Task<HotelTabSaveResult> SaveCancellation(HotelCancellationDTO dto)
        {
            if (dto.IHotelMasterId <= 0) return Fail("Master record not saved yet");
            // A cancellation rule must name a season (IHotelSeasonId) as well as the hotel. The
            // days value must be positive, so a rule for 0 days is refused.
            if (dto.IHotelSeasonId <= 0) return Fail("Season is required");
            if (dto.IHotelDays <= 0) return Fail("Days is required");
            if (string.IsNullOrWhiteSpace(dto.IHotelCancelDescription)) return Fail("Description is required");
            try
            {
                var id = await _repo.SaveCancellation(dto);
                return id > 0 ? Ok(id, dto.IHotelCancellationId > 0 ? "Updated" : "Saved") : Fail("Save failed");
            }
            catch (Exception ex) { _logger.LogError(ex, "Save cancellation failed"); return Fail("Error saving"); }
        }

        public async Task<bool> ToggleCancellation(long id)
        {
            try { return await _repo.DeleteCancellation(id, true) > 0; }
            catch (Exception ex) { _logger.LogError(ex, "Toggle"); return false; }
        }
        public async Task<bool> DeleteCancellation(long id)
        {
            try { return await _repo.DeleteCancellation(id, false) > 0; }
            catch (Exception ex) { _logger.LogError(ex, "Delete"); return false; }
        }

        public async Task<List<HotelMealPlanDTO>> GetMealPlans(long hotelMasterId, bool active)
        {
            if (hotelMasterId <= 0) return new List<HotelMealPlanDTO>();
            try { return await _repo.GetMealPlans(hotelMasterId, active); }
            catch (Exception ex) { _logger.LogError(ex, "Meal plans list failed"); return new List<HotelMealPlanDTO>(); }
        }

        public async Task<HotelTabSaveResult> SaveMealPlan(HotelMealPlanDTO dto)
        {
            if (dto.IHotelMasterId <= 0) return Fail("Master record not saved yet");
            // A meal plan must point at a meal plan type, the kind listed by GetMealPlanTypes
            // below, and must have a name.
            if (dto.MealPlanTypeMasterId <= 0) return Fail("Meal plan type is required");
            if (string.IsNullOrWhiteSpace(dto.MealPlansName)) return Fail("Meal plan name is required");
            try
            {
                var id = await _repo.SaveMealPlan(dto);
                return id > 0 ? Ok(id, dto.IHotelMealPlansId > 0 ? "Updated" : "Saved") : Fail("Save failed");
            }
            catch (Exception ex) { _logger.LogError(ex, "Save meal plan failed"); return Fail("Error saving"); }
        }

        public async Task<bool> ToggleMealPlan(long id)
        {
            try { return await _repo.DeleteMealPlan(id, true) > 0; }
            catch (Exception ex) { _logger.LogError(ex, "Toggle"); return false; }
        }
        public async Task<bool> DeleteMealPlan(long id)
        {
            try { return await _repo.DeleteMealPlan(id, false) > 0; }
            catch (Exception ex) { _logger.LogError(ex, "Delete"); return false; }
        }

        public async Task<List<HotelSalesStopDTO>> GetSalesStops(long hotelMasterId, bool active)
        {
            if (hotelMasterId <= 0) return new List<HotelSalesStopDTO>();
            try { return await _repo.GetSalesStops(hotelMasterId, active); }
            catch (Exception ex) { _logger.LogError(ex, "Sales stops list failed"); return new List<HotelSalesStopDTO>(); }
        }

        public async Task<HotelTabSaveResult> SaveSalesStop(HotelSalesStopDTO dto)
        {
            if (dto.IHotelMasterId <= 0) return Fail("Master record not saved yet");
            // Both ends of the stop must be set, and a default value for either counts as missing.
            if (dto.HotelStopSalesFrom == default || dto.HotelStopSalesTo == default) return Fail("From/To dates required");
            // Only a From later than To fails. A From equal to To passes, giving a stop that
            // starts and ends on the same day.
            if (dto.HotelStopSalesFrom > dto.HotelStopSalesTo) return Fail("From must be before To");
            try
            {
                var id = await _repo.SaveSalesStop(dto);
                return id > 0 ? Ok(id, dto.HotelStopSalesId > 0 ? "Updated" : "Saved") : Fail("Save failed");
            }
            catch (Exception ex) { _logger.LogError(ex, "Save sales stop failed"); return Fail("Error saving"); }
        }

        public async Task<bool> ToggleSalesStop(long id)
        {
            try { return await _repo.DeleteSalesStop(id, true) > 0; }
            catch (Exception ex) { _logger.LogError(ex, "Toggle"); return false; }
        }
        public async Task<bool> DeleteSalesStop(long id)
        {
            try { return await _repo.DeleteSalesStop(id, false) > 0; }
            catch (Exception ex) { _logger.LogError(ex, "Delete"); return false; }
        }

        /// <summary>
        /// Age ranges have no active filter and are read by master id alone.
        /// </summary>
        public async Task<List<HotelPaxAgeRangeDTO>> GetPaxAgeRanges(long hotelMasterId)
        {
            if (hotelMasterId <= 0) return new List<HotelPaxAgeRangeDTO>();
            try { return await _repo.GetPaxAgeRanges(hotelMasterId); }
            catch (Exception ex) { _logger.LogError(ex, "Pax age list failed"); return new List<HotelPaxAgeRangeDTO>(); }
        }

        public async Task<HotelTabSaveResult> SavePaxAgeRange(HotelPaxAgeRangeDTO dto)
        {
            if (dto.IHotelMasterId <= 0) return Fail("Master record not saved yet");
            // Only the order of the bounds is checked. Min 2 with Max 11 passes, Min 5 with Max 5
            // passes, and Min 12 with Max 5 fails. Zero or negative ages are not rejected here.
            if (dto.MaxAge < dto.MinAge) return Fail("Max age must be ≥ Min age");
            try
            {
                var id = await _repo.SavePaxAgeRange(dto);
                // Saved or Updated is decided by IDHotelContractPaxAgeLimit, the key of this row
                // type.
                return id > 0 ? Ok(id, dto.IDHotelContractPaxAgeLimit > 0 ? "Updated" : "Saved") : Fail("Save failed");
            }
            catch (Exception ex) { _logger.LogError(ex, "Save pax age failed"); return Fail("Error saving"); }
        }

        public async Task<bool> TogglePaxAgeRange(long id)
        {
            try { return await _repo.DeletePaxAgeRange(id, true) > 0; }
            catch (Exception ex) { _logger.LogError(ex, "Toggle"); return false; }
        }
        public async Task<bool> DeletePaxAgeRange(long id)
        {
            try { return await _repo.DeletePaxAgeRange(id, false) > 0; }
            catch (Exception ex) { _logger.LogError(ex, "Delete"); return false; }
        }

        public async Task<List<HotelOfferDTO>> GetOffers(long hotelMasterId, bool active)
        {
            if (hotelMasterId <= 0) return new List<HotelOfferDTO>();
            try { return await _repo.GetOffers(hotelMasterId, active); }
            catch (Exception ex) { _logger.LogError(ex, "Offers list failed"); return new List<HotelOfferDTO>(); }
        }

        public async Task<HotelTabSaveResult> SaveOffer(HotelOfferDTO dto)
        {
            if (dto.IHotelMasterId <= 0) return Fail("Master record not saved yet");
            if (string.IsNullOrWhiteSpace(dto.OfferName)) return Fail("Offer name is required");
            // Offers read the season from HotelSeasonId, while cancellations use IHotelSeasonId.
            // Both must be above zero.
            if (dto.HotelSeasonId <= 0) return Fail("Season is required");
            try
            {
                var id = await _repo.SaveOffer(dto);
                return id > 0 ? Ok(id, dto.IHotelOfferId > 0 ? "Updated" : "Saved") : Fail("Save failed");
            }
            catch (Exception ex) { _logger.LogError(ex, "Save offer failed"); return Fail("Error saving"); }
        }

        public async Task<bool> ToggleOffer(long id)
        {
            try { return await _repo.DeleteOffer(id, true) > 0; }
            catch (Exception ex) { _logger.LogError(ex, "Toggle"); return false; }
        }
        public async Task<bool> DeleteOffer(long id)
        {
            try { return await _repo.DeleteOffer(id, false) > 0; }
            catch (Exception ex) { _logger.LogError(ex, "Delete"); return false; }
        }

        /// <summary>
        /// Returns the meal plan type options straight from the repository. With no try block here,
        /// a repository exception reaches the caller instead of becoming an empty list.
        /// </summary>
        public async Task<List<HotelMealPlanTypeOption>> GetMealPlanTypes() => await _repo.GetMealPlanTypes();

        /// <summary>
        /// Builds a success result that carries the saved row's id and the Saved or Updated
        /// message.
        /// </summary>
        private static HotelTabSaveResult Ok(long id, string msg) => new HotelTabSaveResult { Success = true, Id = id, Message = msg };
        /// <summary>
        /// Builds a failure result. Id is never set, so it keeps the result type's default.
        /// </summary>
        private static HotelTabSaveResult Fail(string msg) => new HotelTabSaveResult { Success = false, Message = msg };
    }
}
