/*
 * Declares one group of operations for each activity reference table. Each group has a list
 * filtered by onlyActive, a save that returns ActivityMasterSaveResult and, for most tables, a
 * toggle and a delete by id that return bool. Every table repeats this pattern, so a new table
 * takes the same four members.
 */
using Admin.DTO;

namespace Admin.Services.ActivityMasters;

/// <summary>
/// Activity-page reference masters (Features, Age Ranges, Categories, Types, Themes, Cities, Regions,
/// Theme Categories) — back-office maintenance tables.
/// </summary>
public interface IActivityMastersService
{
    // --- Features ---
    Task<List<ActivityFeatureMasterDTO>> GetFeatures(bool onlyActive);
    Task<ActivityMasterSaveResult> SaveFeature(ActivityFeatureMasterDTO dto);
    /// <summary>
    /// Toggle and delete take only the row id, so the method called decides which table is
    /// affected.
    /// </summary>
    Task<bool> ToggleFeature(long id);
    Task<bool> DeleteFeature(long id);

    // --- Age Ranges ---
    Task<List<AgeRangeMasterDTO>> GetAgeRanges(bool onlyActive);
    /// <summary>
    /// Age ranges can only be listed and saved through this contract; no toggle or delete is
    /// declared for them.
    /// </summary>
    Task<ActivityMasterSaveResult> SaveAgeRange(AgeRangeMasterDTO dto);

    // --- Tour Categories ---
    Task<List<TourCategoryMasterDTO>> GetTourCategories(bool onlyActive);
    Task<ActivityMasterSaveResult> SaveTourCategory(TourCategoryMasterDTO dto);
    Task<bool> ToggleTourCategory(long id);
    Task<bool> DeleteTourCategory(long id);

    // --- Tour Types ---
    Task<List<TourTypeMasterDTO>> GetTourTypes(bool onlyActive);
    Task<ActivityMasterSaveResult> SaveTourType(TourTypeMasterDTO dto);
    Task<bool> ToggleTourType(long id);
    Task<bool> DeleteTourType(long id);

    // --- Tour Themes ---
    Task<List<TourThemeMasterDTO>> GetTourThemes(bool onlyActive);
    Task<ActivityMasterSaveResult> SaveTourTheme(TourThemeMasterDTO dto);
    Task<bool> ToggleTourTheme(long id);
    Task<bool> DeleteTourTheme(long id);

    // --- Tour Cities ---
    Task<List<TourCityMasterDTO>> GetTourCities(bool onlyActive);
    Task<ActivityMasterSaveResult> SaveTourCity(TourCityMasterDTO dto);
    Task<bool> ToggleTourCity(long id);
    Task<bool> DeleteTourCity(long id);

    // --- Tour Regions ---
    Task<List<TourRegionMasterDTO>> GetTourRegions(bool onlyActive);
    Task<ActivityMasterSaveResult> SaveTourRegion(TourRegionMasterDTO dto);
    Task<bool> ToggleTourRegion(long id);
    Task<bool> DeleteTourRegion(long id);

    // --- Theme Categories ---
    Task<List<ThemeCategoryMasterDTO>> GetThemeCategories(bool onlyActive);
    Task<ActivityMasterSaveResult> SaveThemeCategory(ThemeCategoryMasterDTO dto);
    Task<bool> ToggleThemeCategory(long id);
    Task<bool> DeleteThemeCategory(long id);
}
