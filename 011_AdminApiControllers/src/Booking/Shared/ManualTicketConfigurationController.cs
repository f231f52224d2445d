/*
 * Exposes list, save, delete and toggle for manual ticket configuration records. Each action is a
 * thin call into the manual ticket configuration service, guarded by a named permission. Save,
 * Delete and Toggle return the service's save result inside a success envelope, so any failure the
 * service reports travels inside that result rather than as a failed envelope.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Admin.DTO;
using Admin.Models.Common;
using Admin.Services.ManualTicketConfiguration;
using AdminApi.Filters;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace AdminApi.Controllers.Booking.Shared;

/// <summary>
/// Manual Ticket Configuration (legacy "Manual Import" menu). 4 actions:
/// List / Save / Delete / Toggle.
/// </summary>
[ApiController]
[Route("api/admin/manualticketconfiguration")]
[Authorize]
public class ManualTicketConfigurationController : ControllerBase
{
    private readonly IManualTicketConfigurationService _service;
    public ManualTicketConfigurationController(IManualTicketConfigurationService service) { _service = service; }

    [HttpPost("list")]
    [RequirePermission("View ManualTicket")]
    public async Task<ActionResult<ApiResponse<IReadOnlyList<ManualTicketConfigurationDTO>>>> List()
    {
        var rows = await _service.List();
        return Ok(Envelope.Ok<IReadOnlyList<ManualTicketConfigurationDTO>>(rows));
    }

    /// <summary>
    /// Two permission names are listed here, and the RequirePermission filter decides how they
    /// combine.
    /// </summary>
    [HttpPost("save")]
    [RequirePermission("Save ManualTicket", "Edit ManualTicket")]
    public async Task<ActionResult<ApiResponse<ManualTicketConfigurationSaveResult>>> Save(
        [FromBody] ManualTicketConfigurationSaveRequest body)
    {
        var result = await _service.Save(body);
        return Ok(Envelope.Ok(result));
    }

    /// <summary>
    /// Delete is the only route in this controller that uses the HTTP DELETE verb; the others are
    /// POST.
    /// </summary>
    [HttpDelete("{id:long}")]
    [RequirePermission("Edit ManualTicket")]
    public async Task<ActionResult<ApiResponse<ManualTicketConfigurationSaveResult>>> Delete(long id)
    {
        var result = await _service.Delete(id);
        return Ok(Envelope.Ok(result));
    }

    /// <summary>
    /// Only the id is sent, and the request carries no target state.
    /// </summary>
    [HttpPost("{id:long}/toggle")]
    [RequirePermission("Edit ManualTicket")]
    public async Task<ActionResult<ApiResponse<ManualTicketConfigurationSaveResult>>> Toggle(long id)
    {
        var result = await _service.Toggle(id);
        return Ok(Envelope.Ok(result));
    }
}
