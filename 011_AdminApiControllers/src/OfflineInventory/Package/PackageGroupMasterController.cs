/*
 * Serves list, get, save, toggle and delete endpoints for package groups, and each one passes the
 * caller's id from Uid to the group service. Every outcome comes back as HTTP 200 inside an
 * envelope. Success carries the data, while a not-found result or a service failure carries a
 * message and a code string such as "404" or "400".
 */
using AdminApi.Auth;
using Admin.DTO;
using Admin.Models.Common;
using Admin.Services.PackageGroupMaster;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace AdminApi.Controllers.OfflineInventory.Package;

[ApiController]
[Route("api/packagegroupmaster")]
[Authorize]
public class PackageGroupMasterController : ControllerBase
{
    private readonly IPackageGroupMasterService _service;
    private readonly ICurrentUserAccessor _current;

    public PackageGroupMasterController(IPackageGroupMasterService service, ICurrentUserAccessor current)
    {
        _service = service;
        _current = current;
    }

    private long Uid() => _current.Current()?.UserId ?? 0;

    [HttpPost("list")]
    public async Task<ActionResult<ApiResponse<IReadOnlyList<PackageGroupMasterDTO>>>> List(
        [FromBody] Admin.Models.Requests.PackageGroupMaster.ListPackageGroupRequest body)
    {
        // A null body and a null OnlyActive value both fall back to false before the service is
        // called.
        var rows = await _service.GetList(body?.OnlyActive ?? false, Uid());
        return Ok(Envelope.Ok<IReadOnlyList<PackageGroupMasterDTO>>(rows));
    }

    [HttpPost("{id:long}")]
    public async Task<ActionResult<ApiResponse<PackageGroupMasterDTO>>> GetById(long id)
    {
        var row = await _service.GetById(id, Uid());
        // A missing group is reported inside a 200 response with code "404" rather than as an HTTP
        // 404 status.
        if (row is null) return Ok(Envelope.Fail($"Package group {id} not found", "404"));
        return Ok(Envelope.Ok(row));
    }

    [HttpPost("save")]
    public async Task<ActionResult<ApiResponse<SaveResultLong>>> Save([FromBody] SavePackageGroupMasterRequest body)
    {
        var r = await _service.Save(body, Uid());
        if (!r.Success) return Ok(Envelope.Fail(r.Message, "400"));
        // Only the id from the service result is returned to the client, along with the service's
        // message.
        return Ok(Envelope.Ok(new SaveResultLong { Id = r.IPackageGroupMasterId }, r.Message));
    }

    [HttpPost("{id:long}/toggleactive")]
    public async Task<ActionResult<ApiResponse<object>>> Toggle(long id)
    {
        var ok = await _service.Toggle(id, Uid());
        return Ok(ok ? Envelope.Ok("Toggled") : Envelope.Fail("Failed to toggle package group", "400"));
    }

    [HttpDelete("{id:long}")]
    public async Task<ActionResult<ApiResponse<object>>> Delete(long id)
    {
        var ok = await _service.Delete(id, Uid());
        return Ok(ok ? Envelope.Ok("Deleted") : Envelope.Fail("Failed to delete package group", "400"));
    }
}
