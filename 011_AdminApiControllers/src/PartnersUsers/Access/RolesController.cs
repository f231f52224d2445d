/*
 * Serves role administration to authenticated callers, with each action delegating to the role
 * service and wrapping the result in the response envelope. The company, branch, customer type and
 * permission lookups carry only the class-level Authorize. The role actions also carry
 * RequirePermission with view, add or edit role-management names. Each action that changes roles
 * or their permissions calls Invalidate on the permission catalog after the service call. Service
 * failures come back as HTTP 200 with "400" or "404" in the envelope.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Admin.DTO;
using Admin.Models.Common;
using Admin.Models.Requests.Roles;
using Admin.Models.Responses.Roles;
using Admin.Repository.Permissions;
using Admin.Services.Role;
using AdminApi.Filters;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;

namespace AdminApi.Controllers.PartnersUsers.Access
{
    [ApiController]
    [Route("api/roles")]
    [Authorize]
    public class RolesController : ControllerBase
    {
        private readonly IRoleService _service;
        /// <summary>
        /// Permission catalog used only by the write actions, which invalidate it and never read
        /// from it.
        /// </summary>
        private readonly IPermissionCatalog _catalog;

        public RolesController(IRoleService service, IPermissionCatalog catalog, ILogger<RolesController> logger)
        {
            _service = service;
            _catalog = catalog;
        }

        [HttpPost("companies")]
        public async Task<ActionResult<ApiResponse<IReadOnlyList<CompanyDTO>>>> Companies()
        {
            var data = (await _service.GetCompanies()).ToList();
            return Ok(Envelope.Ok<IReadOnlyList<CompanyDTO>>(data));
        }

        [HttpPost("branches")]
        public async Task<ActionResult<ApiResponse<IReadOnlyList<BranchDTO>>>> Branches([FromBody] GetRolesBranchesRequest body)
        {
            // A missing body sends company id 0 to the service.
            var data = (await _service.GetBranchesForCompany(body?.CompanyId ?? 0)).ToList();
            return Ok(Envelope.Ok<IReadOnlyList<BranchDTO>>(data));
        }

        [HttpPost("customertypes")]
        public async Task<ActionResult<ApiResponse<IReadOnlyList<CustomerTypeDTO>>>> CustomerTypes()
        {
            var data = (await _service.GetCustomerTypes()).ToList();
            return Ok(Envelope.Ok<IReadOnlyList<CustomerTypeDTO>>(data));
        }

        [HttpPost("permissions")]
        public async Task<ActionResult<ApiResponse<IReadOnlyList<PermissionItemDTO>>>> Permissions()
        {
            var data = (await _service.GetAllPermissions()).ToList();
            return Ok(Envelope.Ok<IReadOnlyList<PermissionItemDTO>>(data));
        }

        [HttpPost("list")]
        [RequirePermission("View RoleManagement")]
        public async Task<ActionResult<ApiResponse<IReadOnlyList<RoleDetailsDTO>>>> GetAll()
        {
            var data = (await _service.GetAllRoles()).ToList();
            return Ok(Envelope.Ok<IReadOnlyList<RoleDetailsDTO>>(data));
        }

        /// <summary>
        /// The int route constraint means a non-numeric id does not match this action at all.
        /// </summary>
        [HttpPost("{id:int}")]
        [RequirePermission("View RoleManagement")]
        public async Task<ActionResult<ApiResponse<RoleDetailsDTO>>> Get(int id)
        {
            var data = await _service.GetRoleById(id);
            if (data == null) return Ok(Envelope.Fail($"Role {id} not found", "404"));
            return Ok(Envelope.Ok(data));
        }

        [HttpPost("byagencytype/{agencyType:int}")]
        [RequirePermission("View RoleManagement")]
        public async Task<ActionResult<ApiResponse<IReadOnlyList<RoleDetailsDTO>>>> ByAgencyType(int agencyType)
        {
            var data = (await _service.GetRolesByAgencyType(agencyType)).ToList();
            return Ok(Envelope.Ok<IReadOnlyList<RoleDetailsDTO>>(data));
        }

        [HttpPost("accessiblebycustomertype/{customerTypeId:int}")]
        [RequirePermission("View RoleManagement")]
        public async Task<ActionResult<ApiResponse<IReadOnlyList<RoleDetailsDTO>>>> AccessibleByCustomerType(int customerTypeId)
        {
            var data = (await _service.GetAccessibleRolesByCustomerType(customerTypeId)).ToList();
            return Ok(Envelope.Ok<IReadOnlyList<RoleDetailsDTO>>(data));
        }

        [HttpPost("nameavailable")]
        [RequirePermission("Add RoleManagement", "Edit RoleManagement")]
        public async Task<ActionResult<ApiResponse<NameAvailableResponse>>> NameAvailable(
            [FromBody] RoleNameAvailableRequest body)
        {
            // A missing body checks an empty name with a null Id. Uniqueness is returned as data,
            // so a taken name is still a successful envelope.
            var response = new NameAvailableResponse
            {
                Unique = await _service.CheckRoleNameUnique(body?.Name ?? string.Empty, body?.Id),
            };
            return Ok(Envelope.Ok(response));
        }

        [HttpPost("save")]
        [RequirePermission("Add RoleManagement", "Edit RoleManagement")]
        public async Task<ActionResult<ApiResponse<SaveResult>>> Save([FromBody] SaveRoleRequest body)
        {
            // The service reports Success, Message and Id. On failure its message becomes the
            // envelope error with "400".
            var result = await _service.SaveRole(body);
            if (!result.Success) return Ok(Envelope.Fail(result.Message, "400"));
            // Invalidate runs only after a successful save, so a rejected save leaves the catalog
            // as it was.
            _catalog.Invalidate();
            var dto = new SaveResult { Id = result.Id };
            return Ok(Envelope.Ok<SaveResult>(dto, result.Message));
        }

        [HttpDelete("{id:int}")]
        [RequirePermission("Edit RoleManagement")]
        public async Task<ActionResult<ApiResponse<object>>> Delete(int id)
        {
            var result = await _service.DeleteRole(id);
            if (!result.Success) return Ok(Envelope.Fail(result.Message, "400"));
            // Follows the same order as Save. A null service message is replaced with "Deleted".
            _catalog.Invalidate();
            return Ok(Envelope.Ok(result.Message ?? "Deleted"));
        }

        [HttpPost("management/save")]
        [RequirePermission("Edit RoleManagement", "Add RoleManagement")]
        public async Task<ActionResult<ApiResponse<RoleManagementSaveResponse>>> SaveManagement(
            [FromBody] PermissionAssignmentRequest body)
        {
            // A null Permissions list is replaced with an empty list before the call. The row
            // count returned by the service is echoed to the client as Rows.
            var rows = await _service.UpdateRolePermissions(body.RoleId, body.Permissions ?? new List<int>());
            // Unlike Save and Delete, this action has no success check, so the catalog is
            // invalidated after every call that completes.
            _catalog.Invalidate();
            var response = new RoleManagementSaveResponse { Rows = rows };
            return Ok(Envelope.Ok<RoleManagementSaveResponse>(response, "Permissions saved"));
        }
    }
}
