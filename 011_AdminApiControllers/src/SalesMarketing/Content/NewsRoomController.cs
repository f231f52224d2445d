/*
 * Exposes newsroom entries to authenticated callers for listing, single fetch, saving, switching
 * on or off and deleting. Each action forwards to the injected service and wraps its reply in the
 * common envelope.
 */
using Admin.DTO;
using Admin.Models.Common;
using Admin.Services.NewsRoom;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace AdminApi.Controllers.SalesMarketing.Content;

[ApiController]
[Route("api/cms/newsroom")]
[Authorize]
public class NewsRoomController : ControllerBase
{
    private readonly INewsRoomService _svc;

    public NewsRoomController(INewsRoomService service)
    {
        _svc = service;
    }

    [HttpPost("list")]
    public async Task<ActionResult<ApiResponse<IReadOnlyList<NewsRoomDTO>>>> List()
    {
        var items = await _svc.GetAll();
        return Ok(Envelope.Ok<IReadOnlyList<NewsRoomDTO>>(items));
    }

    /// <summary>
    /// POST with an id fetches one entry. POST api/cms/newsroom/list still reaches List, because
    /// list is not a long and literal segments take precedence.
    /// </summary>
    [HttpPost("{id:long}")]
    public async Task<ActionResult<ApiResponse<NewsRoomDTO>>> GetById(long id)
    {
        var dto = await _svc.GetById(id);
        return Ok(Envelope.Ok(dto));
    }

    [HttpPost("save")]
    public async Task<ActionResult<ApiResponse<NewsRoomSaveResult>>> Save([FromBody] NewsRoomSaveRequest body)
    {
        var r = await _svc.Save(body);
        return Ok(Envelope.Ok(r));
    }

    /// <summary>
    /// The toggle outcome comes back in the same result type as save and delete.
    /// </summary>
    [HttpPost("{id:long}/toggle")]
    public async Task<ActionResult<ApiResponse<NewsRoomSaveResult>>> Toggle(long id)
    {
        var r = await _svc.Toggle(id);
        return Ok(Envelope.Ok(r));
    }

    [HttpDelete("{id:long}")]
    public async Task<ActionResult<ApiResponse<NewsRoomSaveResult>>> Delete(long id)
    {
        var r = await _svc.Delete(id);
        return Ok(Envelope.Ok(r));
    }
}
