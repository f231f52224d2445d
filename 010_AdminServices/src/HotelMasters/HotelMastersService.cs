/*
 * Maintains the shared lookup lists that hotels draw on: facilities, amenities, meal plan types
 * and free-flow tags. Each list has the same operations, all forwarded to the masters repository.
 * There is a list filtered by an active flag, a save that checks required text fields and marks
 * new rows active, and toggle and delete methods that share one repository call. Repository
 * exceptions are logged and turned into an empty list, a failed result or false, so nothing is
 * thrown to the caller from inside the try blocks.
 */
using Admin.DTO;
using Admin.Repository.HotelMasters;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Admin.Services.HotelMasters
{
    public class HotelMastersService : IHotelMastersService
    {
        private IHotelMastersRepository _repo;
        private ILogger<HotelMastersService> _logger;
        public HotelMastersService(IHotelMastersRepository repository, ILogger<HotelMastersService> logger)
        { _repo = repository; _logger = logger; }

        // ===== Facility =====
        public async Task<List<FacilityMasterDTO>> GetFacilities(bool active)
        {
            // These lists belong to no hotel, so there is no id guard. Only the active flag is
            // passed on, and a failure returns an empty list.
            try { return await _repo.GetFacilities(active); }
            catch (Exception ex) { _logger.LogError(ex, "Facilities list failed"); return new List<FacilityMasterDTO>(); }
        }

        public async Task<HotelMasterSaveResult> SaveFacility(FacilityMasterDTO dto)
        {
            // Name and code are both required and checked in that order, so a row missing both
            // reports only the name.
            if (string.IsNullOrWhiteSpace(dto.FacilityName)) return Fail("Name is required");
            if (string.IsNullOrWhiteSpace(dto.FacilityCode)) return Fail("Code is required");
            // Only an id of exactly 0 marks a new row, and that row is saved as active whatever
            // the caller sent. For any other id the service leaves IsActive as sent.
            if (dto.FacilityMasterId == 0) dto.IsActive = true;
            try
            {
                var r = await _repo.SaveFacility(dto);
                // The repository result is only tested for being above zero. Both the id in the
                // success result and the Saved or Updated choice are read from the DTO after the
                // save call returns, not from r.
                return r > 0 ? Ok(dto.FacilityMasterId, dto.FacilityMasterId > 0 ? "Updated" : "Saved") : Fail("Save failed");
            }
            catch (Exception ex) { _logger.LogError(ex, "Save facility failed"); return Fail("Error saving"); }
        }

        /// <summary>
        /// Toggle and delete both go through DeleteFacility and differ only in the flag. Ids here
        /// are int, while the hotel tabs use long.
        /// </summary>
        public async Task<bool> ToggleFacility(int id)
        {
            try { return await _repo.DeleteFacility(id, true) > 0; }
            catch (Exception ex) { _logger.LogError(ex, "Toggle"); return false; }
        }

        public async Task<bool> DeleteFacility(int id)
        {
            try { return await _repo.DeleteFacility(id, false) > 0; }
            catch (Exception ex) { _logger.LogError(ex, "Delete"); return false; }
        }

        // ===== Amenities =====
        public async Task<List<AmenitiesMasterDTO>> GetAmenities(bool active)
        {
            try { return await _repo.GetAmenities(active); }
            catch (Exception ex) { _logger.LogError(ex, "Amenities list failed"); return new List<AmenitiesMasterDTO>(); }
        }

        public async Task<HotelMasterSaveResult> SaveAmenity(AmenitiesMasterDTO dto)
        {
            if (string.IsNullOrWhiteSpace(dto.AmenitiesName)) return Fail("Name is required");
            if (string.IsNullOrWhiteSpace(dto.AmenitiesCode)) return Fail("Code is required");
            // Same rule as for facilities: a new amenity with id 0 is saved as active, after name
            // and then code have been checked.
            if (dto.AmenitiesMasterId == 0) dto.IsActive = true;
            try
            {
                var r = await _repo.SaveAmenity(dto);
                return r > 0 ? Ok(dto.AmenitiesMasterId, dto.AmenitiesMasterId > 0 ? "Updated" : "Saved") : Fail("Save failed");
            }
            catch (Exception ex) { _logger.LogError(ex, "Save amenity failed"); return Fail("Error saving"); }
        }

        public async Task<bool> ToggleAmenity(int id)
        {
            try { return await _repo.DeleteAmenity(id, true) > 0; }
            catch (Exception ex) { _logger.LogError(ex, "Toggle"); return false; }
        }

        public async Task<bool> DeleteAmenity(int id)
        {
            try { return await _repo.DeleteAmenity(id, false) > 0; }
            catch (Exception ex) { _logger.LogError(ex, "Delete"); return false; }
        }

        // ===== Meal Plan Types =====
        public async Task<List<MealPlanTypeMasterDTO>> GetMealPlanTypes(bool active)
        {
            try { return await _repo.GetMealPlanTypes(active); }
            catch (Exception ex) { _logger.LogError(ex, "Meal plan types list failed"); return new List<MealPlanTypeMasterDTO>(); }
        }

        public async Task<HotelMasterSaveResult> SaveMealPlanType(MealPlanTypeMasterDTO dto)
        {
            // A meal plan type needs only a name, since no code is checked.
            if (string.IsNullOrWhiteSpace(dto.MealPlanTypeName)) return Fail("Name is required");
            if (dto.MealPlanTypeMasterId == 0) dto.IsActive = true;
            try
            {
                var r = await _repo.SaveMealPlanType(dto);
                return r > 0 ? Ok(dto.MealPlanTypeMasterId, dto.MealPlanTypeMasterId > 0 ? "Updated" : "Saved") : Fail("Save failed");
            }
            catch (Exception ex) { _logger.LogError(ex, "Save meal plan type failed"); return Fail("Error saving"); }
        }

        public async Task<bool> ToggleMealPlanType(int id)
        {
            try { return await _repo.DeleteMealPlanType(id, true) > 0; }
            catch (Exception ex) { _logger.LogError(ex, "Toggle"); return false; }
        }
        public async Task<bool> DeleteMealPlanType(int id)
        {
            try { return await _repo.DeleteMealPlanType(id, false) > 0; }
            catch (Exception ex) { _logger.LogError(ex, "Delete"); return false; }
        }

        // ===== Free Flow Tags =====
        public async Task<List<FreeFlowTagMasterDTO>> GetFreeFlowTags(bool active)
        {
            try { return await _repo.GetFreeFlowTags(active); }
            catch (Exception ex) { _logger.LogError(ex, "Tags list failed"); return new List<FreeFlowTagMasterDTO>(); }
        }

        public async Task<HotelMasterSaveResult> SaveFreeFlowTag(FreeFlowTagMasterDTO dto)
        {
            // A tag needs only its name. A new tag with id 0 is saved as active, as in the other
            // lists.
            if (string.IsNullOrWhiteSpace(dto.HotelFreeFlowTagName)) return Fail("Tag name is required");
            if (dto.HotelFreeFlowTagId == 0) dto.IsActive = true;
            try
            {
                var r = await _repo.SaveFreeFlowTag(dto);
                return r > 0 ? Ok(dto.HotelFreeFlowTagId, dto.HotelFreeFlowTagId > 0 ? "Updated" : "Saved") : Fail("Save failed");
            }
            catch (Exception ex) { _logger.LogError(ex, "Save tag failed"); return Fail("Error saving"); }
        }

        public async Task<bool> ToggleFreeFlowTag(int id)
        {
            try { return await _repo.DeleteFreeFlowTag(id, true) > 0; }
            catch (Exception ex) { _logger.LogError(ex, "Toggle"); return false; }
        }
        public async Task<bool> DeleteFreeFlowTag(int id)
        {
            try { return await _repo.DeleteFreeFlowTag(id, false) > 0; }
            catch (Exception ex) { _logger.LogError(ex, "Delete"); return false; }
        }

        /// <summary>
        /// The success result takes its id from the caller's DTO, as passed in by the save methods
        /// above.
        /// </summary>
        private static HotelMasterSaveResult Ok(long id, string msg) => new HotelMasterSaveResult { Success = true, Id = id, Message = msg };
        /// <summary>
        /// Fail leaves Id at its default, so callers should read Success before using Id.
        /// </summary>
        private static HotelMasterSaveResult Fail(string msg) => new HotelMasterSaveResult { Success = false, Message = msg };
    }
}
