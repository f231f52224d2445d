/*
 * Manages loyalty-point rows through POST endpoints and one DELETE, passing filters and the
 * caller's scope to the loyalty-points service. Results are wrapped in the response envelope.
 * UserScope reads the current user's branch, and from CustomerType it takes a travel-agent flag
 * (B2B) and a super-admin flag (B2C). Ids in routes are longs. None of the actions carries a
 * permission attribute.
 */
using Admin.DTO;
using Admin.Models.Common;
using Admin.Models.Requests.LoyaltyPoints;
using Admin.Services.LoyaltyPoints;
using AdminApi.Auth;
using AdminApi.Filters;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace AdminApi.Controllers.Pricing.Discounts;

/// <summary>Loyalty-points management endpoints (POST-first).</summary>
[ApiController]
[Route("api/loyaltypoints")]
[Authorize]
[RequireCurrentUser]
public class LoyaltyPointsController : ControllerBase
{
    private readonly ILoyaltyPointsService _svc;
    private readonly ICurrentUserAccessor _current;

    public LoyaltyPointsController(ILoyaltyPointsService service, ICurrentUserAccessor current)
    {
        _svc = service;
        _current = current;
    }

    private (int? userBranchId, bool isTravelAgent, bool isSuperAdmin) UserScope()
    {
        var u = _current.Current();
        return (u.IATABranchId, u.CustomerType.Contains(CustomerTypes.B2B), u.CustomerType.Contains(CustomerTypes.B2C));
    }

    /// <summary>
    /// If the body or its fields are missing, branch, agency, transaction type and loyalty type
    /// default to 0, ShowCurrent to true and ShowPrevious to false. UserScope runs twice, once for
    /// each value taken from it.
    /// </summary>
    [HttpPost("list")]
    public async Task<ActionResult<ApiResponse<IReadOnlyList<LoyaltyPointsRow>>>> GetList([FromBody] GetLoyaltyListRequest body)
        => Ok(Envelope.Ok<IReadOnlyList<LoyaltyPointsRow>>(
            await _svc.GetList(body?.IataBranchId ?? 0, body?.AgencyId ?? 0, body?.TransactionTypeId ?? 0,
                body?.ShowCurrent ?? true, body?.ShowPrevious ?? false, body?.LoyaltyType ?? 0,
                UserScope().userBranchId, UserScope().isTravelAgent)));

    [HttpPost("{id:long}")]
    public async Task<ActionResult<ApiResponse<LoyaltyPointsRow>>> GetById(long id)
    {
        var r = await _svc.GetById(id);
        return r is null ? Ok(Envelope.Fail($"Loyalty {id} not found", "404", null))
                         : Ok(Envelope.Ok(r));
    }

    [HttpPost("save")]
    public async Task<ActionResult<ApiResponse<SaveResultLong>>> Save([FromBody] SaveLoyaltyPointsRequest body)
    {
        // The scope is captured once, so the branch and the super-admin flag come from the same
        // read. The service gets both and applies them itself, whereas CurrencyController.Save
        // overwrites the branch in the controller.
        var u = UserScope();
        var result = await _svc.Save(body, u.userBranchId, u.isSuperAdmin);
        // On success, the id from the service result goes back in a SaveResultLong along with the
        // service's message.
        return result.Success ? Ok(Envelope.Ok(new SaveResultLong { Id = result.Id }, result.Message))
                              : Ok(Envelope.Fail(result.Message, "400", null));
    }

    [HttpPost("{id:long}/disable")]
    public async Task<ActionResult<ApiResponse<object>>> Disable(long id)
    {
        var ok = await _svc.Disable(id);
        return ok ? Ok(Envelope.Ok("Disabled"))
                  : Ok(Envelope.Fail("Failed to disable", "400", null));
    }

    /// <summary>
    /// This is the only action here mapped to HTTP DELETE. A false from the service still returns
    /// HTTP 200 with a failed envelope.
    /// </summary>
    [HttpDelete("{id:long}")]
    public async Task<ActionResult<ApiResponse<object>>> Delete(long id)
    {
        var ok = await _svc.Delete(id);
        return ok ? Ok(Envelope.Ok("Deleted"))
                  : Ok(Envelope.Fail("Failed to delete", "400", null));
    }
}
