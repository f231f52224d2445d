/*
 * Manages key/value entries: it lists them with an optional filter, fetches one by key, and saves
 * or deletes by key. Each action forwards request fields to the injected service, and Save and
 * Delete also pass the current user's id, or 0 when none is resolved. A boolean service result
 * becomes either a success envelope or a failure envelope with code "400", and both are sent as
 * HTTP 200.
 */
using AdminApi.Auth;
using Admin.Models.Common;
using Admin.Models.Requests.KeyManagement;
using Admin.Services.KeyManagement;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace AdminApi.Controllers.System.Settings;

[ApiController]
[Route("api/keymanagement")]
[Authorize]
public class KeyManagementController : ControllerBase
{
    private readonly IKeyManagementService _service;
    private readonly ICurrentUserAccessor _current;

    public KeyManagementController(IKeyManagementService service, ICurrentUserAccessor current)
    {
        _service = service;
        _current = current;
    }

    [HttpPost("list")]
    public async Task<ActionResult<ApiResponse<IReadOnlyList<Admin.DTO.KeyValueItemDTO>>>> List([FromBody] ListKeyManagementRequest body)
    {
        // With no body the filter is null, and what an absent filter returns is up to the service.
        var items = await _service.List(body?.Filter);
        return Ok(Envelope.Ok<IReadOnlyList<Admin.DTO.KeyValueItemDTO>>(items));
    }

    [HttpPost("bykey")]
    public async Task<ActionResult<ApiResponse<Admin.DTO.KeyValueItemDTO>>> ByKey([FromBody] KeyManagementGetByKeyRequest body)
    {
        var item = await _service.GetByKey(body.Key);
        // The item is wrapped as a success even when the service returns null, so callers must
        // check the data themselves.
        return Ok(Envelope.Ok(item));
    }

    [HttpPost("save")]
    public async Task<ActionResult<ApiResponse<object>>> Save([FromBody] SaveKeyManagementRequest body)
    {
        var userId = _current.Current()?.UserId ?? 0;
        var ok = await _service.Save(body.Key, body.Value, userId);
        return ok ? Ok(Envelope.Ok("Saved")) : Ok(Envelope.Fail("Save failed", "400"));
    }

    [HttpPost("delete")]
    public async Task<ActionResult<ApiResponse<object>>> Delete([FromBody] DeleteKeyManagementRequest body)
    {
        var userId = _current.Current()?.UserId ?? 0;
        var ok = await _service.Delete(body.Key, userId);
        return ok ? Ok(Envelope.Ok("Deleted")) : Ok(Envelope.Fail("Delete failed", "400"));
    }
}
