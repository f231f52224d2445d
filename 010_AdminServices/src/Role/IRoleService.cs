/*
 * Contract for roles and their permissions. It also exposes company, branch and customer type
 * lookups.
 */
using Admin.DTO;

namespace Admin.Services.Role;

public interface IRoleService
{
    Task<List<RoleDetailsDTO>> GetAllRoles();
    Task<RoleDetailsDTO?> GetRoleById(int id);
    Task<SaveRoleResult> SaveRole(SaveRoleRequest request);
    Task<DeleteRoleResult> DeleteRole(int id);
    /// <summary>
    /// The exclude id is nullable and passed alongside the name being checked.
    /// </summary>
    Task<bool> CheckRoleNameUnique(string name, int? excludeId);
    Task<List<PermissionItemDTO>> GetAllPermissions();
    /// <summary>
    /// Roles can be filtered by customer type id or by agency type.
    /// </summary>
    Task<List<RoleDetailsDTO>> GetAccessibleRolesByCustomerType(int customerTypeId);
    Task<List<RoleDetailsDTO>> GetRolesByAgencyType(int agencyType);
    /// <summary>
    /// Permission ids are passed as a list for one role, and an int comes back.
    /// </summary>
    Task<int> UpdateRolePermissions(int roleId, List<int> permissionIds);
    Task<List<CompanyDTO>> GetCompanies();
    Task<List<BranchDTO>> GetBranchesForCompany(int companyId);
    Task<List<CustomerTypeDTO>> GetCustomerTypes();
}
