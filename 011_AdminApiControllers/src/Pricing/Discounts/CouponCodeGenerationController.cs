/*
 * Exposes coupon code administration as POST endpoints that each hand their input to the injected
 * coupon service and wrap its answer in an envelope. Every response, failures included, goes out
 * with HTTP 200; a failure is marked only by the code string ("400") inside the envelope. Save,
 * disable and delete look up the current user's id first and pass it to the service, while list,
 * generate, lookup and exists do not.
 */
using Admin.DTO;
using Admin.Models.Common;
using Admin.Models.Requests.CouponCodeGeneration;
using Admin.Services.CouponCodeGeneration;
using AdminApi.Auth;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace AdminApi.Controllers.Pricing.Discounts;

[ApiController]
[Route("api/couponcodegeneration")]
[Authorize]
public class CouponCodeGenerationController : ControllerBase
{
    private readonly ICouponCodeGenerationService _service;
    private readonly ICurrentUserAccessor _current;

    public CouponCodeGenerationController(ICouponCodeGenerationService service, ICurrentUserAccessor current)
    {
        _service = service;
        _current = current;
    }

    [HttpPost("list")]
    public async Task<ActionResult<ApiResponse<IReadOnlyList<CouponCodeListItemDTO>>>> List([FromBody] ListCouponCodeGenerationRequest body)
    {
        // A missing body is tolerated: the filter code becomes null and OnlyDisabled defaults to
        // false, so an empty POST lists with no code filter.
        var rows = await _service.List(body?.FilterCode, body?.OnlyDisabled ?? false);
        return Ok(Envelope.Ok<IReadOnlyList<CouponCodeListItemDTO>>(rows));
    }

    [HttpPost("generate")]
    public async Task<ActionResult<ApiResponse<string>>> Generate()
    {
        var code = await _service.GenerateCode();
        return Ok(Envelope.Ok<string>(code));
    }

    /// <summary>
    /// The long constraint means only numeric segments reach this action, so a path like "list"
    /// cannot be read as an id.
    /// </summary>
    [HttpPost("{couponHeaderId:long}")]
    public async Task<ActionResult<ApiResponse<CouponCodeEditDTO>>> GetById(long couponHeaderId)
    {
        var row = await _service.GetById(couponHeaderId);
        return Ok(Envelope.Ok(row));
    }

    [HttpPost("exists")]
    public async Task<ActionResult<ApiResponse<bool>>> Exists([FromBody] CouponCodeGenerationExistsRequest body)
    {
        // A missing body or code is sent to the service as an empty string rather than null.
        var exists = await _service.Exists(body?.Code ?? string.Empty);
        return Ok(Envelope.Ok(exists));
    }

    [HttpPost("save")]
    public async Task<ActionResult<ApiResponse<object>>> Save([FromBody] CouponCodeSaveRequest body)
    {
        var cur = _current.Current();
        // When no current user is available, the service receives user id 0 instead of the request
        // failing.
        var userId = cur?.UserId ?? 0;
        // The null-body check runs after the user lookup, and its failure still travels as HTTP
        // 200 with "400" in the envelope.
        if (body == null) return Ok(Envelope.Fail("Body required", "400"));
        var ok = await _service.Save(body, userId);
        // A false result from the service gives one generic message naming a duplicate code as a
        // possible cause, since the boolean carries no reason.
        return ok
            ? Ok(Envelope.Ok("Saved"))
            : Ok(Envelope.Fail("Save failed (code may already exist)", "400"));
    }

    [HttpPost("{couponHeaderId:long}/disable")]
    public async Task<ActionResult<ApiResponse<object>>> Disable(long couponHeaderId)
    {
        var cur = _current.Current();
        var userId = cur?.UserId ?? 0;
        var ok = await _service.Disable(couponHeaderId, userId);
        return ok ? Ok(Envelope.Ok("Disabled")) : Ok(Envelope.Fail("Disable failed", "400"));
    }

    [HttpPost("{couponHeaderId:long}/delete")]
    public async Task<ActionResult<ApiResponse<object>>> Delete(long couponHeaderId)
    {
        var cur = _current.Current();
        var userId = cur?.UserId ?? 0;
        var ok = await _service.Delete(couponHeaderId, userId);
        return ok ? Ok(Envelope.Ok("Deleted")) : Ok(Envelope.Fail("Delete failed", "400"));
    }
}
