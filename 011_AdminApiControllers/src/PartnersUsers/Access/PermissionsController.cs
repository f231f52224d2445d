/*
 * Exposes endpoints to list, save, delete and toggle permission records. Each one passes straight
 * through to the injected IPermissionAdminService and wraps the result in Envelope.Ok. Every
 * action requires an authenticated caller holding the "Edit RoleManagement" permission. Service
 * outcomes travel inside the envelope rather than as HTTP status codes.
 */
using Admin.DTO;
using Admin.Models.Common;
using Admin.Services.Permissions;
using AdminApi.Filters;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace AdminApi.Controllers.PartnersUsers.Access;

/// <summary>
/// Manages portal/admin permission records.
/// </summary>
[ApiController]
[Route("api/permissions")]
[Authorize]
public class PermissionsController : ControllerBase
{
    private readonly IPermissionAdminService _svc;

    public PermissionsController(IPermissionAdminService service) => _svc = service;

    [HttpPost("list")]
    [RequirePermission("Edit RoleManagement")]
    public async Task<ActionResult<ApiResponse<IReadOnlyList<PermissionAdminDTO>>>> List()
    {
        var items = await _svc.GetAll();
        // The explicit type argument ties the envelope payload to the declared IReadOnlyList
        // return type.
        return Ok(Envelope.Ok<IReadOnlyList<PermissionAdminDTO>>(items));
    }

    [HttpPost("save")]
    [RequirePermission("Edit RoleManagement")]
    public async Task<ActionResult<ApiResponse<PermissionAdminSaveResult>>> Save(
        [FromBody] PermissionAdminSaveRequest body)
    {
        var r = await _svc.Save(body);
        return Ok(Envelope.Ok(r));
    }

    [HttpDelete("{id:int}")]
    [RequirePermission("Edit RoleManagement")]
    public async Task<ActionResult<ApiResponse<PermissionAdminSaveResult>>> Delete(int id)
    {
        var r = await _svc.Delete(id);
        return Ok(Envelope.Ok(r));
    }

    /// <summary>
    /// Flips the Active flag for a permission.
    /// </summary>
    [HttpPost("{id:int}/toggle")]
    [RequirePermission("Edit RoleManagement")]
    public async Task<ActionResult<ApiResponse<bool?>>> Toggle(int id)
    {
        // The nullable result is passed through unchanged, so a null still goes out inside a
        // successful envelope.
        var newValue = await _svc.ToggleActive(id);
        return Ok(Envelope.Ok(newValue));
    }
}
