/*
 * Contract for admin permissions: list, save, delete and toggle by int id.
 */
using Admin.DTO;

namespace Admin.Services.Permissions;

public interface IPermissionAdminService
{
    Task<List<PermissionAdminDTO>> GetAll();
    Task<PermissionAdminSaveResult> Save(PermissionAdminSaveRequest request);
    Task<PermissionAdminSaveResult> Delete(int id);
    /// <summary>
    /// The toggle result is a nullable bool.
    /// </summary>
    Task<bool?> ToggleActive(int id);
}
