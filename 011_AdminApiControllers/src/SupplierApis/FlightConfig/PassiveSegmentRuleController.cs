/*
 * Exposes passive segment rule endpoints for signed-in staff. Each endpoint is a POST that hands
 * its input to the injected rule service and wraps the result in the shared envelope. Save and
 * Delete also pass the acting user's id, taken from the current-user accessor, or 0 when no user
 * is resolved. A false result from the service becomes a fail envelope that is still sent with
 * HTTP 200.
 */
namespace AdminApi.Controllers.SupplierApis.FlightConfig;

using Admin.DTO;
using AdminApi.Auth;
using Admin.Models.Common;
using Admin.Models.Requests.PassiveSegmentRule;
using Admin.Services.PassiveSegmentRule;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

[ApiController]
[Route("api/passivesegmentrule")]
[Authorize]
public class PassiveSegmentRuleController : ControllerBase
{
    private readonly IPassiveSegmentRuleService _svc;
    private readonly ICurrentUserAccessor _current;

    public PassiveSegmentRuleController(IPassiveSegmentRuleService service, ICurrentUserAccessor current)
    {
        _svc = service;
        _current = current;
    }

    [HttpPost("list")]
    public async Task<ActionResult<ApiResponse<IReadOnlyList<PassiveSegmentRuleItemDTO>>>> List([FromBody] ListPassiveSegmentRuleRequest body)
    {
        // A missing body or transaction type id is sent to the service as 0.
        var data = await _svc.List(body?.TransactionTypeId ?? 0);
        return Ok(Envelope.Ok<IReadOnlyList<PassiveSegmentRuleItemDTO>>(data));
    }

    /// <summary>
    /// The long constraint keeps non-numeric ids from matching this route.
    /// </summary>
    [HttpPost("{id:long}")]
    public async Task<ActionResult<ApiResponse<PassiveSegmentRuleItemDTO?>>> GetById(long id)
    {
        var data = await _svc.GetById(id);
        return Ok(Envelope.Ok(data));
    }

    [HttpPost("save")]
    public async Task<ActionResult<ApiResponse<object?>>> Save([FromBody] PassiveSegmentRuleSaveRequest body)
    {
        var uid = _current.Current()?.UserId ?? 0;
        var ok = await _svc.Save(body, uid);
        return ok ? Ok(Envelope.Ok("Saved")) : Ok(Envelope.Fail("Save failed"));
    }

    [HttpPost("{id:long}/delete")]
    public async Task<ActionResult<ApiResponse<object?>>> Delete(long id)
    {
        var uid = _current.Current()?.UserId ?? 0;
        var ok = await _svc.Delete(id, uid);
        return ok ? Ok(Envelope.Ok("Deleted")) : Ok(Envelope.Fail("Delete failed"));
    }
}
