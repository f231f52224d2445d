/*
 * Keeps the lookup masters used to describe activities: features, age ranges, tour categories,
 * tour types, tour themes, tour cities, tour regions and theme categories. Each section has the
 * same shape: a list filtered by onlyActive, a save that takes the whole DTO, and a delete keyed
 * by a long id with an onlyDisable flag. Saves for categories, types, cities and regions return
 * long, while the others return int. Callers must not assume one return type across all sections.
 */
using Admin.DTO;

namespace Admin.Repository.ActivityMasters;

public interface IActivityMastersRepository
{
    // Features ---------------------------------------------------------------

    Task<List<ActivityFeatureMasterDTO>> GetFeatures(bool onlyActive);
    Task<int> SaveFeature(ActivityFeatureMasterDTO dto);
    /// <summary>
    /// All deletes in this interface take the same (id, onlyDisable) pair, so the same caller
    /// pattern works for every master that has one.
    /// </summary>
    Task<int> DeleteFeature(long id, bool onlyDisable);

    // AgeRanges --------------------------------------------------------------

    Task<List<AgeRangeMasterDTO>> GetAgeRanges(bool onlyActive);
    /// <summary>
    /// Age ranges have a list and a save but no delete operation.
    /// </summary>
    Task<int> SaveAgeRange(AgeRangeMasterDTO dto);

    // TourCategory -----------------------------------------------------------

    Task<List<TourCategoryMasterDTO>> GetTourCategories(bool onlyActive);
    Task<long> SaveTourCategory(TourCategoryMasterDTO dto);
    Task<int> DeleteTourCategory(long id, bool onlyDisable);

    // TourType ---------------------------------------------------------------

    Task<List<TourTypeMasterDTO>> GetTourTypes(bool onlyActive);
    Task<long> SaveTourType(TourTypeMasterDTO dto);
    Task<int> DeleteTourType(long id, bool onlyDisable);

    // TourThemes -------------------------------------------------------------

    Task<List<TourThemeMasterDTO>> GetTourThemes(bool onlyActive);
    Task<int> SaveTourTheme(TourThemeMasterDTO dto);
    Task<int> DeleteTourTheme(long id, bool onlyDisable);

    // TourCity ---------------------------------------------------------------

    Task<List<TourCityMasterDTO>> GetTourCities(bool onlyActive);
    Task<long> SaveTourCity(TourCityMasterDTO dto);
    Task<int> DeleteTourCity(long id, bool onlyDisable);

    // TourRegion -------------------------------------------------------------

    Task<List<TourRegionMasterDTO>> GetTourRegions(bool onlyActive);
    Task<long> SaveTourRegion(TourRegionMasterDTO dto);
    Task<int> DeleteTourRegion(long id, bool onlyDisable);

    // ThemeCategory ----------------------------------------------------------

    Task<List<ThemeCategoryMasterDTO>> GetThemeCategories(bool onlyActive);
    Task<int> SaveThemeCategory(ThemeCategoryMasterDTO dto);
    Task<int> DeleteThemeCategory(long id, bool onlyDisable);
}
