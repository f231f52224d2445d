/*
 * Records wallet deductions and reports an agency's wallet balance through
 * IWalletDeductionService, under api/paymentmanagement/walletdeduction.
 */
using Admin.Models.Common;
using Admin.Services.WalletDeduction;
using AdminApi.Auth;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

using AdminApi.Controllers.Common;
using AdminApi.Filters;
namespace AdminApi.Controllers.Payments.Operations;

[ApiController]
[Route("api/paymentmanagement/walletdeduction")]
[Authorize]
public class WalletDeductionController : ControllerBase
{
    private readonly Admin.Services.WalletDeduction.IWalletDeductionService _svc;
    private readonly ICurrentUserAccessor _current;
    public WalletDeductionController(Admin.Services.WalletDeduction.IWalletDeductionService service, ICurrentUserAccessor current)
    { _svc = service; _current = current; }

    [HttpPost("save")]
    public async Task<ActionResult<ApiResponse<Admin.DTO.WalletDeductionSaveResult>>> Save([FromBody] Admin.DTO.WalletDeductionSaveRequest body)
    {
        var cur = _current.Current();
        var userId = cur?.UserId ?? 0;
        // Without a resolved current user, the deduction is attributed to user id 0 and the name
        // "admin".
        var userName = cur?.UserName ?? "admin";
        var result = await _svc.SaveDeduction(body, userId, userName);
        // The service result is always wrapped in Envelope.Ok, so any failure detail has to be
        // read from WalletDeductionSaveResult itself.
        return Ok(Envelope.Ok(result));
    }

    [HttpPost("balance/{agencyId:int}")]
    public async Task<ActionResult<ApiResponse<Admin.DTO.AgencyWalletBalance>>> Balance(int agencyId)
    {
        // The agency id from the route is passed through unchanged, and the balance is returned as
        // the service gives it.
        var bal = await _svc.GetBalance(agencyId);
        return Ok(Envelope.Ok(bal));
    }
}
