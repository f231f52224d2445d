/*
 * Serves the activity inventory: form lookups, a filtered list, single-record reads, save, toggle,
 * delete and duplicate. The list merges the request criteria with a contract-creator restriction
 * from the scope filter helper. Lookups and save take the caller's branch and id from the
 * current-user accessor. Results and failures are both wrapped in ApiResponse envelopes and
 * returned with HTTP 200, with the failure code carried as a string.
 */
using Admin.DTO;
using Admin.Models.Common;
using Admin.Models.Requests.InventoryActivity;
using Admin.Services.InventoryActivity;
using AdminApi.Auth;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace AdminApi.Controllers.OfflineInventory.Items;

[ApiController]
[Route("api/inventoryactivities")]
[Authorize]
public class InventoryActivityController : ControllerBase
{
    private readonly IInventoryActivityService _service;
    private readonly ICurrentUserAccessor _current;
    private readonly IScopeFilterHelper _scopeFilter;

    public InventoryActivityController(IInventoryActivityService service, ICurrentUserAccessor current,
        IScopeFilterHelper scopeFilter)
    {
        _service = service;
        _current = current;
        _scopeFilter = scopeFilter;
    }

    [HttpPost("lookups")]
    public async Task<ActionResult<ApiResponse<InventoryActivityLookupsDTO>>> Lookups()
    {
        var current = _current.Current();
        // A caller counts as a super admin only when a current user exists and its customer types
        // contain SuperAdmin (0). With no user, isSuperAdmin is false and the branch id passed on
        // is null.
        var isSuperAdmin = current is not null && current.CustomerType.Contains((int)Admin.DataTypes.DataKinds.CustomerType.SuperAdmin);
        var data = await _service.GetBootstrapLookups(current?.IATABranchId, isSuperAdmin);
        return Ok(Envelope.Ok(data));
    }

    [HttpPost("list")]
    public async Task<ActionResult<ApiResponse<IReadOnlyList<InventoryActivityDTO>>>> GetList(
        [FromBody] ListInventoryActivitiesRequest body)
    {
        var filter = new InventoryActivityFilter
        {
            ActivityContractName = body?.ActivityContractName,
            ActivityName = body?.ActivityName,
            IATABranchId = body?.IataBranchId ?? 0,
            OnlyActive = body?.OnlyActive ?? false,
            ContractCreatorUserId = _scopeFilter.GetContractCreatorFilter() ?? -1
        };
        var data = await _service.GetList(filter);
        return Ok(Envelope.Ok<IReadOnlyList<InventoryActivityDTO>>(data));
    }

    [HttpPost("{id:long}")]
    public async Task<ActionResult<ApiResponse<InventoryActivityDTO>>> GetById(long id)
    {
        var dto = await _service.GetById(id);
        return dto is null
            ? Ok(Envelope.Fail($"Activity {id} not found", "404"))
            : Ok(Envelope.Ok(dto));
    }

    [HttpPost("save")]
    public async Task<ActionResult<ApiResponse<SaveResultLong>>> Save([FromBody] InventoryActivityDTO body)
    {
        var current = _current.Current();
        // UserId and IATABranchId are passed as nullable values, so an unresolved user reaches the
        // service as two nulls rather than as 0.
        var result = await _service.Save(body, current?.UserId, current?.IATABranchId);
        if (!result.Success) return Ok(Envelope.Fail(result.Message, "400"));
        return Ok(Envelope.Ok(new SaveResultLong { Id = result.Id }, result.Message));
    }

    [HttpPost("{id:long}/toggleactive")]
    public async Task<ActionResult<ApiResponse<object>>> Toggle(long id)
    {
        var ok = await _service.Toggle(id);
        return ok ? Ok(Envelope.Ok("Toggled")) : Ok(Envelope.Fail("Failed to toggle activity", "400"));
    }

    [HttpDelete("{id:long}")]
    public async Task<ActionResult<ApiResponse<object>>> Delete(long id)
    {
        var ok = await _service.Delete(id);
        return ok ? Ok(Envelope.Ok("Deleted")) : Ok(Envelope.Fail("Failed to delete activity", "400"));
    }

    [HttpPost("{id:long}/duplicate")]
    public async Task<ActionResult<ApiResponse<SaveResultLong>>> Duplicate(long id)
    {
        var newId = await _service.Duplicate(id);
        // Any id of zero or below is read as a failed copy. For example, a result of 0 yields a
        // "400" envelope, while 57 yields Id 57 with the message "Duplicated".
        if (newId <= 0) return Ok(Envelope.Fail("Failed to duplicate activity", "400"));
        return Ok(Envelope.Ok(new SaveResultLong { Id = newId }, "Duplicated"));
    }
}
