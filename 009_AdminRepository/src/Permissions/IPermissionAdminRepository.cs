/*
 * Contract for administering permission entries: list, save, delete, toggle the active state, and
 * count the children of an entry.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Admin.DTO;

namespace Admin.Repository.Permissions;

public interface IPermissionAdminRepository
{
    Task<List<PermissionAdminDTO>> GetAll();
    Task<int> Save(PermissionAdminDTO dto);
    Task<int> Delete(int id);
    /// <summary>
    /// The result is a nullable bool, so three outcomes are possible.
    /// </summary>
    Task<bool?> ToggleActive(int id);
    Task<int> CountChildren(int id);
}
