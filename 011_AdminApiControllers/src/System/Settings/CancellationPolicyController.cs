/*
 * Provides admin POST endpoints to list, fetch, save and toggle cancellation policies, each
 * passing the request to the cancellation policy service and returning the result with HTTP 200 in
 * a success envelope. No current-user accessor is injected here, so save and toggle send no user
 * id to the service.
 */
namespace AdminApi.Controllers.System.Settings;

using global::System.Collections.Generic;
using global::System.Threading.Tasks;
using Admin.DTO;
using Admin.Models.Common;
using Admin.Models.Requests.CancellationPolicy;
using Admin.Services.CancellationPolicy;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

[ApiController]
[Authorize]
[Route("api/admin/cancellationpolicy")]
public class CancellationPolicyController : ControllerBase
{
    private readonly ICancellationPolicyService _service;

    public CancellationPolicyController(ICancellationPolicyService service)
    {
        _service = service;
    }

    [HttpPost("list")]
    public async Task<ActionResult<ApiResponse<IReadOnlyList<CancellationPolicyDTO>>>> List(
        [FromBody] ListCancellationPolicyRequest body)
    {
        // The null-conditional reads pass null for both filters when the body is missing, and the
        // service decides what a null filter means.
        var detail = await _service.List(body?.ShowCurrent, body?.ShowPrevious);
        return Ok(Envelope.Ok<IReadOnlyList<CancellationPolicyDTO>>(detail));
    }

    [HttpPost("{id:long}")]
    public async Task<ActionResult<ApiResponse<CancellationPolicyDTO>>> GetById(long id)
    {
        var detail = await _service.GetById(id);
        return Ok(Envelope.Ok(detail));
    }

    [HttpPost("save")]
    public async Task<ActionResult<ApiResponse<CancellationPolicySaveResult>>> Save(
        [FromBody] CancellationPolicySaveRequest body)
    {
        var detail = await _service.Save(body);
        return Ok(Envelope.Ok(detail));
    }

    [HttpPost("{id:long}/toggle")]
    public async Task<ActionResult<ApiResponse<CancellationPolicySaveResult>>> Toggle(long id)
    {
        // The service's result object is returned as is; this controller never builds a failure
        // envelope.
        var detail = await _service.Toggle(id);
        return Ok(Envelope.Ok(detail));
    }
}
