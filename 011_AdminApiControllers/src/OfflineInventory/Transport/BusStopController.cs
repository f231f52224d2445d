/*
 * Forwards bus stop requests to IBusStopService and, unlike the visa endpoints, passes no user id.
 * Every result is wrapped with Envelope.Ok or Envelope.Fail under HTTP 200. Lookups takes no body
 * and returns the GetBootstrapLookups result unchanged. The list, read, save, toggle and delete
 * actions follow one pattern: a read that finds nothing is tagged "404", and a failed write is
 * tagged "400".
 */
using Admin.DTO;
using Admin.Models.Common;
using Admin.Models.Requests.BusStop;
using Admin.Services.BusStop;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace AdminApi.Controllers.OfflineInventory.Transport;

[ApiController]
[Route("api/busstops")]
[Authorize]
public class BusStopController : ControllerBase
{
    private readonly IBusStopService svc;

    public BusStopController(IBusStopService service) => svc = service;

    [HttpPost("lookups")]
    public async Task<ActionResult<ApiResponse<BusStopLookupsDTO>>> Lookups()
    {
        var dto = await svc.GetBootstrapLookups();
        return Ok(Envelope.Ok(dto));
    }

    [HttpPost("list")]
    public async Task<ActionResult<ApiResponse<IReadOnlyList<BusStopDTO>>>> GetList(
        [FromBody] ListBusStopsRequest body)
    {
        // A null body falls back to OnlyActive false, which is passed straight to the service.
        var rows = await svc.GetList(body?.OnlyActive ?? false);
        return Ok(Envelope.Ok<IReadOnlyList<BusStopDTO>>(rows));
    }

    /// <summary>
    /// Shares the {id:long} template with Delete; the HTTP verb, POST here, decides which action
    /// runs.
    /// </summary>
    [HttpPost("{id:long}")]
    public async Task<ActionResult<ApiResponse<BusStopDTO>>> GetById(long id)
    {
        var dto = await svc.GetById(id);
        if (dto is null)
            return Ok(Envelope.Fail($"Bus stop {id} not found", "404"));
        return Ok(Envelope.Ok(dto));
    }

    [HttpPost("save")]
    public async Task<ActionResult<ApiResponse<SaveResultLong>>> Save([FromBody] SaveBusStopRequest body)
    {
        var result = await svc.Save(body);
        if (!result.Success)
            return Ok(Envelope.Fail(result.Message, "400"));
        // BusStopId from the service result becomes the envelope's Id, and the service message is
        // kept.
        return Ok(Envelope.Ok(new SaveResultLong { Id = result.BusStopId }, result.Message));
    }

    [HttpPost("{id:long}/toggleactive")]
    public async Task<ActionResult<ApiResponse<object?>>> Toggle(long id)
    {
        var success = await svc.Toggle(id);
        if (!success)
            return Ok(Envelope.Fail("Failed to toggle bus stop", "400"));
        return Ok(Envelope.Ok("Toggled"));
    }

    [HttpDelete("{id:long}")]
    public async Task<ActionResult<ApiResponse<object?>>> Delete(long id)
    {
        var success = await svc.Delete(id);
        if (!success)
            return Ok(Envelope.Fail("Failed to delete bus stop", "400"));
        return Ok(Envelope.Ok("Deleted"));
    }
}
