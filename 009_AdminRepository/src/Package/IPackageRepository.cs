/*
 * Contract for packages keyed by a long package id: save, delete, activate, list summaries and
 * fetch one full item.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Admin.DTO;

namespace Admin.Repository.Package;

public interface IPackageRepository
{
    Task<long> SavePackage(PackageItemDTO item);
    Task<long> DeletePackage(long packageId);
    Task<long> ActivatePackage(long packageId);
    /// <summary>
    /// The listing uses its own list-item type, while GetPackage returns the same PackageItemDTO
    /// that SavePackage accepts.
    /// </summary>
    Task<List<PackageListItemDTO>> GetAllPackages();
    Task<PackageItemDTO?> GetPackage(long packageId);
}
