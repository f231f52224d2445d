/*
 * Contract for checking package availability from a request, which returns rows, plus a lookup
 * list of packages.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Admin.DTO;

namespace Admin.Repository.PackageAvailabilityCheck;

public interface IPackageAvailabilityCheckRepository
{
    Task<List<PackageAvailabilityRowDTO>> Check(PackageAvailabilityCheckRequest req);
    Task<List<PackageLookupItemDTO>> ListPackages();
}
