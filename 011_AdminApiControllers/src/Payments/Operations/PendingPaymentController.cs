/*
 * Exposes pending-payment lookups and allocation over POST, passing route or body values to the
 * pending-payment service. Every result is wrapped in a success envelope. Balances can be filtered
 * by an optional agency id. Transactions can be fetched by agency or by a single transaction id,
 * and both come back as lists. Only Allocate needs the caller's identity.
 */
using Admin.DTO;
using Admin.Models.Common;
using Admin.Models.Requests.PendingPayment;
using Admin.Services.PendingPayment;
using AdminApi.Auth;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace AdminApi.Controllers.Payments.Operations;

/// <summary>Pending payment / unallocated transaction investigation (POST-first).</summary>
[ApiController]
[Route("api/paymentmanagement/pendingpayment")]
[Authorize]
public class PendingPaymentController : ControllerBase
{
    private readonly IPendingPaymentService _svc;
    private readonly ICurrentUserAccessor _current;

    public PendingPaymentController(IPendingPaymentService service, ICurrentUserAccessor current)
    {
        _svc = service;
        _current = current;
    }

    /// <summary>
    /// A null body or a null AgencyId sends null to the service as the agency id.
    /// </summary>
    [HttpPost("agencies")]
    public async Task<ActionResult<ApiResponse<IReadOnlyList<PendingPaymentAgencyItem>>>> Agencies([FromBody] AgencyFilter body)
        => Ok(Envelope.Ok<IReadOnlyList<PendingPaymentAgencyItem>>(await _svc.GetAgencyBalances(body?.AgencyId)));

    [HttpPost("transactions/agency/{agencyId:int}")]
    public async Task<ActionResult<ApiResponse<IReadOnlyList<PendingPaymentTransactionItem>>>> ByAgency(int agencyId)
        => Ok(Envelope.Ok<IReadOnlyList<PendingPaymentTransactionItem>>(await _svc.GetTransactionsByAgency(agencyId)));

    /// <summary>
    /// A single id still returns a list, so a transaction that doesn't exist shows up as whatever
    /// list the service returns, not as a 404 from this controller.
    /// </summary>
    [HttpPost("transactions/{transactionId:int}")]
    public async Task<ActionResult<ApiResponse<IReadOnlyList<PendingPaymentTransactionItem>>>> ByTransaction(int transactionId)
        => Ok(Envelope.Ok<IReadOnlyList<PendingPaymentTransactionItem>>(await _svc.GetTransactionById(transactionId)));

    [HttpPost("allocate")]
    public async Task<ActionResult<ApiResponse<AllocatePendingPaymentResult>>> Allocate([FromBody] AllocatePendingPaymentRequest body)
    {
        // When there is no current user, the user id falls back to 0 and the name to "admin".
        // Current() is called once for each of the two values.
        var userId = _current.Current()?.UserId ?? 0;
        var userName = _current.Current()?.UserName ?? "admin";
        var result = await _svc.Allocate(body, userId, userName);
        return Ok(Envelope.Ok(result));
    }
}
