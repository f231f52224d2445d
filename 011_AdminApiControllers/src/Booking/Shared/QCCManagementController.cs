/*
 * Manages queue-to-client records: list, read by id, save, toggle and delete. Each action
 * delegates to the QCC management service behind a named permission. The write actions pass the
 * current user's id, or 0 when no user is resolved. They turn the service's boolean into a success
 * or failure envelope, and both are sent with HTTP 200.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Admin.DTO;
using Admin.Models.Common;
using Admin.Services.QCCManagement;
using AdminApi.Auth;
using AdminApi.Filters;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace AdminApi.Controllers.Booking.Shared;

/// <summary>
/// Queue to Client Management. 5 actions: List / GetById /
/// Save / Toggle (enable) / Delete.
/// </summary>
[ApiController]
[Route("api/qccmanagement")]
[Authorize]
public class QCCManagementController : ControllerBase
{
    private readonly IQCCManagementService _service;
    private readonly ICurrentUserAccessor _current;

    public QCCManagementController(IQCCManagementService service, ICurrentUserAccessor current)
    {
        _service = service;
        _current = current;
    }

    [HttpPost("list")]
    [RequirePermission("View QCC")]
    public async Task<ActionResult<ApiResponse<IReadOnlyList<QCCManagementItemDTO>>>> List()
    {
        var rows = await _service.List();
        return Ok(Envelope.Ok<IReadOnlyList<QCCManagementItemDTO>>(rows));
    }

    /// <summary>
    /// Even this read is a POST, and the route constrains the id to int.
    /// </summary>
    [HttpPost("{id:int}")]
    [RequirePermission("View QCC", "Edit QCC")]
    public async Task<ActionResult<ApiResponse<QCCManagementItemDTO>>> GetById(int id)
    {
        var row = await _service.GetById(id);
        return Ok(Envelope.Ok(row));
    }

    [HttpPost("save")]
    [RequirePermission("Save QCC", "Edit QCC")]
    public async Task<ActionResult<ApiResponse<object>>> Save(
        [FromBody] QCCManagementSaveRequest body)
    {
        long userId = _current.Current()?.UserId ?? 0;
        bool ok = await _service.Save(body, userId);
        // A false result becomes a generic failure message that does not say why the save failed.
        if (!ok) return Ok(Envelope.Fail("Save failed"));
        return Ok(Envelope.Ok("Saved"));
    }

    /// <summary>
    /// The enable permission name is listed together with Edit QCC, and the RequirePermission
    /// filter decides how they combine.
    /// </summary>
    [HttpPost("{id:int}/toggle")]
    [RequirePermission("EnableQccEnable", "Edit QCC")]
    public async Task<ActionResult<ApiResponse<object>>> Toggle(int id)
    {
        long userId = _current.Current()?.UserId ?? 0;
        bool ok = await _service.Toggle(id, userId);
        if (!ok) return Ok(Envelope.Fail("Toggle failed"));
        return Ok(Envelope.Ok("Status toggled"));
    }

    /// <summary>
    /// Deletion is a POST to a delete sub-route rather than the HTTP DELETE verb, unlike the manual
    /// ticket controller.
    /// </summary>
    [HttpPost("{id:int}/delete")]
    [RequirePermission("Delete QCC")]
    public async Task<ActionResult<ApiResponse<object>>> Delete(int id)
    {
        long userId = _current.Current()?.UserId ?? 0;
        bool ok = await _service.Delete(id, userId);
        if (!ok) return Ok(Envelope.Fail("Delete failed"));
        return Ok(Envelope.Ok("Deleted"));
    }
}
