/*
 * Exposes text-message settings operations as POST endpoints for signed-in users. Each endpoint
 * passes straight through to the SMS management service and wraps the result in the shared
 * response envelope. Save and delete first read the current user's id and hand it to the service
 * along with the payload. A false result from the service comes back as HTTP 200 with a failed
 * envelope carrying code "400", not as an HTTP error status.
 */
using Admin.DTO;
using Admin.Models.Common;
using AdminApi.Auth;
using AdminApi.Controllers;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace AdminApi.Controllers.SalesMarketing.Crm;



[ApiController]
[Route("api/smsmanagement")]
[Authorize]
public class SMSManagementController : ControllerBase
{
    private readonly Admin.Services.SMSManagement.ISMSManagementService _service;
    private readonly ICurrentUserAccessor _current;
    public SMSManagementController(Admin.Services.SMSManagement.ISMSManagementService service, ICurrentUserAccessor current)
    {
        _service = service;
        _current = current;
    }

    [HttpPost("list")]
    public async Task<ActionResult<ApiResponse<IReadOnlyList<SMSSettingItemDTO>>>> List()
    {
        var rows = await _service.List();
        return Ok(Envelope.Ok<IReadOnlyList<SMSSettingItemDTO>>(rows));
    }

    /// <summary>
    /// The int route constraint keeps a non-numeric id from reaching this action. The service
    /// result is typed as nullable and is wrapped as is, even when null.
    /// </summary>
    [HttpPost("{id:int}")]
    public async Task<ActionResult<ApiResponse<SMSSettingItemDTO?>>> ById(int id)
    {
        var row = await _service.GetById(id);
        return Ok(Envelope.Ok(row));
    }

    [HttpPost("save")]
    public async Task<ActionResult<ApiResponse<object>>> Save([FromBody] SMSSettingItemDTO body)
    {
        // When no current user resolves, the id falls back to 0 and the save still goes ahead.
        // Delete uses the same fallback.
        var userId = _current.Current()?.UserId ?? 0;
        var ok = await _service.Save(body, userId);
        if (!ok) return Ok(Envelope.Fail("Save failed", "400"));
        return Ok(Envelope.Ok("Saved"));
    }

    [HttpPost("{id:int}/delete")]
    public async Task<ActionResult<ApiResponse<object>>> Delete(int id)
    {
        var userId = _current.Current()?.UserId ?? 0;
        var ok = await _service.Delete(id, userId);
        if (!ok) return Ok(Envelope.Fail("Delete failed", "400"));
        return Ok(Envelope.Ok("Deleted"));
    }
}
