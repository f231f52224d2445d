/*
 * Contract for package countries, plus a separate storage source with its own upload root and
 * public route.
 */
using Admin.DTO;

namespace Admin.Services.PackageCountry;

public interface IPackageCountryService
{
    Task<List<PackageCountryDTO>> GetSavedCountries(int? iataBranchId);
    Task<SaveCountryResult> SaveCountry(SavePackageCountryRequest request);
    Task<bool> ToggleActive(int countryId);
    /// <summary>
    /// Delete is keyed by country name, while ToggleActive takes a numeric country id.
    /// </summary>
    Task<bool> DeleteCountry(string countryName);
}

public interface IPackageCountryStorageOptions
{
    string UploadRoot { get; }
    string PublicRoute { get; }
}
