/*
 * Serves the airline-wise point-of-sale settings through the same point-of-sale service the
 * IP-wise controller uses, passing false wherever the service takes the IP-wise flag. List, Save
 * and the feature toggle carry that flag, while GetById and Delete look records up by id alone.
 * Every outcome returns HTTP 200, and success or failure shows only in the envelope.
 */
namespace AdminApi.Controllers.SupplierApis.FlightConfig;

using Admin.DTO;
using AdminApi.Auth;
using Admin.Models.Common;
using Admin.Services.PosManagement;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

[ApiController]
[Route("api/posmanagementairline")]
[Authorize]
public class PosManagementAirlineController : ControllerBase
{
    private readonly IPosManagementService _svc;
    private readonly ICurrentUserAccessor _current;

    public PosManagementAirlineController(IPosManagementService service, ICurrentUserAccessor current)
    {
        _svc = service;
        _current = current;
    }

    [HttpPost("list")]
    public async Task<ActionResult<ApiResponse<IReadOnlyList<PosManagementItemDTO>>>> List()
    {
        var data = await _svc.List(false);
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
        // The user name goes to the service as the actor and is null when no user is resolved,
        // while the id falls back to 0.
        var actor = _current.Current()?.UserName;
        // Overwrites whatever the client sent, so this route only ever saves airline-wise records.
        body.IsIpWise = false;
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
        // No body is read, and the call names only the airline-wise feature and the acting user.
        var ok = await _svc.EnableDisable(false, uid);
        return ok ? Ok(Envelope.Ok("Toggled")) : Ok(Envelope.Fail("Toggle failed"));
    }
}
