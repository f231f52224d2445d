/*
 * Hands homepage video records to authenticated callers. Each action makes one awaited service
 * call and wraps the result in the common envelope. Every action answers 200, so the outcome of a
 * save or delete travels inside the result object, not in the status code.
 */
using Admin.DTO;
using Admin.Models.Common;
using Admin.Services.HomePageVideo;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace AdminApi.Controllers.SalesMarketing.Content;

[ApiController]
[Route("api/cms/homepagevideo")]
[Authorize]
public class HomePageVideoController : ControllerBase
{
    private readonly IHomePageVideoService _svc;

    public HomePageVideoController(IHomePageVideoService service)
    {
        _svc = service;
    }

    [HttpPost("list")]
    public async Task<ActionResult<ApiResponse<IReadOnlyList<HomePageVideoDTO>>>> List()
    {
        var items = await _svc.GetAll();
        // The explicit type argument types the envelope as the read-only list named in the
        // signature, whatever concrete collection GetAll returns.
        return Ok(Envelope.Ok<IReadOnlyList<HomePageVideoDTO>>(items));
    }

    [HttpPost("save")]
    public async Task<ActionResult<ApiResponse<HomePageVideoSaveResult>>> Save([FromBody] HomePageVideoSaveRequest body)
    {
        var r = await _svc.Save(body);
        return Ok(Envelope.Ok(r));
    }

    [HttpDelete("{id:long}")]
    public async Task<ActionResult<ApiResponse<HomePageVideoSaveResult>>> Delete(long id)
    {
        var r = await _svc.Delete(id);
        return Ok(Envelope.Ok(r));
    }
}
