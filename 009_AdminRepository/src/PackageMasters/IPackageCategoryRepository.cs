/*
 * Holds four contracts for package master data: categories, cities, styles and themes. Categories,
 * styles and themes are read with an optional id whose default is zero, and each is saved as a
 * whole DTO. Cities are listed by a B2B flag and saved from plain arguments, in the same way as
 * package countries.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Admin.DTO;

namespace Admin.Repository.PackageMasters;

public interface IPackageCategoryRepository
{
    Task<List<CategoryNameDTO>> GetCategories(long categoryId = 0);
    Task<bool> SaveCategory(CategoryNameDTO dto);
}

public interface IPackageCityRepository
{
    Task<List<PackageCityDTO>> GetCities(bool isB2b);
    /// <summary>
    /// The arguments have the same shape as the package country InsertOrUpdate: name, image URL,
    /// id, Arabic name and IATA branch.
    /// </summary>
    Task<long> InsertOrUpdate(string cityName, string imageUrl, int cityId, string cityNameArabic, int iataBranchId);
    Task<int> DisableCity(int cityId, bool isActive);
}

public interface IPackageStyleRepository
{
    Task<List<StaticPackageStyleDTO>> GetStyles(long styleId = 0, bool onlyActive = false);
    Task<bool> SaveStyle(StaticPackageStyleDTO dto);
    /// <summary>
    /// Style and theme deletes take the same onlyDisable flag that the group master and hotel
    /// settings deletes use.
    /// </summary>
    Task<bool> DeleteStyle(long styleId, bool onlyDisable);
}

public interface IPackageThemeRepository
{
    Task<List<StaticPackageThemeDTO>> GetThemes(long themeId = 0, bool onlyActive = false);
    Task<bool> SaveTheme(StaticPackageThemeDTO dto);
    Task<bool> DeleteTheme(long themeId, bool onlyDisable);
}
