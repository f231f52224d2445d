/*
 * Serves city ranking records over POST-only routes: list all, fetch one by numeric id, save a
 * request body, and reset one id. Save and reset also pass the caller's user id, read from the
 * current-user accessor, to the service. Every outcome, including a failed save or reset, is
 * returned as HTTP 200, and the envelope's success or failure flag carries the result.
 */
using Admin.DTO;
using Admin.Models.Common;
using Admin.Services.HotelCityRanking;
using AdminApi.Auth;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace AdminApi.Controllers.OfflineInventory.Hotel;

/// <summary>
/// City-level ranking settings for a hotel.
///
/// Route shape:
///   POST /api/sethotelcityranking/list
///   POST /api/sethotelcityranking/{id}
///   POST /api/sethotelcityranking/save
/// </summary>
[ApiController]
[Route("api/sethotelcityranking")]
[Authorize]
public class HotelCityRankingController : ControllerBase
{
    private readonly IHotelCityRankingService _service;
    private readonly ICurrentUserAccessor _current;

    public HotelCityRankingController(IHotelCityRankingService service, ICurrentUserAccessor current)
    {
        _service = service;
        _current = current;
    }

    [HttpPost("list")]
    public async Task<ActionResult<ApiResponse<IReadOnlyList<HotelCityRankingDTO>>>> List()
    {
        var items = await _service.List();
        return Ok(Envelope.Ok<IReadOnlyList<HotelCityRankingDTO>>(items));
    }

    /// <summary>
    /// The long constraint means a non-numeric segment such as "list" or "save" never reaches this
    /// action; those go only to their literal routes.
    /// </summary>
    [HttpPost("{id:long}")]
    public async Task<ActionResult<ApiResponse<HotelCityRankingDTO>>> GetById(long id)
    {
        var item = await _service.GetById(id);
        return Ok(Envelope.Ok(item));
    }

    [HttpPost("save")]
    public async Task<ActionResult<ApiResponse<object>>> Save([FromBody] HotelCityRankingSaveRequest body)
    {
        // If the accessor has no current user, the service receives 0 as the user id instead of an
        // error.
        var userId = _current.Current()?.UserId ?? 0;
        var success = await _service.Save(body, userId);
        if (!success) return Ok(Envelope.Fail("Save failed"));
        return Ok(Envelope.Ok("Saved"));
    }

    [HttpPost("{id:long}/reset")]
    public async Task<ActionResult<ApiResponse<object>>> Reset(long id)
    {
        var userId = _current.Current()?.UserId ?? 0;
        var success = await _service.Reset(id, userId);
        if (!success) return Ok(Envelope.Fail("Reset failed"));
        return Ok(Envelope.Ok("Reset"));
    }
}
