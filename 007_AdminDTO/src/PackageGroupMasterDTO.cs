/*
 * Carries a package group's id, its name and Ar variant and its active flag, a save request that
 * adds nothing to it, and a result that returns the saved group's IPackageGroupMasterId.
 */
namespace Admin.DTO
{
    public class PackageGroupMasterDTO
    {
        public long IPackageGroupMasterId { get; set; }
        public string? PackageGroupName { get; set; }
        public string? PackageGroupNameAr { get; set; }
        public bool IsActive { get; set; }
    }

    public class SavePackageGroupMasterRequest : PackageGroupMasterDTO
    {
    }

    public class PackageGroupMasterSaveResult
    {
        public bool Success { get; set; }
        public string? Message { get; set; }
        public long IPackageGroupMasterId { get; set; }
    }
}
