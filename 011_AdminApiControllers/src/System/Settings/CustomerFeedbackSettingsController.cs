/*
 * Exposes customer feedback settings through POST endpoints, each passing request values to the
 * injected service and wrapping its answer in an envelope. Save and Delete stamp the call with the
 * current user's id, or 0 when no user is resolved. A failure still returns HTTP 200, with the
 * failure text and code "400" carried inside the envelope.
 */
using AdminApi.Auth;
using Admin.Models.Common;
using Admin.Models.Requests.CustomerFeedbackSettings;
using Admin.Services.CustomerFeedbackSettings;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace AdminApi.Controllers.System.Settings;

[ApiController]
[Route("api/customerfeedbacksettings")]
[Authorize]
public class CustomerFeedbackSettingsController : ControllerBase
{
    private readonly ICustomerFeedbackSettingsService _service;
    private readonly ICurrentUserAccessor _current;

    public CustomerFeedbackSettingsController(ICustomerFeedbackSettingsService service, ICurrentUserAccessor current)
    {
        _service = service;
        _current = current;
    }

    [HttpPost("list")]
    public async Task<ActionResult<ApiResponse<IReadOnlyList<Admin.DTO.CustomerFeedbackSettingsItemDTO>>>> List([FromBody] ListCustomerFeedbackSettingsRequest body)
    {
        // A missing body or a null OnlyActive falls back to true, so by default only active
        // settings are listed.
        var items = await _service.List(body?.OnlyActive ?? true);
        return Ok(Envelope.Ok<IReadOnlyList<Admin.DTO.CustomerFeedbackSettingsItemDTO>>(items));
    }

    [HttpPost("save")]
    public async Task<ActionResult<ApiResponse<object>>> Save([FromBody] SaveCustomerFeedbackSettingsRequest body)
    {
        var userId = _current.Current()?.UserId ?? 0;
        var ok = await _service.Save(body.PropertyType, body.RewardType, body.CouponType, userId);
        return ok ? Ok(Envelope.Ok("Saved")) : Ok(Envelope.Fail("Save failed", "400"));
    }

    /// <summary>
    /// The long constraint stops a non-numeric id such as "abc" from matching this route, so this
    /// action is never reached for it.
    /// </summary>
    [HttpPost("{id:long}/delete")]
    public async Task<ActionResult<ApiResponse<object>>> Delete(long id)
    {
        var userId = _current.Current()?.UserId ?? 0;
        var ok = await _service.Delete(id, userId);
        return ok ? Ok(Envelope.Ok("Deleted")) : Ok(Envelope.Fail("Delete failed", "400"));
    }
}
