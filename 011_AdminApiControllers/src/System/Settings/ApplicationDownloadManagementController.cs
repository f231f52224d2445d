/*
 * Exposes admin POST endpoints for two parallel record sets: app-download loyalty entries and
 * app-download discounts. Each set has list, fetch-by-id, save, delete and toggle actions. Every
 * action passes straight to the injected service, and the write actions first take the caller's
 * user id from the current-user accessor. Results are always returned with HTTP 200 inside an
 * envelope, even when the service reports failure, so clients must read the envelope rather than
 * the status code.
 */
namespace AdminApi.Controllers.System.Settings;

using global::System.Collections.Generic;
using global::System.Threading.Tasks;
using AdminApi.Auth;
using Admin.DTO;
using Admin.Models.Common;
using Admin.Services.ApplicationDownloadManagement;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

[ApiController]
[Authorize]
[Route("api/applicationdownloadmanagement")]
public class ApplicationDownloadManagementController : ControllerBase
{
    /// <summary>
    /// Holds all loyalty and discount logic; the controller only adapts HTTP calls to it.
    /// </summary>
    private readonly IApplicationDownloadManagementService _service;
    /// <summary>
    /// Supplies the signed-in user's id to the save, delete and toggle actions.
    /// </summary>
    private readonly ICurrentUserAccessor _current;

    public ApplicationDownloadManagementController(
        IApplicationDownloadManagementService service,
        ICurrentUserAccessor current)
    {
        _service = service;
        _current = current;
    }

    [HttpPost("loyalty/list")]
    public async Task<ActionResult<ApiResponse<IReadOnlyList<AppDownloadLoyaltyDTO>>>> LoyaltyList()
    {
        var detail = await _service.ListLoyalty();
        // The explicit type argument makes the envelope's payload type match the IReadOnlyList in
        // the action's declared return type.
        return Ok(Envelope.Ok<IReadOnlyList<AppDownloadLoyaltyDTO>>(detail));
    }

    /// <summary>
    /// The long constraint means only numeric ids match this route, so loyalty/list reaches
    /// LoyaltyList instead.
    /// </summary>
    [HttpPost("loyalty/{id:long}")]
    public async Task<ActionResult<ApiResponse<AppDownloadLoyaltyDTO>>> LoyaltyById(long id)
    {
        var dto = await _service.GetLoyalty(id);
        return Ok(Envelope.Ok(dto));
    }

    [HttpPost("loyalty")]
    public async Task<ActionResult<ApiResponse<object>>> SaveLoyalty([FromBody] AppDownloadLoyaltyDTO body)
    {
        // Falls back to 0 when the accessor yields no current user or no user id, and the service
        // is still called with that value.
        var userId = _current.Current()?.UserId ?? 0;
        var ok = await _service.SaveLoyalty(body, userId);
        // Both outcomes return HTTP 200 with a fixed message, so the boolean from the service is
        // the only signal and it appears only in the envelope.
        return ok ? Ok(Envelope.Ok("Saved")) : Ok(Envelope.Fail("Save failed"));
    }

    [HttpPost("loyalty/{id:long}/delete")]
    public async Task<ActionResult<ApiResponse<object>>> DeleteLoyalty(long id)
    {
        var userId = _current.Current()?.UserId ?? 0;
        var ok = await _service.DeleteLoyalty(id, userId);
        return ok ? Ok(Envelope.Ok("Deleted")) : Ok(Envelope.Fail("Delete failed"));
    }

    [HttpPost("loyalty/{id:long}/toggle")]
    public async Task<ActionResult<ApiResponse<object>>> ToggleLoyalty(long id)
    {
        var userId = _current.Current()?.UserId ?? 0;
        var ok = await _service.ToggleLoyalty(id, userId);
        return ok ? Ok(Envelope.Ok("Status changed")) : Ok(Envelope.Fail("Toggle failed"));
    }

    [HttpPost("discount/list")]
    public async Task<ActionResult<ApiResponse<IReadOnlyList<AppDownloadDiscountDTO>>>> DiscountList()
    {
        var detail = await _service.ListDiscount();
        return Ok(Envelope.Ok<IReadOnlyList<AppDownloadDiscountDTO>>(detail));
    }

    [HttpPost("discount/{id:long}")]
    public async Task<ActionResult<ApiResponse<AppDownloadDiscountDTO>>> DiscountById(long id)
    {
        var dto = await _service.GetDiscount(id);
        return Ok(Envelope.Ok(dto));
    }

    [HttpPost("discount")]
    public async Task<ActionResult<ApiResponse<object>>> SaveDiscount([FromBody] AppDownloadDiscountDTO body)
    {
        // Uses the same user-id fallback to 0 and the same 200-with-envelope result as the loyalty
        // save.
        var userId = _current.Current()?.UserId ?? 0;
        var ok = await _service.SaveDiscount(body, userId);
        return ok ? Ok(Envelope.Ok("Saved")) : Ok(Envelope.Fail("Save failed"));
    }

    [HttpPost("discount/{id:long}/delete")]
    public async Task<ActionResult<ApiResponse<object>>> DeleteDiscount(long id)
    {
        var userId = _current.Current()?.UserId ?? 0;
        var ok = await _service.DeleteDiscount(id, userId);
        return ok ? Ok(Envelope.Ok("Deleted")) : Ok(Envelope.Fail("Delete failed"));
    }

    [HttpPost("discount/{id:long}/toggle")]
    public async Task<ActionResult<ApiResponse<object>>> ToggleDiscount(long id)
    {
        var userId = _current.Current()?.UserId ?? 0;
        var ok = await _service.ToggleDiscount(id, userId);
        return ok ? Ok(Envelope.Ok("Status changed")) : Ok(Envelope.Fail("Toggle failed"));
    }
}
