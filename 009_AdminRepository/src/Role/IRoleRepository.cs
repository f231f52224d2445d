/*
 * Contract for roles: role CRUD, permission lookups with optional id and parent filters, and Cax
 * role lookups by customer type or agency type. It also has a name-existence check that takes an
 * optional id to exclude.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Admin.DTO;

namespace Admin.Repository.Role;

public interface IRoleRepository
{
    // Role CRUD
    Task<List<RoleDetailsDTO>> GetAllRoles(int? id = null);
    Task<RoleDetailsDTO?> GetRoleById(int id);
    Task<int> SaveRole(RoleDetailsDTO role);
    Task<int> UpdateRole(RoleDetailsDTO role);
    Task<int> DeleteRole(int id);

    // Permission operations
    Task<List<PermissionItemDTO>> GetAllPermissions(int? id = null, int? parentId = null);
    Task<List<RoleDetailsDTO>> GetGalvazoAccessibleRolesByCustomerTypeId(int? customerTypeId);
    Task<List<RoleDetailsDTO>> GetGalvazoRolesByAgencyType(int? agencyType);
    /// <summary>
    /// All of a role's permissions are passed as one string, not as a list.
    /// </summary>
    Task<int> UpdatePermissions(int roleId, string permissions);
    Task<bool> RoleNameExists(string name, int? excludeId = null);
}
