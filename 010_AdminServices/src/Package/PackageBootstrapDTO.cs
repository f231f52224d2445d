/*
 * Bundles the lookup lists a package editor needs, each initialised empty so none is null.
 */
using Admin.DTO;

namespace Admin.Services.Package;

public class PackageBootstrapDTO
{
    public List<CurrencyOption> Currencies { get; set; } = new();
    public List<BranchOption> Branches { get; set; } = new();
    public List<RegionNameDTO> Regions { get; set; } = new();
    public List<StaticPackageThemeDTO> Themes { get; set; } = new();
    public List<StaticPackageStyleDTO> Styles { get; set; } = new();
    public List<PackageCountryDTO> Countries { get; set; } = new();
    public List<PackageCityDTO> Cities { get; set; } = new();
    public List<CategoryNameDTO> Categories { get; set; } = new();
}

/// <summary>
/// Key and display value pair; both default to empty strings.
/// </summary>
public class CurrencyOption
{
    public string Key { get; set; } = string.Empty;
    public string Value { get; set; } = string.Empty;
}

/// <summary>
/// Branch option keyed by IATABranchId; the name may be null.
/// </summary>
public class BranchOption
{
    public int IATABranchId { get; set; }
    public string? BranchName { get; set; }
}
