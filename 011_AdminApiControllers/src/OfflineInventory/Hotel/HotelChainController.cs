/*
 * Exposes hotel chain endpoints. Each action makes one call to IHotelChainService and wraps the
 * result in an Envelope returned with HTTP 200. Failures show only in the envelope's "404" or
 * "400" code. No current-user or scope service is injected, so every caller sees and changes the
 * same set of chains.
 */
using Admin.DTO;
using Admin.Models.Common;
using Admin.Models.Requests.HotelChain;
using Admin.Services.HotelChain;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace AdminApi.Controllers.OfflineInventory.Hotel;

[ApiController]
[Route("api/hotelchains")]
[Authorize]
public class HotelChainController : ControllerBase
{
    private readonly IHotelChainService _service;

    public HotelChainController(IHotelChainService service)
    {
        _service = service;
    }

    /// <summary>List hotel chains. `onlyActive` = true returns only active rows.</summary>
    [HttpPost("list")]
    public async Task<ActionResult<ApiResponse<IReadOnlyList<HotelChainDTO>>>> GetList([FromBody] ListHotelChainsRequest? body)
    {
        // A null body or a missing OnlyActive both become false, which asks for all chains, active
        // and inactive.
        var data = await _service.GetList(body?.OnlyActive ?? false);
        return Ok(Envelope.Ok((IReadOnlyList<HotelChainDTO>)data));
    }

    /// <summary>Get hotel chain by id.</summary>
    [HttpPost("{id:long}")]
    public async Task<ActionResult<ApiResponse<HotelChainDTO>>> GetById(long id)
    {
        var data = await _service.GetById(id);
        // Not found is still a 200 response carrying a "404" code in the envelope.
        if (data is null)
            return Ok(Envelope.Fail($"Hotel chain {id} not found", "404"));
        return Ok(Envelope.Ok(data));
    }

    /// <summary>Create or update hotel chain.</summary>
    [HttpPost("save")]
    public async Task<ActionResult<ApiResponse<SaveResultLong>>> Save([FromBody] SaveHotelChainRequest body)
    {
        // The service gets only the request, with no user id, and decides itself whether to create
        // or update.
        var result = await _service.Save(body);
        if (!result.Success)
            return Ok(Envelope.Fail(result.Message, "400"));

        // The id returned is the result's HotelChainMasterId.
        var r = new SaveResultLong { Id = result.HotelChainMasterId };
        return Ok(Envelope.Ok(r, result.Message));
    }

    /// <summary>Toggle the active flag for a hotel chain.</summary>
    [HttpPost("{id:long}/toggleactive")]
    public async Task<ActionResult<ApiResponse<object>>> Toggle(long id)
    {
        // Any false from the service is reported with the same generic message, whatever the
        // cause.
        var ok = await _service.Toggle(id);
        if (!ok) return Ok(Envelope.Fail("Failed to toggle hotel chain", "400"));
        return Ok(Envelope.Ok("Toggled"));
    }

    /// <summary>Delete hotel chain.</summary>
    [HttpDelete("{id:long}")]
    public async Task<ActionResult<ApiResponse<object>>> Delete(long id)
    {
        // As with toggle, a failed delete gives no detail beyond a generic "400" message.
        var ok = await _service.Delete(id);
        if (!ok) return Ok(Envelope.Fail("Failed to delete hotel chain", "400"));
        return Ok(Envelope.Ok("Deleted"));
    }
}
