/*
 * Serves the hotel inventory: bootstrap lookups, a filtered list, reads by id, save, toggle and
 * delete. Request criteria are copied into an InventoryHotelFilter together with the scope
 * helper's contract-creator restriction before the service query runs. Every outcome returns HTTP
 * 200 with an ApiResponse envelope, and failures are marked by a "404" or "400" code string.
 */
using Admin.DTO;
using Admin.Models.Common;
using Admin.Models.Requests.InventoryHotel;
using Admin.Services.InventoryHotel;
using AdminApi.Auth;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace AdminApi.Controllers.OfflineInventory.Items;

[ApiController]
[Route("api/inventoryhotels")]
[Authorize]
public class InventoryHotelController : ControllerBase
{
    private readonly IInventoryHotelService _service;
    private readonly ICurrentUserAccessor _current;
    private readonly IScopeFilterHelper _scopeFilter;

    public InventoryHotelController(IInventoryHotelService service, ICurrentUserAccessor current,
        IScopeFilterHelper scopeFilter)
    {
        _service = service;
        _current = current;
        _scopeFilter = scopeFilter;
    }

    [HttpPost("lookups")]
    public async Task<ActionResult<ApiResponse<InventoryHotelLookupsDTO>>> Lookups()
    {
        var current = _current.Current();
        // isSuperAdmin is false and the branch id is null when no current user is resolved.
        var isSuperAdmin = current is not null && current.CustomerType.Contains((int)Admin.DataTypes.DataKinds.CustomerType.SuperAdmin);
        var data = await _service.GetBootstrapLookups(current?.IATABranchId, isSuperAdmin);
        return Ok(Envelope.Ok(data));
    }

    [HttpPost("list")]
    public async Task<ActionResult<ApiResponse<IReadOnlyList<InventoryHotelInformationDTO>>>> GetList(
        [FromBody] ListInventoryHotelsRequest body)
    {
        var filter = new InventoryHotelFilter
        {
            HotelContractName = body?.HotelContractName,
            IHotelName = body?.HotelName,
            SupplierManagementId = body?.SupplierManagementId ?? 0,
            IHotelChain = body?.HotelChain,
            IHotelLocation = body?.HotelLocation,
            CountryCode = body?.CountryCode,
            IATABranchId = body?.IataBranchId ?? 0,
            OnlyActive = body?.OnlyActive ?? false,
            ContractCreatorUserId = _scopeFilter.GetContractCreatorFilter() ?? -1
        };
        var data = await _service.GetList(filter);
        return Ok(Envelope.Ok<IReadOnlyList<InventoryHotelInformationDTO>>(data));
    }

    [HttpPost("{id:long}")]
    public async Task<ActionResult<ApiResponse<InventoryHotelInformationDTO>>> GetById(long id)
    {
        var dto = await _service.GetById(id);
        return dto is null
            ? Ok(Envelope.Fail($"Hotel {id} not found", "404"))
            : Ok(Envelope.Ok(dto));
    }

    [HttpPost("save")]
    public async Task<ActionResult<ApiResponse<SaveResultLong>>> Save([FromBody] SaveInventoryHotelRequest body)
    {
        var current = _current.Current();
        // Save identifies the caller by user name, which is null when no current user exists.
        var result = await _service.Save(body, current?.UserName);
        if (!result.Success) return Ok(Envelope.Fail(result.Message, "400"));
        // The saved hotel's IHotelMasterId is reported as the SaveResultLong Id.
        return Ok(Envelope.Ok(new SaveResultLong { Id = result.IHotelMasterId }, result.Message));
    }

    [HttpPost("{id:long}/toggleactive")]
    public async Task<ActionResult<ApiResponse<object>>> Toggle(long id)
    {
        var ok = await _service.Toggle(id);
        return ok ? Ok(Envelope.Ok("Toggled")) : Ok(Envelope.Fail("Failed to toggle hotel", "400"));
    }

    [HttpDelete("{id:long}")]
    public async Task<ActionResult<ApiResponse<object>>> Delete(long id)
    {
        var ok = await _service.Delete(id);
        return ok ? Ok(Envelope.Ok("Deleted")) : Ok(Envelope.Fail("Failed to delete hotel", "400"));
    }
}
