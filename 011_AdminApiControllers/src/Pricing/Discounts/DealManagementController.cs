/*
 * Serves deal management records through endpoints that require an authenticated current user.
 * List and save derive the caller's scope from the current user: the IATA branch id, whether the
 * user type set marks a sub-branch customer or a super admin, and the user name. The service
 * filters listing by that scope and receives it on save. Lookups, toggling and deleting act on the
 * id alone, and failures are returned as HTTP 200 envelopes carrying a "404" or "400" code.
 */
using Admin.DataTypes.DataKinds;
using Admin.DTO;
using Admin.Models.Common;
using Admin.Services.DealManagement;
using AdminApi.Auth;
using AdminApi.Filters;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace AdminApi.Controllers.Pricing.Discounts;

[ApiController]
[Route("api/dealmanagement")]
[Authorize]
[RequireCurrentUser]
public class DealManagementController : ControllerBase
{
    private readonly IDealManagementService _service;
    private readonly ICurrentUserAccessor _current;

    public DealManagementController(IDealManagementService service, ICurrentUserAccessor current)
    {
        _service = service;
        _current = current;
    }

    /// <summary>
    /// The current user is dereferenced without a null check, so this runs only under the
    /// class-level [RequireCurrentUser] filter. The flags are not exclusive: a CustomerType list
    /// holding both the SubBranch and SuperAdmin values makes isCustomer and isAdmin both true.
    /// </summary>
    private (int? branchId, bool isCustomer, bool isAdmin, string userName) UserScope()
    {
        var cur = _current.Current();
        var ct = cur.CustomerType;
        var isCustomer = ct.Contains((int)CustomerType.SubBranch);
        var isAdmin = ct.Contains((int)CustomerType.SuperAdmin);
        return (cur.IATABranchId, isCustomer, isAdmin, cur.UserName);
    }

    [HttpPost("list")]
    public async Task<ActionResult<ApiResponse<IReadOnlyList<DealManagementRow>>>> GetList()
    {
        // Listing is scoped by branch and customer flag only; the admin flag and user name are
        // discarded here.
        var (branchId, isCustomer, _, _) = UserScope();
        var rows = await _service.GetAll(branchId, isCustomer);
        return Ok(Envelope.Ok<IReadOnlyList<DealManagementRow>>(rows));
    }

    [HttpPost("{id:long}")]
    public async Task<ActionResult<ApiResponse<DealManagementRow>>> GetById(long id)
    {
        var row = await _service.GetById(id);
        // A missing deal yields a "404" code inside the envelope while the HTTP status stays 200.
        if (row == null) return Ok(Envelope.Fail($"Deal {id} not found", "404"));
        return Ok(Envelope.Ok(row));
    }

    [HttpPost("save")]
    public async Task<ActionResult<ApiResponse<SaveResultLong>>> Save([FromBody] SaveDealManagementRequest body)
    {
        var (branchId, _, isAdmin, userName) = UserScope();
        var result = await _service.Save(body, userName, branchId, isAdmin);
        // The service's own message is returned on failure and also passed along with the new id
        // on success.
        if (!result.Success) return Ok(Envelope.Fail(result.Message, "400"));
        return Ok(Envelope.Ok(new SaveResultLong { Id = result.Id }, result.Message));
    }

    [HttpPost("{id:long}/toggleactive")]
    public async Task<ActionResult<ApiResponse<object>>> Toggle(long id)
    {
        // Toggling and deleting skip UserScope, so no branch or role is passed to the service for
        // these actions.
        var ok = await _service.ToggleActive(id);
        return ok ? Ok(Envelope.Ok("Toggled")) : Ok(Envelope.Fail("Failed to toggle", "400"));
    }

    /// <summary>
    /// This is the only action that uses the DELETE verb; the others are POSTs.
    /// </summary>
    [HttpDelete("{id:long}")]
    public async Task<ActionResult<ApiResponse<object>>> Delete(long id)
    {
        var ok = await _service.Delete(id);
        return ok ? Ok(Envelope.Ok("Deleted")) : Ok(Envelope.Fail("Failed to delete", "400"));
    }
}
