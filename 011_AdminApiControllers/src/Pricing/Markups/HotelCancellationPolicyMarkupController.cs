/*
 * Provides HTTP endpoints to list, read, save, toggle and delete hotel cancellation policy
 * markups, each handing its work to the injected service. Every result goes back in an envelope
 * with HTTP 200, failures included. Only Save reads the current user, passing branch, super-admin
 * flag and user name to the service. The other actions act on the record id or on no input at all.
 */
using Admin.DataTypes.DataKinds;
using Admin.DTO;
using Admin.Models.Common;
using Admin.Services.HotelCancellationPolicyMarkup;
using AdminApi.Auth;
using AdminApi.Filters;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace AdminApi.Controllers.Pricing.Markups;

[ApiController]
[Route("api/hotelcancellationpolicymarkup")]
[Authorize]
[RequireCurrentUser]
public class HotelCancellationPolicyMarkupController : ControllerBase
{
    private readonly IHotelCancellationPolicyMarkupService _service;
    private readonly ICurrentUserAccessor _current;

    public HotelCancellationPolicyMarkupController(IHotelCancellationPolicyMarkupService service, ICurrentUserAccessor current)
    {
        _service = service;
        _current = current;
    }

    /// <summary>
    /// Only the super-admin flag is derived here; there is no sub-branch check as in the other
    /// markup controllers.
    /// </summary>
    private (int? iataBranchId, bool isSuperAdmin, string userName) UserScope()
    {
        var u = _current.Current();
        var isSuperAdmin = u.CustomerType.Contains((int)CustomerType.SuperAdmin);
        return (u.IATABranchId, isSuperAdmin, u.UserName);
    }

    [HttpPost("list")]
    public async Task<ActionResult<ApiResponse<IReadOnlyList<HotelCancellationPolicyMarkupListRow>>>> GetList()
    {
        // The list takes no request body and no user scope, so every caller gets whatever set the
        // service returns.
        var rows = await _service.GetList();
        return Ok(Envelope.Ok((IReadOnlyList<HotelCancellationPolicyMarkupListRow>)rows));
    }

    [HttpPost("{id:long}")]
    public async Task<ActionResult<ApiResponse<HotelCancellationPolicyMarkupDetail>>> GetById(long id)
    {
        var detail = await _service.GetById(id);
        // A missing record is reported inside the envelope with code "404" while the HTTP status
        // stays 200.
        if (detail is null) return Ok(Envelope.Fail($"Markup {id} not found", "404"));
        return Ok(Envelope.Ok(detail));
    }

    [HttpPost("save")]
    public async Task<ActionResult<ApiResponse<SaveResult>>> Save([FromBody] SaveHotelCancellationPolicyMarkupRequest body)
    {
        var (branchId, isSuperAdmin, userName) = UserScope();
        // The super-admin flag fills the service parameter that the other markup controllers fill
        // with their admin flag.
        var result = await _service.Save(body, userName, branchId, isSuperAdmin);
        if (!result.Success) return Ok(Envelope.Fail(result.Message));
        // On success the service's DiscountId is returned as the Id, together with its message.
        return Ok(Envelope.Ok(new SaveResult { Id = result.DiscountId }, result.Message));
    }

    [HttpPost("{id:long}/toggleactive")]
    public async Task<ActionResult<ApiResponse<object?>>> Toggle(long id)
    {
        // The boolean result is the only feedback, so any failure becomes the same fixed message.
        var ok = await _service.ToggleActive(id);
        if (!ok) return Ok(Envelope.Fail("Failed to toggle markup"));
        return Ok(Envelope.Ok("Toggled"));
    }

    [HttpDelete("{id:long}")]
    public async Task<ActionResult<ApiResponse<object?>>> Delete(long id)
    {
        var ok = await _service.Delete(id);
        if (!ok) return Ok(Envelope.Fail("Failed to delete markup"));
        return Ok(Envelope.Ok("Deleted"));
    }
}
