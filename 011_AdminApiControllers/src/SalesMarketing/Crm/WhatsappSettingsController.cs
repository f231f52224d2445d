/*
 * Serves list, fetch, save, toggle and delete for chat-messaging settings over POST routes. Each
 * action forwards to the settings service and wraps its result in the shared envelope. Write
 * operations resolve the caller's user id first and pass it to the service. A false result becomes
 * an HTTP 200 response whose envelope is marked failed with code "400".
 */
using Admin.Models.Common;
using AdminApi.Auth;
using AdminApi.Controllers;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Admin.DTO;

namespace AdminApi.Controllers.SalesMarketing.Crm;



[ApiController]
[Route("api/whatsappsettings")]
[Authorize]
public class WhatsappSettingsController : ControllerBase
{
    private readonly Admin.Services.WhatsappSettings.IWhatsappSettingsService _service;
    private readonly ICurrentUserAccessor _current;
    public WhatsappSettingsController(Admin.Services.WhatsappSettings.IWhatsappSettingsService service, ICurrentUserAccessor current)
    {
        _service = service;
        _current = current;
    }

    [HttpPost("list")]
    public async Task<ActionResult<ApiResponse<IReadOnlyList<WhatsappSettingsDTO>>>> List()
    {
        var rows = await _service.List();
        return Ok(Envelope.Ok<IReadOnlyList<WhatsappSettingsDTO>>(rows));
    }

    /// <summary>
    /// Ids here are long, while the text-message endpoints use int. The route constraint rejects
    /// values that don't parse as long before the action runs.
    /// </summary>
    [HttpPost("{id:long}")]
    public async Task<ActionResult<ApiResponse<WhatsappSettingsDTO?>>> ById(long id)
    {
        var row = await _service.GetById(id);
        return Ok(Envelope.Ok(row));
    }

    /// <summary>
    /// Save takes its own save-request type rather than the DTO that List and ById return, so the
    /// posted shape can differ from the one read back.
    /// </summary>
    [HttpPost("save")]
    public async Task<ActionResult<ApiResponse<object>>> Save([FromBody] WhatsappSettingsSaveRequest body)
    {
        var userId = _current.Current()?.UserId ?? 0;
        var ok = await _service.Save(body, userId);
        if (!ok) return Ok(Envelope.Fail("Save failed", "400"));
        return Ok(Envelope.Ok("Saved"));
    }

    [HttpPost("{id:long}/toggle")]
    public async Task<ActionResult<ApiResponse<object>>> Toggle(long id)
    {
        // Falls back to user id 0 when no current user is available, as Save and Delete also do.
        var userId = _current.Current()?.UserId ?? 0;
        var ok = await _service.Toggle(id, userId);
        if (!ok) return Ok(Envelope.Fail("Toggle failed", "400"));
        return Ok(Envelope.Ok("Toggled"));
    }

    [HttpPost("{id:long}/delete")]
    public async Task<ActionResult<ApiResponse<object>>> Delete(long id)
    {
        var userId = _current.Current()?.UserId ?? 0;
        var ok = await _service.Delete(id, userId);
        if (!ok) return Ok(Envelope.Fail("Delete failed", "400"));
        return Ok(Envelope.Ok("Deleted"));
    }
}
