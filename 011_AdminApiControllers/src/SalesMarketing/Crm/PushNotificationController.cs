/*
 * Administers push notifications and their history for signed-in staff. Reads forward straight to
 * the service. Save, toggle and clear-history pass the current user's numeric id, or 0 when there
 * is none. These write actions turn the service's id or flag into either a success message or a
 * failure envelope, and both are still sent with HTTP 200.
 */
using Admin.DTO;
using Admin.Models.Common;
using Admin.Models.Requests.PushNotification;
using Admin.Services.PushNotification;
using AdminApi.Auth;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace AdminApi.Controllers.SalesMarketing.Crm;

[ApiController]
[Route("api/pushnotification")]
[Authorize]
public class PushNotificationController : ControllerBase
{
    private readonly IPushNotificationService _service;
    private readonly ICurrentUserAccessor _current;

    public PushNotificationController(IPushNotificationService service, ICurrentUserAccessor current)
    {
        _service = service;
        _current = current;
    }

    [HttpPost("list")]
    public async Task<ActionResult<ApiResponse<IReadOnlyList<PushNotificationItemDTO>>>> List()
    {
        var rows = await _service.List();
        return Ok(Envelope.Ok<IReadOnlyList<PushNotificationItemDTO>>(rows));
    }

    [HttpPost("{id:long}")]
    public async Task<ActionResult<ApiResponse<PushNotificationItemDTO?>>> ById(long id)
    {
        var row = await _service.GetById(id);
        return Ok(Envelope.Ok(row));
    }

    [HttpPost("save")]
    public async Task<ActionResult<ApiResponse<object>>> Save([FromBody] PushNotificationItemDTO body)
    {
        var userId = _current.Current()?.UserId ?? 0;
        var id = await _service.Save(body, userId);
        // Any returned id of 0 or less counts as failure; a returned id of 42 answers "Saved
        // (id=42)".
        if (id <= 0) return Ok(Envelope.Fail("Save failed"));
        return Ok(Envelope.Ok($"Saved (id={id})"));
    }

    [HttpPost("{id:long}/toggle")]
    public async Task<ActionResult<ApiResponse<object>>> Toggle(long id, [FromBody] TogglePushNotificationRequest body)
    {
        var userId = _current.Current()?.UserId ?? 0;
        // An empty body sends IsActive false, so the notification is set inactive rather than
        // flipped.
        var ok = await _service.ToggleActive(id, body?.IsActive ?? false, userId);
        return ok ? Ok(Envelope.Ok("Toggled")) : Ok(Envelope.Fail("Toggle failed"));
    }

    [HttpPost("history")]
    public async Task<ActionResult<ApiResponse<IReadOnlyList<PushNotificationHistoryDTO>>>> History()
    {
        var rows = await _service.History();
        return Ok(Envelope.Ok<IReadOnlyList<PushNotificationHistoryDTO>>(rows));
    }

    [HttpPost("history/clear")]
    public async Task<ActionResult<ApiResponse<object>>> ClearHistory()
    {
        var userId = _current.Current()?.UserId ?? 0;
        // The whole history is cleared in one call, and only the boolean result decides which
        // message is returned.
        var ok = await _service.ClearHistory(userId);
        return ok ? Ok(Envelope.Ok("History cleared")) : Ok(Envelope.Fail("Clear failed"));
    }
}
