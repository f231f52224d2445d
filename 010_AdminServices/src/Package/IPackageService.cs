/*
 * Contract for package maintenance, plus the storage source for package uploads: a
 * filesystem-style root and a public route.
 */
using Admin.DTO;

namespace Admin.Services.Package;

public interface IPackageService
{
    /// <summary>
    /// The list is filtered by an optional branch id, and the base currency string is passed
    /// through with each call.
    /// </summary>
    Task<List<PackageListItemDTO>> GetAll(int? iataBranchId, string baseCurrency);
    Task<PackageItemDTO?> GetById(long id);
    Task<SavePackageResult> Save(SavePackageRequest req);
    Task<bool> Delete(long id);
    Task<bool> ToggleActive(long id);
    /// <summary>
    /// Bootstrap data is scoped by the same optional branch id that GetAll uses.
    /// </summary>
    Task<PackageBootstrapDTO> GetBootstrap(int? iataBranchId);
}

/// <summary>Configuration source for package uploads.</summary>
public interface IPackageStorageOptions
{
    string UploadRoot { get; }
    string PublicRoute { get; }
}
