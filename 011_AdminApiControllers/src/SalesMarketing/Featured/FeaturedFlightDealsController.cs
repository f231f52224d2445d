/*
 * Serves featured flight deals, with reads tied to the signed-in user's IATA branch. List and
 * GetById look up the current user on every call and pass the branch id, which may be null, to the
 * service with the region or id. Regions, Save, Toggle and Delete pass no branch value, only the
 * body or id. All results come back in an ApiResponse with status 200.
 */
using Admin.DTO;
using Admin.Models.Common;
using Admin.Services.FeaturedFlightDeals;
using AdminApi.Auth;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Admin.Models.Requests.FeaturedFlightDeals;

namespace AdminApi.Controllers.SalesMarketing.Featured;

/// <summary>/api/cms/featuredflightdeals. List and GetById are scoped to
/// the current user's IATA branch; the list can also be filtered by
/// region.</summary>
[ApiController]
[Route("api/cms/featuredflightdeals")]
[Authorize]
public class FeaturedFlightDealsController : ControllerBase
{
    private readonly IFeaturedFlightDealService _service;
    private readonly ICurrentUserAccessor _current;

    public FeaturedFlightDealsController(
        IFeaturedFlightDealService service,
        ICurrentUserAccessor current)
    {
        _service = service;
        _current = current;
    }

    [HttpPost("list")]
    public async Task<ActionResult<ApiResponse<IReadOnlyList<FeaturedFlightDealDTO>>>> List(
        [FromBody] ListFeaturedFlightDealsRequest? body)
    {
        // When no user is found the branch id stays null instead of falling back to a number,
        // unlike the coupon-offer operator id. How null is handled is up to the service.
        var branchId = _current.Current()?.IATABranchId;
        // A null body gives a null region, so the call still goes ahead with whatever branch id
        // was found.
        var rows = await _service.GetAll(body?.Region, branchId);
        return Ok(Envelope.Ok<IReadOnlyList<FeaturedFlightDealDTO>>(rows));
    }

    [HttpPost("{id:long}")]
    public async Task<ActionResult<ApiResponse<FeaturedFlightDealDTO>>> GetById(long id)
    {
        var branchId = _current.Current()?.IATABranchId;
        var row = await _service.GetById(id, branchId);
        return Ok(Envelope.Ok(row));
    }

    [HttpPost("regions")]
    public async Task<ActionResult<ApiResponse<IReadOnlyList<FeaturedDealsRegionOption>>>> Regions()
    {
        var rows = await _service.GetRegions();
        return Ok(Envelope.Ok<IReadOnlyList<FeaturedDealsRegionOption>>(rows));
    }

    [HttpPost("save")]
    public async Task<ActionResult<ApiResponse<FeaturedFlightDealSaveResult>>> Save(
        [FromBody] FeaturedFlightDealSaveRequest body)
    {
        var result = await _service.Save(body);
        return Ok(Envelope.Ok(result));
    }

    [HttpPost("{id:long}/toggle")]
    public async Task<ActionResult<ApiResponse<FeaturedFlightDealSaveResult>>> Toggle(long id)
    {
        var result = await _service.Toggle(id);
        return Ok(Envelope.Ok(result));
    }

    [HttpDelete("{id:long}")]
    public async Task<ActionResult<ApiResponse<FeaturedFlightDealSaveResult>>> Delete(long id)
    {
        var result = await _service.Delete(id);
        return Ok(Envelope.Ok(result));
    }
}
