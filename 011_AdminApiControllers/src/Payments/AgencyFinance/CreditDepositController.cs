using AdminApi.Auth;
using Admin.DTO;
using Admin.Models.Common;
using Admin.Services.CreditDeposit;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace AdminApi.Controllers.Payments.AgencyFinance;

/// <summary>
/// Controller for credit deposit transactions.
/// Provides endpoint for saving credit deposit transactions.
/// Passes the current user's name to the service layer.
/// </summary>
[ApiController]
[Route("api/admin/creditdeposit")]
[Authorize]
public class CreditDepositController : ControllerBase
{
    private readonly ICreditDepositService _service;
    private readonly ICurrentUserAccessor _current;

    public CreditDepositController(ICreditDepositService service, ICurrentUserAccessor current)
    {
        _service = service;
        _current = current;
    }

    /// <summary>
    /// Save a credit deposit transaction.
    /// </summary>
    [HttpPost("save")]
    public async Task<ActionResult<ApiResponse<CreditDepositSaveResult>>> Save([FromBody] CreditDepositSaveRequest body)
    {
        var userName = _current.Current()?.UserName ?? "admin";
        var result = await _service.Save(body, userName);
        return Ok(Envelope.Ok(result));
    }
}
