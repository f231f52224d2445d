/*
 * Exposes the visa endpoints over IVisaManagementService. Each action first resolves the caller's
 * user id and passes it, with the route id or the request body, to exactly one service call.
 * Results are wrapped with Envelope.Ok or Envelope.Fail and always returned as HTTP 200, so
 * clients must read the envelope code ("404" or "400") to spot a failure.
 */
using Admin.DTO;
using Admin.Models.Common;
using Admin.Models.Requests.VisaManagement;
using Admin.Services.VisaManagement;
using AdminApi.Auth;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace AdminApi.Controllers.OfflineInventory.Visa;

[ApiController]
[Route("api/visamanagement")]
[Authorize]
public class VisaManagementController : ControllerBase
{
    private readonly IVisaManagementService svc;
    private readonly ICurrentUserAccessor cu;

    public VisaManagementController(IVisaManagementService service, ICurrentUserAccessor current)
    {
        svc = service;
        cu = current;
    }

    /// <summary>
    /// Yields 0 when there is no current user, so service calls always receive a number rather than
    /// null.
    /// </summary>
    private long Uid() => cu.Current()?.UserId ?? 0;

    [HttpPost("list")]
    public async Task<ActionResult<ApiResponse<IReadOnlyList<VisaManagementDTO>>>> List(
        [FromBody] ListVisaRequest body)
    {
        var uid = Uid();
        // A missing body counts as OnlyActive false.
        var rows = await svc.GetList(body?.OnlyActive ?? false, uid);
        return Ok(Envelope.Ok<IReadOnlyList<VisaManagementDTO>>(rows));
    }

    /// <summary>
    /// The :long constraint keeps this POST route from capturing the literal list and save paths.
    /// </summary>
    [HttpPost("{id:long}")]
    public async Task<ActionResult<ApiResponse<VisaManagementDTO>>> GetById(long id)
    {
        var uid = Uid();
        var dto = await svc.GetById(id, uid);
        if (dto is null)
            return Ok(Envelope.Fail($"Visa {id} not found", "404"));
        return Ok(Envelope.Ok(dto));
    }

    [HttpPost("save")]
    public async Task<ActionResult<ApiResponse<SaveResultLong>>> Save([FromBody] SaveVisaManagementRequest body)
    {
        var uid = Uid();
        var result = await svc.Save(body, uid);
        if (!result.Success)
            return Ok(Envelope.Fail(result.Message, "400"));
        // The new or updated IVisaMasterId is returned as Id, together with the service's message.
        return Ok(Envelope.Ok(new SaveResultLong { Id = result.IVisaMasterId }, result.Message));
    }

    [HttpPost("{id:long}/toggleactive")]
    public async Task<ActionResult<ApiResponse<object?>>> Toggle(long id)
    {
        var uid = Uid();
        // The service reports only a bool, so every failure becomes the same "400" envelope.
        var success = await svc.Toggle(id, uid);
        if (!success)
            return Ok(Envelope.Fail("Failed to toggle visa", "400"));
        return Ok(Envelope.Ok("Toggled"));
    }

    [HttpDelete("{id:long}")]
    public async Task<ActionResult<ApiResponse<object?>>> Delete(long id)
    {
        var uid = Uid();
        var success = await svc.Delete(id, uid);
        if (!success)
            return Ok(Envelope.Fail("Failed to delete visa", "400"));
        return Ok(Envelope.Ok("Deleted"));
    }
}
