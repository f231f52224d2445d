/*
 * Contract for package group masters. Every call takes the current user id, and GetList can limit
 * results to active groups.
 */
using Admin.DTO;

namespace Admin.Services.PackageGroupMaster;

public interface IPackageGroupMasterService
{
    Task<List<PackageGroupMasterDTO>> GetList(bool onlyActive, long currentUserId);
    /// <summary>
    /// The result is nullable, so an id with no match has to be handled.
    /// </summary>
    Task<PackageGroupMasterDTO?> GetById(long id, long currentUserId);
    Task<PackageGroupMasterSaveResult> Save(SavePackageGroupMasterRequest req, long currentUserId);
    Task<bool> Toggle(long id, long currentUserId);
    Task<bool> Delete(long id, long currentUserId);
}
