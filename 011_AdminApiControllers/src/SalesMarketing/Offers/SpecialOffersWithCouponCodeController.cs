/*
 * Handles coupon-code special offers the same way as the other offer controllers, but every change
 * also records who made it. Save, Toggle and Delete each read the current user through the
 * accessor while the request runs and pass that user's id to the service along with the body or
 * id. List and GetById need no user. Results come back in an ApiResponse with status 200.
 */
using Admin.DTO;
using Admin.Models.Common;
using Admin.Services.SpecialOffersWithCouponCode;
using AdminApi.Auth;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace AdminApi.Controllers.SalesMarketing.Offers;

/// <summary>/api/offers/specialofferscouponcode. Same shape as
/// SpecialOffersController, but Save, Toggle and Delete pass the current
/// operator's id to the service (0 when no user is resolved).</summary>
[ApiController]
[Route("api/offers/specialofferscouponcode")]
[Authorize]
public class SpecialOffersWithCouponCodeController : ControllerBase
{
    private readonly ISpecialOfferWithCouponCodeService _service;
    /// <summary>
    /// Supplies the signed-in user. Each write action reads it fresh instead of taking a value once
    /// in the constructor.
    /// </summary>
    private readonly ICurrentUserAccessor _currentUser;

    public SpecialOffersWithCouponCodeController(
        ISpecialOfferWithCouponCodeService service,
        ICurrentUserAccessor currentUser)
    {
        _service = service;
        _currentUser = currentUser;
    }

    [HttpPost("list")]
    public async Task<ActionResult<ApiResponse<IReadOnlyList<SpecialOfferWithCouponCodeDTO>>>> List()
    {
        var rows = await _service.GetAll();
        return Ok(Envelope.Ok<IReadOnlyList<SpecialOfferWithCouponCodeDTO>>(rows));
    }

    [HttpPost("{id:long}")]
    public async Task<ActionResult<ApiResponse<SpecialOfferWithCouponCodeDTO>>> GetById(long id)
    {
        var row = await _service.GetById(id);
        return Ok(Envelope.Ok(row));
    }

    [HttpPost("save")]
    public async Task<ActionResult<ApiResponse<SpecialOfferWithCouponCodeSaveResult>>> Save(
        [FromBody] SpecialOfferWithCouponCodeSaveRequest body)
    {
        // If the accessor finds no user, the null-conditional gives null and the operator id falls
        // back to 0, so the service always gets a number.
        var operatorId = _currentUser.Current()?.UserId ?? 0;
        var result = await _service.Save(body, operatorId);
        return Ok(Envelope.Ok(result));
    }

    [HttpPost("{id:long}/toggle")]
    public async Task<ActionResult<ApiResponse<SpecialOfferWithCouponCodeSaveResult>>> Toggle(long id)
    {
        var operatorId = _currentUser.Current()?.UserId ?? 0;
        var result = await _service.Toggle(id, operatorId);
        return Ok(Envelope.Ok(result));
    }

    [HttpDelete("{id:long}")]
    public async Task<ActionResult<ApiResponse<SpecialOfferWithCouponCodeSaveResult>>> Delete(long id)
    {
        var operatorId = _currentUser.Current()?.UserId ?? 0;
        var result = await _service.Delete(id, operatorId);
        return Ok(Envelope.Ok(result));
    }
}
