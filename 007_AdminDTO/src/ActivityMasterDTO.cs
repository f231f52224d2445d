/*
 * Defines the lookup masters an activity draws on (features, age ranges, tour categories, types,
 * themes, cities, regions and theme categories) and the result returned when one is saved. Most
 * pair a name with an Ar-suffixed twin, and each one starts active because IsActive defaults to
 * true. TourTypeMasterDTO and TourThemeMasterDTO carry both the id and the name of a parent
 * category.
 */
namespace Admin.DTO
{
    public class ActivityFeatureMasterDTO
    {
        public long IActivityFeatureMasterId { get; set; }
        public string? IActivityFeatureName { get; set; }
        public string? IActivityFeatureNameAr { get; set; }
        /// <summary>
        /// Defaults to true, so a master built without touching IsActive is active; it has to be
        /// set to false explicitly to make it inactive.
        /// </summary>
        public bool IsActive { get; set; } = true;
    }

    public class AgeRangeMasterDTO
    {
        public long AgeRangeId { get; set; }
        public int PaxTypeId { get; set; }
        /// <summary>
        /// MinAge and MaxAge are ints, so fractional ages cannot be held here, unlike the decimal
        /// child and infant ages in ActivityPriceDTO.
        /// </summary>
        public int MinAge { get; set; }
        public int MaxAge { get; set; }
        public bool IsActive { get; set; } = true;
    }

    public class TourCategoryMasterDTO
    {
        public long TourCategoryId { get; set; }
        public string? TourCategoryName { get; set; }
        public string? TourCategoryNameAr { get; set; }
        public bool IsActive { get; set; } = true;
    }

    public class TourTypeMasterDTO
    {
        public long TourTypeMasterId { get; set; }
        public long TourCategoryId { get; set; }
        /// <summary>
        /// The category name is set independently of TourCategoryId, and nothing in this class
        /// keeps the two in step.
        /// </summary>
        public string? TourCategoryName { get; set; }
        public string? TourTypeName { get; set; }
        public string? TourTypeNameAr { get; set; }
        public bool IsActive { get; set; } = true;
    }

    public class TourThemeMasterDTO
    {
        public long TourThemeId { get; set; }
        public long ThemeCategoryId { get; set; }
        public string? ThemeCategoryName { get; set; }
        public string? TourThemeName { get; set; }
        public string? TourThemeNameAr { get; set; }
        public string? ThemeImage { get; set; }
        public bool IsActive { get; set; } = true;
    }

    public class TourCityMasterDTO
    {
        public long TourCityMasterId { get; set; }
        public string? Name { get; set; }
        public string? NameAr { get; set; }
        public bool IsActive { get; set; } = true;
    }

    public class TourRegionMasterDTO
    {
        public long TourRegionMasterId { get; set; }
        public string? Name { get; set; }
        public string? NameAr { get; set; }
        public bool IsActive { get; set; } = true;
    }

    public class ThemeCategoryMasterDTO
    {
        public long ThemeCategoryId { get; set; }
        public string? ThemeCategoryName { get; set; }
        public string? ThemeCategoryNameAr { get; set; }
        public bool IsActive { get; set; } = true;
    }

    /// <summary>
    /// A result built without setting Id reads 0, and Message stays null unless assigned.
    /// </summary>
    public class ActivityMasterSaveResult
    {
        public bool Success { get; set; }
        public string? Message { get; set; }
        public long Id { get; set; }
    }
}
