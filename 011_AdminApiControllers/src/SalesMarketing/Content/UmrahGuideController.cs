/*
 * Lists, reads, saves and deletes Umrah guide pages by passing each request straight to the guide
 * service and wrapping its result in an OK envelope.
 */
using Admin.DTO;
using Admin.Models.Common;
using Admin.Models.Requests.UmrahGuide;
using Admin.Services.UmrahGuide;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace AdminApi.Controllers.SalesMarketing.Content;

[ApiController]
[Route("api/cms/umrahguide")]
[Authorize]
public class UmrahGuideController : ControllerBase
{
    private readonly IUmrahGuideService _svc;

    public UmrahGuideController(IUmrahGuideService service) => _svc = service;

    /// <summary>
    /// A missing body passes a null location to the service instead of failing the request.
    /// </summary>
    [HttpPost("list")]
    public async Task<ActionResult<ApiResponse<IReadOnlyList<UmrahGuideDTO>>>> List(
        [FromBody] ListUmrahGuideRequest body)
        => Ok(Envelope.Ok<IReadOnlyList<UmrahGuideDTO>>(await _svc.GetAll(body?.Location)));

    /// <summary>
    /// The long constraint stops the literal list and save segments from matching this route, which
    /// reads by POST rather than GET.
    /// </summary>
    [HttpPost("{id:long}")]
    public async Task<ActionResult<ApiResponse<UmrahGuideDTO>>> GetById(long id)
        => Ok(Envelope.Ok(await _svc.GetById(id)));

    [HttpPost("save")]
    public async Task<ActionResult<ApiResponse<UmrahGuideSaveResult>>> Save(
        [FromBody] UmrahGuideSaveRequest body)
        => Ok(Envelope.Ok(await _svc.Save(body)));

    [HttpDelete("{id:long}")]
    public async Task<ActionResult<ApiResponse<UmrahGuideSaveResult>>> Delete(long id)
        => Ok(Envelope.Ok(await _svc.Delete(id)));
}
