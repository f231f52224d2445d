/*
 * Handles insurance plan settings for signed-in staff, forwarding each POST to the insurance plan
 * service and wrapping its answer in the shared envelope. Unlike the other configuration
 * controllers, both Save and Delete pass the user name as well as the user id, or null and 0 when
 * no user is resolved. Failures from the service come back as a fail envelope with HTTP 200.
 */
namespace AdminApi.Controllers.SupplierApis.Config;

using Admin.DTO;
using AdminApi.Auth;
using Admin.Models.Common;
using Admin.Services.InsurancePlanConfig;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

[ApiController]
[Route("api/insuranceplanconfiguration")]
[Authorize]
public class InsurancePlanConfigController : ControllerBase
{
    private readonly IInsurancePlanConfigService _svc;
    private readonly ICurrentUserAccessor _current;

    public InsurancePlanConfigController(IInsurancePlanConfigService service, ICurrentUserAccessor current)
    {
        _svc = service;
        _current = current;
    }

    [HttpPost("list")]
    public async Task<ActionResult<ApiResponse<IReadOnlyList<InsurancePlanConfigItemDTO>>>> List()
    {
        var data = await _svc.List();
        return Ok(Envelope.Ok<IReadOnlyList<InsurancePlanConfigItemDTO>>(data));
    }

    /// <summary>
    /// Returns a list rather than one item, so callers read the matching entries from the array,
    /// and an id that fails the long constraint never reaches this action.
    /// </summary>
    [HttpPost("{id:long}")]
    public async Task<ActionResult<ApiResponse<IReadOnlyList<InsurancePlanConfigItemDTO>>>> GetById(long id)
    {
        var data = await _svc.GetById(id);
        return Ok(Envelope.Ok<IReadOnlyList<InsurancePlanConfigItemDTO>>(data));
    }

    [HttpPost("save")]
    public async Task<ActionResult<ApiResponse<object?>>> Save([FromBody] InsurancePlanConfigSaveRequest body)
    {
        var uid = _current.Current()?.UserId ?? 0;
        var actor = _current.Current()?.UserName;
        var ok = await _svc.Save(body, uid, actor);
        return ok ? Ok(Envelope.Ok("Saved")) : Ok(Envelope.Fail("Save failed"));
    }

    [HttpPost("{id:long}/delete")]
    public async Task<ActionResult<ApiResponse<object?>>> Delete(long id)
    {
        var uid = _current.Current()?.UserId ?? 0;
        var actor = _current.Current()?.UserName;
        var ok = await _svc.Delete(id, uid, actor);
        return ok ? Ok(Envelope.Ok("Deleted")) : Ok(Envelope.Fail("Delete failed"));
    }
}
