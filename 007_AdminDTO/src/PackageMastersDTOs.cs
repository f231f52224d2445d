/*
 * Holds the package master rows the package screens list and save: categories, cities, countries,
 * regions, styles and themes. Each carries its id, its names (Arabic too) and, where the master
 * has a picture, the stored image reference; categories, cities and countries also carry the IATA
 * branch they belong to, and every master its IsActive flag. Columns come back from the procedures
 * by these property names.
 */
namespace Admin.DTO
{
    public class CategoryNameDTO
    {
        public int CategoryID { get; set; }
        public string? Name { get; set; }
        public string? ArabicName { get; set; }
        public string? ImageUrl { get; set; }
        public int IataBranchID { get; set; }
        public bool IsActive { get; set; }
    }

    public class PackageCityDTO
    {
        public string? CityId { get; set; }
        public string? CityName { get; set; }
        public string? CityNameArabic { get; set; }
        public string? ImageUrl { get; set; }
        public int IataBranchID { get; set; }
        public bool IsActive { get; set; }
    }

    public class PackageCountryDTO
    {
        public string? CountryId { get; set; }
        public string? CountryName { get; set; }
        public string? CountryNameArabic { get; set; }
        public string? ImageUrl { get; set; }
        public int IataBranchID { get; set; }
        public bool IsActive { get; set; }
    }

    public class RegionNameDTO
    {
        public int RegionID { get; set; }
        public string? RegionName { get; set; }
        public string? ArabicName { get; set; }
        public string? ImageUrl { get; set; }
        public bool IsActive { get; set; }
    }

    public class StaticPackageStyleDTO
    {
        public long StaticPackageStyleId { get; set; }
        public int StaticPackageStyleCategoryId { get; set; }
        public string? StaticPackageStyleName { get; set; }
        public string? StaticPackageStyleNameAr { get; set; }
        public string? ImageUrl { get; set; }
        public bool IsActive { get; set; }
    }

    public class StaticPackageThemeDTO
    {
        public long StaticPackageThemeId { get; set; }
        public string? StaticPackThemeName { get; set; }
        public string? StaticPackThemeArabicName { get; set; }
        public bool IsActive { get; set; }
    }
}
