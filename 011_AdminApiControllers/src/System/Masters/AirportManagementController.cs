/*
 * Serves airport master data: a paged list filtered by code prefix, lookup and delete by numeric
 * id, save, and a search-index refresh, each delegated to the airport management service and
 * wrapped in the shared envelope. Write actions pass the current user's id, defaulting to 0, and
 * save also passes the user name. Failures are returned inside a 200 response.
 */
using Admin.DTO;
using Admin.Models.Common;
using Admin.Models.Requests.AirportManagement;
using Admin.Services.AirportManagement;
using AdminApi.Auth;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace AdminApi.Controllers.System.Masters;

/// <summary>
/// Airport management.
/// </summary>
[ApiController]
[Route("api/airportmanagement")]
[Authorize]
public class AirportManagementController : ControllerBase
{
    private readonly IAirportManagementService _service;
    private readonly ICurrentUserAccessor _current;

    public AirportManagementController(IAirportManagementService service, ICurrentUserAccessor current)
    {
        _service = service;
        _current = current;
    }

    [HttpPost("list")]
    public async Task<ActionResult<ApiResponse<PagedResponse<AirportItemDTO>>>> List([FromBody] ListAirportManagementRequest? body)
    {
        var b = body ?? new ListAirportManagementRequest();
        var data = await _service.ListPaged(b.CodePrefix, b.Page, b.PageSize);

        return Ok(Envelope.Ok(data));
    }

    [HttpPost("{id:long}")]
    public async Task<ActionResult<ApiResponse<AirportItemDTO>>> GetById(long id)
        => Ok(Envelope.Ok(await _service.GetById(id)));

    [HttpPost("save")]
    public async Task<ActionResult<ApiResponse<object>>> Save([FromBody] AirportSaveRequest? body)
    {
        var userId = _current.Current()?.UserId ?? 0;
        // The user name has no fallback, so the service may receive null here while the id is 0.
        var userName = _current.Current()?.UserName;
        var (ok, message) = await _service.Save(body, userId, userName);

        if (!ok) return Ok(Envelope.Fail(message ?? "Save failed"));
        return Ok(Envelope.Ok(message ?? "Saved"));
    }

    [HttpPost("{id:long}/delete")]
    public async Task<ActionResult<ApiResponse<object>>> Delete(long id)
    {
        var userId = _current.Current()?.UserId ?? 0;
        var ok = await _service.Delete(id, userId);
        if (!ok) return Ok(Envelope.Fail("Delete failed"));
        return Ok(Envelope.Ok("Deleted"));
    }

    [HttpPost("updateelastic")]
    public async Task<ActionResult<ApiResponse<object>>> UpdateElastic()
    {
        var userId = _current.Current()?.UserId ?? 0;
        // No request body is read; only the acting user's id is passed, and the service's boolean
        // alone picks the failure or success message.
        var ok = _service.UpdateElastic(userId);
        if (!ok) return Ok(Envelope.Fail("Elastic update failed"));
        return Ok(Envelope.Ok("Elastic update queued"));
    }
}
