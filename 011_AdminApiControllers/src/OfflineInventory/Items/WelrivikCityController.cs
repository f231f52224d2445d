/*
 * Exposes destination-city endpoints for the signed-in user. Each action reads the caller's id
 * through Uid, passes it with the request data to the city service, and wraps the service result
 * in an ApiResponse envelope. Every outcome returns HTTP 200, including not-found and failure,
 * with the error carried in the envelope's code string such as "404" or "400".
 */
using Admin.DTO;
using Admin.Models.Common;
using Admin.Models.Requests.WelrivikCity;
using Admin.Services.WelrivikCity;
using AdminApi.Auth;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace AdminApi.Controllers.OfflineInventory.Items;

[ApiController]
[Route("api/welrivikcity")]
[Authorize]
public class WelrivikCityController : ControllerBase
{
    private readonly IWelrivikCityService _service;
    private readonly ICurrentUserAccessor _current;

    public WelrivikCityController(IWelrivikCityService service, ICurrentUserAccessor current)
    {
        _service = service;
        _current = current;
    }

    /// <summary>
    /// Falls back to 0 when no current user is resolved, so the service always receives a number.
    /// Every action below passes this value along.
    /// </summary>
    private long Uid() => _current.Current()?.UserId ?? 0;

    [HttpPost("list")]
    public async Task<ActionResult<ApiResponse<IReadOnlyList<WelrivikCityDTO>>>> List([FromBody] ListWelrivikCityRequest body)
    {
        // A missing body lists all cities rather than only active ones, because OnlyActive
        // defaults to false.
        var data = await _service.GetList(body?.OnlyActive ?? false, Uid());
        return Ok(Envelope.Ok<IReadOnlyList<WelrivikCityDTO>>(data));
    }

    [HttpPost("{id:long}")]
    public async Task<ActionResult<ApiResponse<WelrivikCityDTO>>> GetById(long id)
    {
        var dto = await _service.GetById(id, Uid());
        return dto is null
            ? Ok(Envelope.Fail($"Welrivik City {id} not found", "404"))
            : Ok(Envelope.Ok(dto));
    }

    [HttpPost("save")]
    public async Task<ActionResult<ApiResponse<SaveResultLong>>> Save([FromBody] SaveWelrivikCityRequest body)
    {
        var r = await _service.Save(body, Uid());
        if (!r.Success) return Ok(Envelope.Fail(r.Message, "400"));
        // The id of the new or updated record comes from the service result and is returned inside
        // a SaveResultLong.
        return Ok(Envelope.Ok(new SaveResultLong { Id = r.Id }, r.Message));
    }

    [HttpPost("{id:long}/toggleactive")]
    public async Task<ActionResult<ApiResponse<object>>> Toggle(long id)
    {
        var ok = await _service.Toggle(id, Uid());
        return ok ? Ok(Envelope.Ok("Toggled")) : Ok(Envelope.Fail("Failed to toggle Welrivik City", "400"));
    }

    [HttpDelete("{id:long}")]
    public async Task<ActionResult<ApiResponse<object>>> Delete(long id)
    {
        var ok = await _service.Delete(id, Uid());
        return ok ? Ok(Envelope.Ok("Deleted")) : Ok(Envelope.Fail("Failed to delete Welrivik City", "400"));
    }

    [HttpPost("airportsbycity")]
    public async Task<ActionResult<ApiResponse<IReadOnlyList<AirportByCityDTO>>>> AirportsByCity([FromBody] AirportsByCityRequest body)
    {
        // A null body or a null City becomes an empty string before the lookup runs.
        var data = await _service.AirportsByCity(body?.City ?? string.Empty, Uid());
        return Ok(Envelope.Ok<IReadOnlyList<AirportByCityDTO>>(data));
    }
}
