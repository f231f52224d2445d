/*
 * Exposes the offline flight seat block-out service over HTTP to signed-in users, with endpoints
 * to list, fetch one, save, toggle and delete. Each action awaits one service call and wraps its
 * result in a success envelope returned with HTTP 200. The injected service is the only state, so
 * any validation or failure handling happens in the service or the framework, not here.
 */
using Admin.DTO;
using Admin.Models.Common;
using Admin.Services.OfflineFlightSeatBlockOut;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace AdminApi.Controllers.Booking.Flight;

[ApiController]
[Route("api/cms/offlineflightseatblockout")]
[Authorize]
public class OfflineFlightSeatBlockOutController : ControllerBase
{
    private readonly IOfflineFlightSeatBlockOutService _service;

    public OfflineFlightSeatBlockOutController(IOfflineFlightSeatBlockOutService service)
    {
        _service = service;
    }

    [HttpPost("list")]
    public async Task<ActionResult<ApiResponse<IReadOnlyList<OfflineFlightSeatBlockOutDTO>>>> List()
        => Ok(Envelope.Ok<IReadOnlyList<OfflineFlightSeatBlockOutDTO>>(await _service.GetAll()));

    /// <summary>
    /// The long constraint stops "list" and "save" from being read as ids, so those literal routes
    /// never collide with this one.
    /// </summary>
    [HttpPost("{id:long}")]
    public async Task<ActionResult<ApiResponse<OfflineFlightSeatBlockOutDTO>>> GetById(long id)
        => Ok(Envelope.Ok(await _service.GetById(id)));

    [HttpPost("save")]
    public async Task<ActionResult<ApiResponse<OfflineFlightSeatBlockOutSaveResult>>> Save([FromBody] OfflineFlightSeatBlockOutSaveRequest body)
        => Ok(Envelope.Ok(await _service.Save(body)));

    [HttpPost("{id:long}/toggle")]
    public async Task<ActionResult<ApiResponse<OfflineFlightSeatBlockOutSaveResult>>> Toggle(long id)
        => Ok(Envelope.Ok(await _service.Toggle(id)));

    [HttpDelete("{id:long}")]
    public async Task<ActionResult<ApiResponse<OfflineFlightSeatBlockOutSaveResult>>> Delete(long id)
        => Ok(Envelope.Ok(await _service.Delete(id)));
}
