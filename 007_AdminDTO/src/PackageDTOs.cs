/*
 * Holds a holiday package as the package editor loads and saves it (PackageItemDTO, stored whole
 * as JSON with its multi-value id lists also kept as comma-separated columns), its itinerary days,
 * and the lighter row the package list shows (PackageListItemDTO).
 */
namespace Admin.DTO
{
    /// <summary>
    /// Full package shape for the editor. Its first eleven properties match PackageListItemDTO name
    /// for name and type for type, so a rename in one class has to be made in the other to keep
    /// both in step.
    /// </summary>
    public class PackageItemDTO
    {
        public long PackageId { get; set; }
        public string? Packagename { get; set; }
        public string? Culture { get; set; }
        public string? Currency { get; set; }
        public int Duration { get; set; }
        public DateTime? ValidFrom { get; set; }
        public DateTime? ValidTo { get; set; }
        public bool IsActive { get; set; }
        public int IataBranchID { get; set; }
        public string? IATABranchIDs { get; set; }
        public string? CategoryName { get; set; }
        /// <summary>
        /// Every id list here, and the image list below, starts as an empty list rather than null,
        /// so a package built in code can be enumerated without null checks.
        /// </summary>
        public List<int> CountryId { get; set; } = new();
        public List<int> CityId { get; set; } = new();
        public List<int> CategoryID { get; set; } = new();
        public List<int> RegionID { get; set; } = new();
        public List<int> StaticPackageThemeId { get; set; } = new();
        public List<int> StaticPackageStyleId { get; set; } = new();
        public bool IsRecommended { get; set; }
        public bool IsDeal { get; set; }
        public bool IsBasedOnPackageTotalPrice { get; set; }
        public bool IsPackageBasedOnPlanner { get; set; }
        public bool IsEnquiry { get; set; }
        public List<string> PacakgeImage { get; set; } = new();
        public int UniqueImageId { get; set; }
        /// <summary>
        /// Unlike the lists, Itineray starts as null, so a package may carry no itinerary at all;
        /// check it before reading Days.
        /// </summary>
        public PackageItineraryDTO? Itineray { get; set; }
    }

    public class PackageItineraryDTO
    {
        /// <summary>
        /// Days starts empty, and each day carries only its DayId.
        /// </summary>
        public List<PackageItineraryDayDTO> Days { get; set; } = new();
    }

    public class PackageItineraryDayDTO
    {
        public int DayId { get; set; }
    }

    /// <summary>
    /// No id lists, images or itinerary, so each list row stays light.
    /// </summary>
    public class PackageListItemDTO
    {
        public long PackageId { get; set; }
        public string? Packagename { get; set; }
        public string? Culture { get; set; }
        public string? Currency { get; set; }
        public int Duration { get; set; }
        public DateTime? ValidFrom { get; set; }
        public DateTime? ValidTo { get; set; }
        public bool IsActive { get; set; }
        public int IataBranchID { get; set; }
        public string? IATABranchIDs { get; set; }
        public string? CategoryName { get; set; }
    }
}
