/*
 * Validates and saves the tour and activity master lists through one injected repository:
 * features, age ranges, tour categories, types, themes, cities, regions and theme categories. Each
 * list follows the same pattern. List calls pass the active flag straight through. Save calls
 * check required fields, mark new rows active, call the repository and turn its returned number
 * into a success or failure result. Toggle and delete share one repository method per list.
 * Exceptions from repository calls are logged and become an empty list, a failed result or false.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.Extensions.Logging;
using Admin.Repository.ActivityMasters;
using Admin.DTO;

namespace Admin.Services.ActivityMasters
{
    public class ActivityMastersService : IActivityMastersService
    {
        /// <summary>
        /// This is the only data source for all eight lists, and the service keeps no other state,
        /// so calls can arrive in any order.
        /// </summary>
        private readonly IActivityMastersRepository _repository;
        private readonly ILogger<ActivityMastersService> _logger;

        public ActivityMastersService(IActivityMastersRepository repository, ILogger<ActivityMastersService> logger)
        {
            _repository = repository;
            _logger = logger;
        }

        public async Task<List<ActivityFeatureMasterDTO>> GetFeatures(bool active)
        {
            // A repository failure is logged and returned as an empty list, so a caller cannot
            // tell an error from a list that really is empty.
            try { return await _repository.GetFeatures(active); }
            catch (Exception ex) { _logger.LogError(ex, "Features list failed"); return new(); }
        }

        public async Task<ActivityMasterSaveResult> SaveFeature(ActivityFeatureMasterDTO dto)
        {
            // Checks run in order and the first missing value decides the message, so a request
            // with both names blank reports only the English one.
            if (string.IsNullOrWhiteSpace(dto.IActivityFeatureName))
                return Fail("Name is required");
            if (string.IsNullOrWhiteSpace(dto.IActivityFeatureNameAr))
                return Fail("Arabic name is required");
            // New rows from the master screen are active by default.
            if (dto.IActivityFeatureMasterId == 0) dto.IsActive = true;
            // Only an id of exactly 0 gets the active default. A negative id keeps the caller's
            // IsActive, yet it still gets the Saved message below because it is not above 0.
            try
            {
                var id = await _repository.SaveFeature(dto);
                // The repository's return value is only tested for being positive. The result Id
                // is read from the DTO after the call, and the message comes from the incoming id:
                // 5 gives Updated, 0 gives Saved.
                return id > 0 ? Ok(dto.IActivityFeatureMasterId, dto.IActivityFeatureMasterId > 0 ? "Updated" : "Saved") : Fail("Save failed");
            }
            catch (Exception ex) { _logger.LogError(ex, "Save feature failed"); return Fail("Error saving"); }
        }

        /// <summary>
        /// Toggle and delete call the same repository method and differ only in the onlyDisable
        /// flag. Either reports success only when at least one row was affected, so an unknown id
        /// gives false.
        /// </summary>
        public async Task<bool> ToggleFeature(long id)
        {
            try { var rows = await _repository.DeleteFeature(id, onlyDisable: true); return rows > 0; }
            catch (Exception ex) { _logger.LogError(ex, "Toggle feature"); return false; }
        }
        public async Task<bool> DeleteFeature(long id)
        {
            try { var rows = await _repository.DeleteFeature(id, onlyDisable: false); return rows > 0; }
            catch (Exception ex) { _logger.LogError(ex, "Delete feature"); return false; }
        }

        public async Task<List<AgeRangeMasterDTO>> GetAgeRanges(bool active)
        {
            try { return await _repository.GetAgeRanges(active); }
            catch (Exception ex) { _logger.LogError(ex, "Age range list failed"); return new(); }
        }

        public async Task<ActivityMasterSaveResult> SaveAgeRange(AgeRangeMasterDTO dto)
        {
            // A PaxTypeId of 0 is accepted; only negative values are rejected.
            if (dto.PaxTypeId < 0) return Fail("Passenger type is required");
            if (dto.MinAge < 0) return Fail("Min age must be >= 0");
            // Equal bounds are allowed, so 2 to 2 passes while 5 to 3 is rejected. Unlike the
            // other saves, age ranges get no active default here.
            if (dto.MaxAge < dto.MinAge) return Fail("Max age must be >= min age");
            try
            {
                var id = await _repository.SaveAgeRange(dto);
                // As with features, the Id is read from the DTO, and the message depends on
                // whether AgeRangeId was above 0 on entry.
                return id > 0 ? Ok(dto.AgeRangeId, dto.AgeRangeId > 0 ? "Updated" : "Saved") : Fail("Save failed");
            }
            catch (Exception ex) { _logger.LogError(ex, "Save age range failed"); return Fail("Error saving"); }
        }

        // Tour Category
        public async Task<List<TourCategoryMasterDTO>> GetTourCategories(bool active)
        {
            try { return await _repository.GetTourCategories(active); }
            catch (Exception ex) { _logger.LogError(ex, "Tour categories list failed"); return new(); }
        }
        public async Task<ActivityMasterSaveResult> SaveTourCategory(TourCategoryMasterDTO dto)
        {
            if (string.IsNullOrWhiteSpace(dto.TourCategoryName)) return Fail("Name is required");
            // New rows from the master screen are active by default.
            if (dto.TourCategoryId == 0) dto.IsActive = true;
            try
            {
                var id = await _repository.SaveTourCategory(dto);
                // For tour categories, types, cities and regions, the result Id is the
                // repository's returned value rather than the DTO's. A result of 0 or less is
                // treated as a failed save.
                return id > 0 ? Ok(id, dto.TourCategoryId > 0 ? "Updated" : "Saved") : Fail("Save failed");
            }
            catch (Exception ex) { _logger.LogError(ex, "Save tour category failed"); return Fail("Error saving"); }
        }
        /// <summary>
        /// The one-line toggle and delete follow the feature pattern: the same repository method
        /// with the other onlyDisable flag, true only when rows were affected.
        /// </summary>
        public async Task<bool> ToggleTourCategory(long id) { try { return await _repository.DeleteTourCategory(id, onlyDisable: true) > 0; } catch (Exception ex) { _logger.LogError(ex, "Toggle"); return false; } }
        public async Task<bool> DeleteTourCategory(long id) { try { return await _repository.DeleteTourCategory(id, onlyDisable: false) > 0; } catch (Exception ex) { _logger.LogError(ex, "Delete"); return false; } }

        // Tour Type
        public async Task<List<TourTypeMasterDTO>> GetTourTypes(bool active)
        {
            try { return await _repository.GetTourTypes(active); }
            catch (Exception ex) { _logger.LogError(ex, "Tour types list failed"); return new(); }
        }
        public async Task<ActivityMasterSaveResult> SaveTourType(TourTypeMasterDTO dto)
        {
            if (string.IsNullOrWhiteSpace(dto.TourTypeName)) return Fail("Name is required");
            // A tour type must carry a positive tour category id; only the sign is checked here.
            if (dto.TourCategoryId <= 0) return Fail("Tour category is required");
            // New rows from the master screen are active by default.
            if (dto.TourTypeMasterId == 0) dto.IsActive = true;
            try
            {
                var id = await _repository.SaveTourType(dto);
                return id > 0 ? Ok(id, dto.TourTypeMasterId > 0 ? "Updated" : "Saved") : Fail("Save failed");
            }
            catch (Exception ex) { _logger.LogError(ex, "Save tour type failed"); return Fail("Error saving"); }
        }
        public async Task<bool> ToggleTourType(long id) { try { return await _repository.DeleteTourType(id, onlyDisable: true) > 0; } catch (Exception ex) { _logger.LogError(ex, "Toggle"); return false; } }
        public async Task<bool> DeleteTourType(long id) { try { return await _repository.DeleteTourType(id, onlyDisable: false) > 0; } catch (Exception ex) { _logger.LogError(ex, "Delete"); return false; } }

        // Tour Theme
        public async Task<List<TourThemeMasterDTO>> GetTourThemes(bool active)
        {
            try { return await _repository.GetTourThemes(active); }
            catch (Exception ex) { _logger.LogError(ex, "Tour themes list failed"); return new(); }
        }
        public async Task<ActivityMasterSaveResult> SaveTourTheme(TourThemeMasterDTO dto)
        {
            if (string.IsNullOrWhiteSpace(dto.TourThemeName)) return Fail("Name is required");
            if (string.IsNullOrWhiteSpace(dto.TourThemeNameAr)) return Fail("Arabic name is required");
            // A theme needs both names and a positive theme category id. Its result Id is read
            // from the DTO, as for features.
            if (dto.ThemeCategoryId <= 0) return Fail("Theme category is required");
            // New rows from the master screen are active by default.
            if (dto.TourThemeId == 0) dto.IsActive = true;
            try
            {
                var id = await _repository.SaveTourTheme(dto);
                return id > 0 ? Ok(dto.TourThemeId, dto.TourThemeId > 0 ? "Updated" : "Saved") : Fail("Save failed");
            }
            catch (Exception ex) { _logger.LogError(ex, "Save tour theme failed"); return Fail("Error saving"); }
        }
        public async Task<bool> ToggleTourTheme(long id) { try { return await _repository.DeleteTourTheme(id, onlyDisable: true) > 0; } catch (Exception ex) { _logger.LogError(ex, "Toggle"); return false; } }
        public async Task<bool> DeleteTourTheme(long id) { try { return await _repository.DeleteTourTheme(id, onlyDisable: false) > 0; } catch (Exception ex) { _logger.LogError(ex, "Delete"); return false; } }

        // Tour City
        public async Task<List<TourCityMasterDTO>> GetTourCities(bool active)
        {
            try { return await _repository.GetTourCities(active); }
            catch (Exception ex) { _logger.LogError(ex, "Tour cities list failed"); return new(); }
        }
        public async Task<ActivityMasterSaveResult> SaveTourCity(TourCityMasterDTO dto)
        {
            // Cities and regions check only the name; no Arabic name is required for them.
            if (string.IsNullOrWhiteSpace(dto.Name)) return Fail("Name is required");
            // New rows from the master screen are active by default.
            if (dto.TourCityMasterId == 0) dto.IsActive = true;
            try
            {
                var id = await _repository.SaveTourCity(dto);
                return id > 0 ? Ok(id, dto.TourCityMasterId > 0 ? "Updated" : "Saved") : Fail("Save failed");
            }
            catch (Exception ex) { _logger.LogError(ex, "Save tour city failed"); return Fail("Error saving"); }
        }
        public async Task<bool> ToggleTourCity(long id) { try { return await _repository.DeleteTourCity(id, onlyDisable: true) > 0; } catch (Exception ex) { _logger.LogError(ex, "Toggle"); return false; } }
        public async Task<bool> DeleteTourCity(long id) { try { return await _repository.DeleteTourCity(id, onlyDisable: false) > 0; } catch (Exception ex) { _logger.LogError(ex, "Delete"); return false; } }

        // Tour Region
        public async Task<List<TourRegionMasterDTO>> GetTourRegions(bool active)
        {
            try { return await _repository.GetTourRegions(active); }
            catch (Exception ex) { _logger.LogError(ex, "Tour regions list failed"); return new(); }
        }
        public async Task<ActivityMasterSaveResult> SaveTourRegion(TourRegionMasterDTO dto)
        {
            if (string.IsNullOrWhiteSpace(dto.Name)) return Fail("Name is required");
            // New rows from the master screen are active by default.
            if (dto.TourRegionMasterId == 0) dto.IsActive = true;
            try
            {
                var id = await _repository.SaveTourRegion(dto);
                return id > 0 ? Ok(id, dto.TourRegionMasterId > 0 ? "Updated" : "Saved") : Fail("Save failed");
            }
            catch (Exception ex) { _logger.LogError(ex, "Save tour region failed"); return Fail("Error saving"); }
        }
        public async Task<bool> ToggleTourRegion(long id) { try { return await _repository.DeleteTourRegion(id, onlyDisable: true) > 0; } catch (Exception ex) { _logger.LogError(ex, "Toggle"); return false; } }
        public async Task<bool> DeleteTourRegion(long id) { try { return await _repository.DeleteTourRegion(id, onlyDisable: false) > 0; } catch (Exception ex) { _logger.LogError(ex, "Delete"); return false; } }

        // Theme Category
        public async Task<List<ThemeCategoryMasterDTO>> GetThemeCategories(bool active)
        {
            try { return await _repository.GetThemeCategories(active); }
            catch (Exception ex) { _logger.LogError(ex, "Theme categories list failed"); return new(); }
        }
        public async Task<ActivityMasterSaveResult> SaveThemeCategory(ThemeCategoryMasterDTO dto)
        {
            if (string.IsNullOrWhiteSpace(dto.ThemeCategoryName)) return Fail("Name is required");
            // Theme categories need both names, checked in English-then-Arabic order.
            if (string.IsNullOrWhiteSpace(dto.ThemeCategoryNameAr)) return Fail("Arabic name is required");
            // New rows from the master screen are active by default.
            if (dto.ThemeCategoryId == 0) dto.IsActive = true;
            try
            {
                var id = await _repository.SaveThemeCategory(dto);
                return id > 0 ? Ok(dto.ThemeCategoryId, dto.ThemeCategoryId > 0 ? "Updated" : "Saved") : Fail("Save failed");
            }
            catch (Exception ex) { _logger.LogError(ex, "Save theme category failed"); return Fail("Error saving"); }
        }
        public async Task<bool> ToggleThemeCategory(long id) { try { return await _repository.DeleteThemeCategory(id, onlyDisable: true) > 0; } catch (Exception ex) { _logger.LogError(ex, "Toggle"); return false; } }
        public async Task<bool> DeleteThemeCategory(long id) { try { return await _repository.DeleteThemeCategory(id, onlyDisable: false) > 0; } catch (Exception ex) { _logger.LogError(ex, "Delete"); return false; } }

        /// <summary>
        /// Ok carries the id and message back to the screen. Fail leaves Id at its default, so
        /// callers should check Success before reading Id.
        /// </summary>
        private static ActivityMasterSaveResult Ok(long id, string msg) => new() { Success = true, Id = id, Message = msg };
        private static ActivityMasterSaveResult Fail(string msg) => new() { Success = false, Message = msg };
    }
}
