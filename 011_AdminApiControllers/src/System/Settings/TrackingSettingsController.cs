/*
 * Exposes tracking type code management over POST-only endpoints, each forwarding to the tracking
 * settings service and wrapping its result in the shared envelope. Write actions pass the current
 * user's id with the target record and turn the service's boolean into a fixed message. Failures
 * still come back as HTTP 200, so callers must read the envelope, not the status code.
 */
using Admin.DTO;
using Admin.Models.Common;
using Admin.Models.Requests.TrackingSettings;
using Admin.Services.TrackingSettings;
using AdminApi.Auth;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace AdminApi.Controllers.System.Settings;

/// <summary>
/// Tracking type code management.
/// </summary>
[ApiController]
[Route("api/trackingsettings")]
[Authorize]
public class TrackingSettingsController : ControllerBase
{
    private readonly ITrackingSettingsService _service;
    private readonly ICurrentUserAccessor _current;

    public TrackingSettingsController(ITrackingSettingsService service, ICurrentUserAccessor current)
    {
        _service = service;
        _current = current;
    }

    [HttpPost("types")]
    public async Task<ActionResult<ApiResponse<IReadOnlyList<TrackingTypeOptionDTO>>>> Types()
        => Ok(Envelope.Ok<IReadOnlyList<TrackingTypeOptionDTO>>(await _service.GetTrackingTypes(true)));

    /// <summary>
    /// A missing body is treated as OnlyActive false, so an empty POST lists every setting, active
    /// or not.
    /// </summary>
    [HttpPost("list")]
    public async Task<ActionResult<ApiResponse<IReadOnlyList<TrackingSettingsItemDTO>>>> List([FromBody] ListTrackingSettingsRequest? body)
        => Ok(Envelope.Ok<IReadOnlyList<TrackingSettingsItemDTO>>(
            await _service.List(body?.OnlyActive ?? false)));

    /// <summary>
    /// The long constraint means a non-numeric id never matches this route and never reaches the
    /// action.
    /// </summary>
    [HttpPost("{id:long}")]
    public async Task<ActionResult<ApiResponse<TrackingSettingsItemDTO>>> GetById(long id)
        => Ok(Envelope.Ok(await _service.GetById(id)));

    [HttpPost("save")]
    public async Task<ActionResult<ApiResponse<object>>> Save([FromBody] TrackingSettingsSaveRequest? body)
    {
        // With no resolved current user the id falls back to 0, and the service receives 0 as the
        // acting user.
        var userId = _current.Current()?.UserId ?? 0;
        var ok = await _service.Save(body, userId);
        if (!ok) return Ok(Envelope.Fail("Save failed"));
        return Ok(Envelope.Ok("Saved"));
    }

    [HttpPost("{id:long}/disable")]
    public async Task<ActionResult<ApiResponse<object>>> Disable(long id)
    {
        var userId = _current.Current()?.UserId ?? 0;
        var ok = await _service.Disable(id, userId);
        if (!ok) return Ok(Envelope.Fail("Disable failed"));
        return Ok(Envelope.Ok("Status toggled"));
    }

    [HttpPost("{id:long}/delete")]
    public async Task<ActionResult<ApiResponse<object>>> Delete(long id)
    {
        var userId = _current.Current()?.UserId ?? 0;
        var ok = await _service.Delete(id, userId);
        if (!ok) return Ok(Envelope.Fail("Delete failed"));
        return Ok(Envelope.Ok("Deleted"));
    }
}
