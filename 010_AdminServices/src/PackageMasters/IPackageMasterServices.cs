/*
 * Contracts for four package masters: style, theme, category and city. One options type holds
 * their upload roots and public routes.
 */
using Admin.DTO;

namespace Admin.Services.PackageMasters;

public interface IPackageStyleService
{
    Task<List<StaticPackageStyleDTO>> GetAll();
    Task<SimpleSaveResult> Save(SaveStyleRequest req);
    /// <summary>
    /// Style and theme have the same shape: list, save, disable and delete, with a long id.
    /// </summary>
    Task<bool> Disable(long id);
    Task<bool> Delete(long id);
}

public interface IPackageThemeService
{
    Task<List<StaticPackageThemeDTO>> GetAll();
    Task<SimpleSaveResult> Save(SaveThemeRequest req);
    Task<bool> Disable(long id);
    Task<bool> Delete(long id);
}

/// <summary>
/// Category and city lists are filtered by an optional branch id.
/// </summary>
public interface IPackageCategoryService
{
    Task<List<CategoryNameDTO>> GetAll(int? iataBranchId);
    Task<SimpleSaveResult> Save(SaveCategoryRequest req);
}

public interface IPackageCityService
{
    Task<List<PackageCityDTO>> GetSavedCities(int? iataBranchId);
    Task<SimpleSaveResult> Save(SaveCityRequest req);
    /// <summary>
    /// City activation is toggled with an int id, unlike the long ids used for styles and themes.
    /// </summary>
    Task<bool> ToggleActive(int cityId);
}

/// <summary>
/// Has four upload roots but only three public routes; there is no theme public route property.
/// </summary>
public interface IPackageMasterStorageOptions
{
    string StyleRoot    { get; }
    string ThemeRoot    { get; }
    string CategoryRoot { get; }
    string CityRoot     { get; }
    string StylePublic  { get; }
    string CategoryPublic { get; }
    string CityPublic   { get; }
}
