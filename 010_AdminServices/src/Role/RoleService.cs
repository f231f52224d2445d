/*
 * Serves role administration. It reads and writes roles and their permission lists through the
 * role repository, and supplies company, branch and customer-type lookups from a second
 * repository. SaveRole carries most of the rules: it checks the name, rejects duplicates, then
 * either updates or inserts. Most other methods forward to a repository. SaveRole and DeleteRole
 * catch exceptions, log them as errors and return a result object with a message instead of
 * throwing.
 */
using Microsoft.Extensions.Logging;
using Admin.DTO;
using Admin.Repository.Role;
using Admin.Repository.Lookup;

namespace Admin.Services.Role
{
    /// <summary>
    /// Outcome of SaveRole. Id holds the updated role's id or the id returned for a new role, and
    /// stays at 0 when a check fails before any save.
    /// </summary>
    public class SaveRoleResult
    {
        public bool Success { get; set; }
        public int Id { get; set; }
        public string Message { get; set; }
    }

    /// <summary>
    /// Outcome of DeleteRole; unlike SaveRoleResult it carries no id.
    /// </summary>
    public class DeleteRoleResult
    {
        public bool Success { get; set; }
        public string Message { get; set; }
    }

    public class RoleService : IRoleService
    {
        private readonly IRoleRepository roleRepository;
        private readonly ILookupRepository lookupRepository;
        private readonly ILogger<RoleService> logger;

        public RoleService(IRoleRepository roleRepository, ILookupRepository lookupRepository, ILogger<RoleService> logger)
        {
            this.roleRepository = roleRepository;
            this.lookupRepository = lookupRepository;
            this.logger = logger;
        }

        public async Task<List<RoleDetailsDTO>> GetAllRoles()
        {
            return await roleRepository.GetAllRoles();
        }

        public async Task<RoleDetailsDTO> GetRoleById(int id)
        {
            return await roleRepository.GetRoleById(id);
        }

        public async Task<SaveRoleResult> SaveRole(SaveRoleRequest request)
        {
            if (string.IsNullOrWhiteSpace(request.Name))
            {
                return new SaveRoleResult { Success = false, Message = "Name is required" };
            }

            // Edit is chosen only when Mode is "Edit" in any letter case and Id is positive. Any
            // other combination inserts a new role, for example Mode "Edit" with Id 0.
            var isEdit = string.Equals(request.Mode, "Edit", StringComparison.OrdinalIgnoreCase) && request.Id > 0;

            // On edit, the role's own id is excluded from the duplicate check, so a role can keep
            // its current name. On insert, every existing role counts.
            if (await roleRepository.RoleNameExists(request.Name, isEdit ? request.Id : (int?)null))
            {
                return new SaveRoleResult { Success = false, Message = "A role with this name already exists" };
            }

            // Name and Description are trimmed, and missing role and permission lists become empty
            // strings, so the repository never receives null for those two lists.
            var dto = new RoleDetailsDTO
            {
                Id = request.Id,
                Name = request.Name.Trim(),
                Description = request.Description?.Trim(),
                CustomerTypeId = request.CustomerTypeId,
                AccessibleRoles = request.AccessibleRoles ?? string.Empty,
                Permissions = request.PermissionList ?? string.Empty
            };

            try
            {
                if (isEdit)
                {
                    await roleRepository.UpdateRole(dto);
                    return new SaveRoleResult { Success = true, Id = request.Id, Message = "Role updated successfully" };
                }

                // A returned id of zero or less is reported as a failed create rather than as an
                // error.
                var newId = await roleRepository.SaveRole(dto);
                return new SaveRoleResult
                {
                    Success = newId > 0,
                    Id = newId,
                    Message = newId > 0 ? "Role created successfully" : "Failed to create role"
                };
            }
            catch (Exception ex)
            {
                logger.LogError(ex, "SaveRole failed");
                return new SaveRoleResult { Success = false, Message = "An error occurred while saving the role" };
            }
        }

        public async Task<DeleteRoleResult> DeleteRole(int id)
        {
            try
            {
                var rows = await roleRepository.DeleteRole(id);
                // Zero affected rows is reported as the role being attached to a user, and any
                // exception gives the caller the same message.
                return rows <= 0
                    ? new DeleteRoleResult { Success = false, Message = "Role cannot be deleted as it is attached to a user" }
                    : new DeleteRoleResult { Success = true, Message = "Role deleted successfully" };
            }
            catch (Exception ex)
            {
                logger.LogError(ex, "DeleteRole failed for id {Id}", id);
                return new DeleteRoleResult { Success = false, Message = "Role cannot be deleted as it is attached to a user" };
            }
        }

        public async Task<bool> CheckRoleNameUnique(string name, int? excludeId)
        {
            // Inverts the existence check, so true means the name is free; excludeId lets an
            // edited role keep its own name.
            return !await roleRepository.RoleNameExists(name, excludeId);
        }

        public async Task<List<PermissionItemDTO>> GetAllPermissions()
        {
            return await roleRepository.GetAllPermissions();
        }

        public async Task<List<RoleDetailsDTO>> GetAccessibleRolesByCustomerType(int customerTypeId)
        {
            return await roleRepository.GetGalvazoAccessibleRolesByCustomerTypeId(customerTypeId);
        }

        public async Task<List<RoleDetailsDTO>> GetRolesByAgencyType(int agencyType)
        {
            return await roleRepository.GetGalvazoRolesByAgencyType(agencyType);
        }

        public async Task<int> UpdateRolePermissions(int roleId, List<int> permissionIds)
        {
            // Duplicate ids are dropped and the rest are sorted ascending before joining. For
            // example, [5, 2, 5] becomes "2,5", and an empty list gives an empty string.
            var csv = string.Join(",", permissionIds.Distinct().OrderBy(x => x));
            return await roleRepository.UpdatePermissions(roleId, csv);
        }

        public async Task<List<CompanyDTO>> GetCompanies()
        {
            return await lookupRepository.GetActiveCompanies();
        }

        public async Task<List<BranchDTO>> GetBranchesForCompany(int companyId)
        {
            return await lookupRepository.GetBranchesForCompany(companyId);
        }

        public async Task<List<CustomerTypeDTO>> GetCustomerTypes()
        {
            return await lookupRepository.GetCustomerTypes();
        }
    }
}
