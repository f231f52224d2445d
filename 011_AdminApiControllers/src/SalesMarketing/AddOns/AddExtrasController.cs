/*
 * Manages add-on extras through the extras service. Saves and deletes pass the signed-in user's id
 * along, while list and read calls go through without it.
 */
using Admin.DTO;
using Admin.Models.Common;
using Admin.Services.AddExtras;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace AdminApi.Controllers.SalesMarketing.AddOns;

[ApiController]
[Route("api/addextras")]
[Authorize]
public class AddExtrasController : ControllerBase
{
    private readonly IAddExtrasService _svc;
    private readonly AdminApi.Auth.ICurrentUserAccessor _current;

    public AddExtrasController(IAddExtrasService service, AdminApi.Auth.ICurrentUserAccessor current)
    {
        _svc = service;
        _current = current;
    }

    /// <summary>
    /// Falls back to 0 when the accessor has no current user, so the service receives 0 instead of
    /// this method throwing.
    /// </summary>
    private long Uid() => _current.Current()?.UserId ?? 0;

    [HttpPost("list")]
    public async Task<ActionResult<ApiResponse<IReadOnlyList<AddExtrasDTO>>>> List()
        => Ok(Envelope.Ok<IReadOnlyList<AddExtrasDTO>>(await _svc.List()));

    [HttpPost("{id:long}")]
    public async Task<ActionResult<ApiResponse<AddExtrasDTO>>> Get(long id)
        => Ok(Envelope.Ok(await _svc.Get(id)));

    [HttpPost("save")]
    public async Task<ActionResult<ApiResponse<SupplementServiceSaveResult>>> Save(
        [FromBody] AddExtrasSaveRequest body)
    {
        var r = await _svc.Save(body, Uid());
        return Ok(Envelope.Ok(r));
    }

    /// <summary>
    /// Deletion is a POST to an id/delete path, unlike the HTTP DELETE used by the other
    /// controllers. It returns the same supplement-service save-result type as Save.
    /// </summary>
    [HttpPost("{id:long}/delete")]
    public async Task<ActionResult<ApiResponse<SupplementServiceSaveResult>>> Delete(long id)
    {
        var r = await _svc.Delete(id, Uid());
        return Ok(Envelope.Ok(r));
    }
}
