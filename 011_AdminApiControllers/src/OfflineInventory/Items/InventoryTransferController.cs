/*
 * Exposes transfer product endpoints with the same 200-plus-envelope pattern as the supplier
 * controller. The signed-in user shapes more of the work here. Lookups and Save read the user's
 * IATABranchId. Lookups also computes whether IATA data is hidden. Listing carries the scope value
 * inside the filter. Duplicate adds a copy action and reports failure through the returned id
 * rather than a flag.
 */
using Admin.DTO;
using Admin.Models.Common;
using Admin.Models.Requests.InventoryTransfer;
using Admin.Services.InventoryTransfer;
using AdminApi.Auth;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace AdminApi.Controllers.OfflineInventory.Items;

[ApiController]
[Route("api/inventorytransfers")]
[Authorize]
public class InventoryTransferController : ControllerBase
{
    private readonly IInventoryTransferService _service;
    private readonly ICurrentUserAccessor _current;
    private readonly IScopeFilterHelper _scopeFilter;

    public InventoryTransferController(IInventoryTransferService service, ICurrentUserAccessor current, IScopeFilterHelper scopeFilter)
    {
        _service = service;
        _current = current;
        _scopeFilter = scopeFilter;
    }

    /// <summary>Bootstrap lookups.</summary>
    [HttpPost("lookups")]
    public async Task<ActionResult<ApiResponse<InventoryTransferLookupsDTO>>> Lookups()
    {
        // isSuperAdmin is true only when a user exists and their CustomerType contains 0. For
        // example, [0, 2] gives true and [1] gives false. With no user it is false and the branch
        // id sent is null.
        var user = _current.Current();
        var isSuperAdmin = user is not null && user.CustomerType.Contains((int)Admin.DataTypes.DataKinds.CustomerType.SuperAdmin);
        var result = await _service.GetBootstrapLookups(user?.IATABranchId, isSuperAdmin);
        return Ok(Envelope.Ok(result));
    }

    /// <summary>List transfers (filterable).</summary>
    [HttpPost("list")]
    public async Task<ActionResult<ApiResponse<IReadOnlyList<InventoryTransferDTO>>>> GetList([FromBody] ListInventoryTransfersRequest? body)
    {
        // With a null body, SupplierId and IATABranchId become 0 and OnlyActive false. A null
        // scope from GetContractCreatorFilter becomes -1, so ContractCreatorUserId is never null
        // here.
        var filter = new InventoryTransferFilter
        {
            TransferContractName = body?.TransferContractName,
            TransferName = body?.TransferName,
            SupplierId = body?.SupplierId ?? 0,
            IATABranchId = body?.IataBranchId ?? 0,
            OnlyActive = body?.OnlyActive ?? false,
            ContractCreatorUserId = _scopeFilter.GetContractCreatorFilter() ?? -1
        };

        // Unlike the supplier list, the scope travels inside the filter rather than as a separate
        // argument.
        var data = await _service.GetList(filter);
        return Ok(Envelope.Ok((IReadOnlyList<InventoryTransferDTO>)data));
    }

    /// <summary>Get transfer by id.</summary>
    [HttpPost("{id:long}")]
    public async Task<ActionResult<ApiResponse<InventoryTransferDTO>>> GetById(long id)
    {
        // No user id is passed here, so the lookup is by id alone.
        var data = await _service.GetById(id);
        if (data is null)
            return Ok(Envelope.Fail($"Transfer {id} not found", "404"));
        return Ok(Envelope.Ok(data));
    }

    /// <summary>Create or update transfer.</summary>
    [HttpPost("save")]
    public async Task<ActionResult<ApiResponse<SaveResultLong>>> Save([FromBody] InventoryTransferDTO body)
    {
        var user = _current.Current();
        // User id and branch stay null when there is no current user; they are not defaulted to 0
        // as the supplier controller does.
        var result = await _service.Save(body, user?.UserId, user?.IATABranchId);
        if (!result.Success)
            return Ok(Envelope.Fail(result.Message, "400"));

        // The id returned is result.Id, alongside the service's message.
        var r = new SaveResultLong { Id = result.Id };
        return Ok(Envelope.Ok(r, result.Message));
    }

    /// <summary>Toggle transfer active status.</summary>
    [HttpPost("{id:long}/toggleactive")]
    public async Task<ActionResult<ApiResponse<object>>> Toggle(long id)
    {
        // Any false from the service becomes a single generic "400" failure.
        var ok = await _service.Toggle(id);
        if (!ok) return Ok(Envelope.Fail("Failed to toggle transfer", "400"));
        return Ok(Envelope.Ok("Toggled"));
    }

    /// <summary>Delete transfer.</summary>
    [HttpDelete("{id:long}")]
    public async Task<ActionResult<ApiResponse<object>>> Delete(long id)
    {
        var ok = await _service.Delete(id);
        if (!ok) return Ok(Envelope.Fail("Failed to delete transfer", "400"));
        return Ok(Envelope.Ok("Deleted"));
    }

    /// <summary>Duplicate transfer.</summary>
    [HttpPost("{id:long}/duplicate")]
    public async Task<ActionResult<ApiResponse<SaveResultLong>>> Duplicate(long id)
    {
        // Duplicate has no success flag; any id of zero or below counts as failure and a positive
        // value is taken as the new copy's id.
        var newId = await _service.Duplicate(id);
        if (newId <= 0)
            return Ok(Envelope.Fail("Failed to duplicate transfer", "400"));

        // The envelope message is always "Duplicated" here rather than one supplied by the
        // service.
        var r = new SaveResultLong { Id = newId };
        return Ok(Envelope.Ok(r, "Duplicated"));
    }
}
