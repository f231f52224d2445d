/*
 * Lists, saves and deletes image slides for authenticated callers by passing each request straight
 * to the injected slide service and wrapping its reply in the common envelope with status 200.
 */
using Admin.DTO;
using Admin.Models.Common;
using Admin.Services.ImageSlides;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace AdminApi.Controllers.SalesMarketing.Content;

[ApiController]
[Route("api/cms/imageslides")]
[Authorize]
public class ImageSlidesController : ControllerBase
{
    private readonly IImageSlideService _svc;

    public ImageSlidesController(IImageSlideService service)
    {
        _svc = service;
    }

    [HttpPost("list")]
    public async Task<ActionResult<ApiResponse<IReadOnlyList<ImageSlideDTO>>>> List()
    {
        var items = await _svc.GetAll();
        return Ok(Envelope.Ok<IReadOnlyList<ImageSlideDTO>>(items));
    }

    [HttpPost("save")]
    public async Task<ActionResult<ApiResponse<ImageSlideSaveResult>>> Save([FromBody] ImageSlideSaveRequest body)
    {
        var r = await _svc.Save(body);
        return Ok(Envelope.Ok(r));
    }

    /// <summary>
    /// Because of the long constraint, a non-numeric id such as abc matches no route and gets 404
    /// before this method runs.
    /// </summary>
    [HttpDelete("{id:long}")]
    public async Task<ActionResult<ApiResponse<ImageSlideSaveResult>>> Delete(long id)
    {
        var r = await _svc.Delete(id);
        return Ok(Envelope.Ok(r));
    }
}
