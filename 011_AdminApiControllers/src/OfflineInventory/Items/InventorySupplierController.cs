/*
 * Exposes inventory supplier endpoints. Each action makes one call to IInventorySupplierService
 * and wraps the result in an Envelope. Every response is HTTP 200, so callers must read success or
 * failure from the envelope's code ("404" or "400") rather than from the status. Lookups, GetById
 * and Save get the signed-in user's id. The list instead uses a scope value from
 * IScopeFilterHelper. Toggle and Delete pass only the id.
 */
using Admin.DTO;
using Admin.Models.Common;
using Admin.Models.Requests.InventorySupplier;
using Admin.Services.InventorySupplier;
using AdminApi.Auth;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace AdminApi.Controllers.OfflineInventory.Items;

[ApiController]
[Route("api/inventorysuppliers")]
[Authorize]
public class InventorySupplierController : ControllerBase
{
    private readonly IInventorySupplierService _service;
    private readonly ICurrentUserAccessor _current;
    private readonly IScopeFilterHelper _scopeFilter;

    public InventorySupplierController(IInventorySupplierService service, ICurrentUserAccessor current, IScopeFilterHelper scopeFilter)
    {
        _service = service;
        _current = current;
        _scopeFilter = scopeFilter;
    }

    /// <summary>
    /// When there is no current user this returns 0, so the service receives 0 rather than null.
    /// </summary>
    private int UserId() => _current.Current()?.UserId ?? 0;

    /// <summary>Bootstrap lookups.</summary>
    [HttpPost("lookups")]
    public async Task<ActionResult<ApiResponse<InventorySupplierLookupsDTO>>> Lookups()
    {
        var r = await _service.GetBootstrapLookups();
        return Ok(Envelope.Ok(r));
    }

    /// <summary>List inventory suppliers (filterable).</summary>
    [HttpPost("list")]
    public async Task<ActionResult<ApiResponse<IReadOnlyList<InventorySupplierDTO>>>> GetList([FromBody] ListInventorySuppliersRequest? body)
    {
        // Every request field is optional; a null body yields a filter with all criteria null and
        // OnlyActive false, which asks the service for an unfiltered list.
        var filter = new InventorySupplierFilter
        {
            CompanyName = body?.CompanyName,
            UserId = body?.UserId,
            SupplierCode = body?.SupplierCode,
            City = body?.City,
            OfficePhone = body?.OfficePhone,
            MobileNo = body?.MobileNo,
            ProductsList = body?.ProductsList,
            OnlyActive = body?.OnlyActive ?? false
        };

        // The scope value is handed to the service unchanged, even when null, unlike the transfer
        // list, which turns null into -1.
        var scopeUserId = _scopeFilter.GetContractCreatorFilter();
        var data = await _service.GetList(filter, scopeUserId);
        // The cast makes the envelope's type argument match the declared IReadOnlyList return
        // type.
        return Ok(Envelope.Ok((IReadOnlyList<InventorySupplierDTO>)data));
    }

    /// <summary>Get supplier by id.</summary>
    [HttpPost("{id:long}")]
    public async Task<ActionResult<ApiResponse<InventorySupplierDTO>>> GetById(long id)
    {
        var data = await _service.GetById(id, UserId());
        // A missing supplier still produces a 200 response; the "404" exists only inside the
        // envelope.
        if (data is null)
            return Ok(Envelope.Fail($"Supplier {id} not found", "404"));
        return Ok(Envelope.Ok(data));
    }

    /// <summary>Create or update supplier.</summary>
    [HttpPost("save")]
    public async Task<ActionResult<ApiResponse<SaveResultLong>>> Save([FromBody] SaveInventorySupplierRequest body)
    {
        // The controller does not tell create from update; it passes the whole request and the
        // caller's id to the service.
        var result = await _service.Save(body, UserId());
        if (!result.Success)
            return Ok(Envelope.Fail(result.Message, "400"));

        // The envelope returns the result's SupplierManagementId together with the service's own
        // message.
        var r = new SaveResultLong { Id = result.SupplierManagementId };
        return Ok(Envelope.Ok(r, result.Message));
    }

    /// <summary>Toggle active status.</summary>
    [HttpPost("{id:long}/toggleactive")]
    public async Task<ActionResult<ApiResponse<object>>> Toggle(long id)
    {
        // Toggle passes no user id, and any false from the service collapses into one generic
        // failure message.
        var ok = await _service.Toggle(id);
        if (!ok) return Ok(Envelope.Fail("Failed to toggle supplier", "400"));
        return Ok(Envelope.Ok("Toggled"));
    }

    /// <summary>Delete supplier.</summary>
    [HttpDelete("{id:long}")]
    public async Task<ActionResult<ApiResponse<object>>> Delete(long id)
    {
        var ok = await _service.Delete(id);
        if (!ok) return Ok(Envelope.Fail("Failed to delete supplier", "400"));
        return Ok(Envelope.Ok("Deleted"));
    }
}
