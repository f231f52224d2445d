/*
 * Provides content endpoints for featured flight deals. Each action passes the route id or request
 * body to the injected content service once and returns its result in an ApiResponse with status
 * 200. Unlike FeaturedFlightDealsController, nothing here reads the current user, so no branch or
 * region value reaches the service.
 */
using Admin.DTO;
using Admin.Models.Common;
using Admin.Services.FeaturedFlightDealsContent;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace AdminApi.Controllers.SalesMarketing.Featured;

/// <summary>/api/cms/featuredflightdealscontent. List, get, save, toggle
/// and delete for featured flight deal content.</summary>
[ApiController]
[Route("api/cms/featuredflightdealscontent")]
[Authorize]
public class FeaturedFlightDealsContentController : ControllerBase
{
    private readonly IFeaturedFlightDealsContentService _service;

    public FeaturedFlightDealsContentController(IFeaturedFlightDealsContentService service) => _service = service;

    [HttpPost("list")]
    public async Task<ActionResult<ApiResponse<IReadOnlyList<FeaturedFlightDealDTO>>>> List()
    {
        // The explicit type argument fixes the envelope's payload type to IReadOnlyList, whatever
        // concrete list type the service returns.
        var rows = await _service.GetAll();
        return Ok(Envelope.Ok<IReadOnlyList<FeaturedFlightDealDTO>>(rows));
    }

    [HttpPost("{id:long}")]
    public async Task<ActionResult<ApiResponse<FeaturedFlightDealDTO>>> GetById(long id)
    {
        var row = await _service.GetById(id);
        return Ok(Envelope.Ok(row));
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
        // Toggle needs only the id and reads no body, so the new on or off state is decided by the
        // service.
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
