/*
 * Contract that lists packages and checks package availability, both for a given current user id.
 */
namespace Admin.Services.PackageAvailabilityCheck;

public interface IPackageAvailabilityCheckService
{
    Task<List<Admin.DTO.PackageLookupItemDTO>> ListPackages(long currentUserId);
    Task<List<Admin.DTO.PackageAvailabilityRowDTO>> Check(Admin.DTO.PackageAvailabilityCheckRequest req, long currentUserId);
}
