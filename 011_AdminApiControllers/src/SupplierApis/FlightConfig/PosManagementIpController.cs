/*
 * Mirrors the airline controller for IP-wise point-of-sale settings, passing true as the IP-wise
 * flag to the shared point-of-sale service in List, Save and the feature toggle. GetById and
 * Delete take only the id, so both routes share those lookups. Staff identity comes from the
 * current-user accessor, giving id 0 and a null name when no user is resolved. A false service
 * result turns into a fail envelope on HTTP 200.
 */
namespace AdminApi.Controllers.SupplierApis.FlightConfig;

using Admin.DTO;
using AdminApi.Auth;
using Admin.Models.Common;
using Admin.Services.PosManagement;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

[ApiController]
[Route("api/posmanagementip")]
[Authorize]
public class PosManagementIpController : ControllerBase
{
    private readonly IPosManagementService _svc;
    private readonly ICurrentUserAccessor _current;

    public PosManagementIpController(IPosManagementService service, ICurrentUserAccessor current)
    {
        _svc = service;
        _current = current;
    }

    [HttpPost("list")]
    public async Task<ActionResult<ApiResponse<IReadOnlyList<PosManagementItemDTO>>>> List()
    {
        var data = await _svc.List(true);
        return Ok(Envelope.Ok<IReadOnlyList<PosManagementItemDTO>>(data));
    }

    [HttpPost("{id:int}")]
    public async Task<ActionResult<ApiResponse<PosManagementItemDTO?>>> GetById(int id)
    {
        var data = await _svc.GetById(id);
        return Ok(Envelope.Ok(data));
    }

    [HttpPost("save")]
    public async Task<ActionResult<ApiResponse<object?>>> Save([FromBody] PosManagementSaveRequest body)
    {
        var uid = _current.Current()?.UserId ?? 0;
        var actor = _current.Current()?.UserName;
        // Set to true whatever the request holds, so saves through this route are always stored as
        // IP-wise.
        body.IsIpWise = true;
        var ok = await _svc.Save(body, uid, actor);
        return ok ? Ok(Envelope.Ok("Saved")) : Ok(Envelope.Fail("Save failed"));
    }

    [HttpPost("{id:int}/delete")]
    public async Task<ActionResult<ApiResponse<object?>>> Delete(int id)
    {
        var uid = _current.Current()?.UserId ?? 0;
        var ok = await _svc.Delete(id, uid);
        return ok ? Ok(Envelope.Ok("Deleted")) : Ok(Envelope.Fail("Delete failed"));
    }

    [HttpPost("togglefeature")]
    public async Task<ActionResult<ApiResponse<object?>>> ToggleFeature()
    {
        var uid = _current.Current()?.UserId ?? 0;
        // The true flag selects the IP-wise feature, and no request body is read.
        var ok = await _svc.EnableDisable(true, uid);
        return ok ? Ok(Envelope.Ok("Toggled")) : Ok(Envelope.Fail("Toggle failed"));
    }
}
