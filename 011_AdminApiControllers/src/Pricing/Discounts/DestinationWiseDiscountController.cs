/*
 * Serves destination-wise discounts through endpoints that require a current user, following the
 * same envelope convention where failures still return HTTP 200. Listing combines three scopes
 * before calling the service: the user's branch and customer flag, currency and agency filters
 * from the scope helper, and the request's own filter fields. A requested agency outside a
 * non-empty allowed list is rejected before the service runs. Saving also works out whether the
 * caller may edit the discount title.
 */
using Admin.DataTypes.DataKinds;
using Admin.DTO;
using Admin.Models.Common;
using Admin.Models.Requests.DestinationWiseDiscount;
using Admin.Services.DestinationWiseDiscount;
using AdminApi.Auth;
using AdminApi.Filters;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace AdminApi.Controllers.Pricing.Discounts;

[ApiController]
[Route("api/destinationdiscount")]
[Authorize]
[RequireCurrentUser]
public class DestinationWiseDiscountController : ControllerBase
{
    private readonly IDestinationWiseDiscountService _service;
    private readonly ICurrentUserAccessor _current;
    private readonly IScopeFilterHelper _scopeFilter;
    private readonly IPermissionChecker _perms;

    public DestinationWiseDiscountController(
        IDestinationWiseDiscountService service,
        ICurrentUserAccessor current,
        IScopeFilterHelper scopeFilter,
        IPermissionChecker perms)
    {
        _service = service;
        _current = current;
        _scopeFilter = scopeFilter;
        _perms = perms;
    }

    /// <summary>
    /// As in other controllers, cur is used without a null check because of the class-level filter,
    /// and a user may be both customer and admin.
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
    public async Task<ActionResult<ApiResponse<IReadOnlyList<DestinationWiseDiscountListRow>>>> GetList(
        [FromBody] GetDiscountListRequest body)
    {
        var (branchId, isCustomer, _, _) = UserScope();

        var currencyFilter = _scopeFilter.GetCurrencyFilter();
        var allowedAgencies = _scopeFilter.GetAgencyFilter();

        // An AgencyId of 0 or below skips the agency check. An empty allowed list also skips it.
        // Example: with allowed agencies {5, 7}, a request for 9 fails, a request for 7 passes,
        // and 0 passes with the full list still sent to the service.
        var ddl = body?.AgencyId ?? 0;
        if (ddl > 0 && allowedAgencies.Count > 0 && !allowedAgencies.Contains(ddl))
        {
            return Ok(Envelope.Fail("You are not allowed to view this agency.", "400"));
        }

        // With a null body every numeric filter becomes 0 and Search null, so the service gets the
        // caller's scope filters alone.
        var rows = await _service.GetList(
            body?.Mode ?? 0,
            body?.IataBranchId ?? 0,
            ddl,
            body?.ApiId ?? 0,
            body?.TransactionTypeId ?? 0,
            body?.Search,
            branchId,
            isCustomer,
            currencyFilter,
            allowedAgencies);
        return Ok(Envelope.Ok<IReadOnlyList<DestinationWiseDiscountListRow>>(rows));
    }

    /// <summary>
    /// The id here is an int, whereas the deal controller uses long ids.
    /// </summary>
    [HttpPost("{id:int}")]
    public async Task<ActionResult<ApiResponse<DestinationWiseDiscountDetail>>> GetById(int id)
    {
        var detail = await _service.GetById(id);
        if (detail == null) return Ok(Envelope.Fail($"Discount {id} not found", "404"));
        return Ok(Envelope.Ok(detail));
    }

    [HttpPost("save")]
    public async Task<ActionResult<ApiResponse<SaveResult>>> Save([FromBody] SaveDestinationWiseDiscountRequest body)
    {
        var (branchId, _, isAdmin, userName) = UserScope();
        // Title editing is allowed for super admins, or for anyone who holds the named permission
        // string, which must match the permission store exactly.
        var canEditTitle = isAdmin || _perms.Has("Disable Name From Markup Discount");
        var result = await _service.Save(body, userName, branchId, isAdmin, canEditTitle);
        if (!result.Success) return Ok(Envelope.Fail(result.Message, "400"));
        // The service's DiscountId is exposed to the client as SaveResult.Id, and its message
        // accompanies the success envelope.
        return Ok(Envelope.Ok(new SaveResult { Id = result.DiscountId }, result.Message));
    }

    [HttpPost("{id:int}/toggleactive")]
    public async Task<ActionResult<ApiResponse<object>>> Toggle(int id)
    {
        // Toggling and deleting pass only the id, with no user or scope check in this controller.
        var ok = await _service.ToggleActive(id);
        return ok ? Ok(Envelope.Ok("Toggled")) : Ok(Envelope.Fail("Failed to toggle discount", "400"));
    }

    [HttpDelete("{id:int}")]
    public async Task<ActionResult<ApiResponse<object>>> Delete(int id)
    {
        var ok = await _service.Delete(id);
        return ok ? Ok(Envelope.Ok("Deleted")) : Ok(Envelope.Fail("Failed to delete discount", "400"));
    }
}
