/*
 * Serves airline master data through POST endpoints for a paged list, lookup by code, save and
 * delete, all delegated to the airline management service and wrapped in the shared envelope. Save
 * and delete pass the current user's id, falling back to 0 when none is resolved. Outcomes are
 * reported in the envelope while the HTTP status stays 200.
 */
using Admin.DTO;
using Admin.Models.Common;
using Admin.Models.Requests.AirlineManagement;
using Admin.Services.AirlineManagement;
using AdminApi.Auth;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace AdminApi.Controllers.System.Masters;

/// <summary>
/// Airline management.
/// </summary>
[ApiController]
[Route("api/airlinemanagement")]
[Authorize]
public class AirlineManagementController : ControllerBase
{
    private readonly IAirlineManagementService _service;
    private readonly ICurrentUserAccessor _current;

    public AirlineManagementController(IAirlineManagementService service, ICurrentUserAccessor current)
    {
        _service = service;
        _current = current;
    }

    [HttpPost("list")]
    public async Task<ActionResult<ApiResponse<PagedResponse<AirlineItemDTO>>>> List([FromBody] ListAirlineManagementRequest? body)
    {
        // A missing body becomes a default request, so paging and the code prefix take whatever
        // defaults that request type carries.
        var b = body ?? new ListAirlineManagementRequest();
        var data = await _service.ListPaged(b.CodePrefix, b.Page, b.PageSize);

        return Ok(Envelope.Ok(data));
    }

    [HttpPost("bycode/{code}")]
    public async Task<ActionResult<ApiResponse<AirlineItemDTO>>> GetByCode(string code)
        => Ok(Envelope.Ok(await _service.GetByCode(code)));

    [HttpPost("save")]
    public async Task<ActionResult<ApiResponse<object>>> Save([FromBody] AirlineSaveRequest? body)
    {
        var userId = _current.Current()?.UserId ?? 0;
        // Save returns its own message; when it is null, the fixed Save failed or Saved text is
        // used instead.
        var (ok, message) = await _service.Save(body, userId);
        if (!ok) return Ok(Envelope.Fail(message ?? "Save failed"));
        return Ok(Envelope.Ok(message ?? "Saved"));
    }

    [HttpPost("{code}/delete")]
    public async Task<ActionResult<ApiResponse<object>>> Delete(string code)
    {
        var userId = _current.Current()?.UserId ?? 0;
        var ok = await _service.Delete(code, userId);
        if (!ok) return Ok(Envelope.Fail("Delete failed"));
        return Ok(Envelope.Ok("Deleted"));
    }
}
