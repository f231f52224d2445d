/*
 * Serves the admin detail view of one insurance booking and a stub for booking actions. GetDetail
 * resolves the calling user and loads the booking through the repository. It then checks the
 * header's branch and agency against the caller's scope before returning the booking. Reads
 * outside that scope are logged and answered with a not-found failure envelope, and every action
 * posted to PostAction gets the same not-ported failure.
 */
using System;
using System.Threading.Tasks;
using Admin.DTO;
using Admin.Models.Common;
using Admin.Models.Requests.InsuranceBooking;
using Admin.Repository.InsuranceBooking;
using AdminApi.Auth;
using AdminApi.Filters;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;

namespace AdminApi.Controllers.Booking.Insurance;

/// <summary>
/// Insurance booking management. Detail read restricted to bookings the
/// caller's branch/agency scope may see.
/// </summary>
[ApiController]
[Route("api/insurancebookings")]
[Authorize]
[RequireCurrentUser]
public class InsuranceBookingController : ControllerBase
{
    private readonly IInsuranceBookingRepository _repository;
    private readonly ICurrentUserAccessor _current;
    private readonly ICurrentUserScope _scope;
    private readonly ILogger<InsuranceBookingController> _logger;

    public InsuranceBookingController(
        IInsuranceBookingRepository repository,
        ICurrentUserAccessor current,
        ICurrentUserScope scope,
        ILogger<InsuranceBookingController> logger)
    {
        _repository = repository;
        _current = current;
        _scope = scope;
        _logger = logger;
    }

    [HttpPost("{transactionId:long}")]
    public async Task<ActionResult<ApiResponse<InsuranceBookingDetailDTO>>> GetDetail(
        long transactionId,
        [FromBody] GetInsuranceBookingDetailRequest body)
    {
        var user = _current.Current()!;
        // The first listed customer type is used, with 1 when the list is empty; for example [3,
        // 1] gives 3.
        int customerType = user.CustomerType.Count > 0 ? user.CustomerType[0] : 1;
        // A missing body sends 0 as the transaction type detail id.
        var result = await _repository.GetDetail(
            transactionId, body?.TransactionTypeDetailId ?? 0L, customerType);

        // The scope check has to run after the load, because the owning branch and agency are only
        // known from the fetched header.
        if (!BookingAccess.CanSee(_scope, result.Header.IATABranchId, result.Header.AgencyId))
        {
            _logger.LogWarning(
                "IDOR attempt: user {UserId} ({UserName}) tried to read InsuranceBooking TransactionId={Id} owned by Branch={Br} Agency={Ag}",
                user.UserId, user.UserName, transactionId, result.Header.IATABranchId, result.Header.AgencyId);
            // The message is the same as for a missing booking, so the reply does not show that
            // the booking exists. The HTTP status stays 200, and "404" travels only inside the
            // envelope.
            return Ok(Envelope.Fail($"Booking {transactionId} not found", "404"));
        }

        return Ok(Envelope.Ok(result));
    }

    /// <summary>
    /// Booking action endpoint. Not yet implemented: every action answers
    /// with a NOT_PORTED failure envelope.
    /// </summary>
    [HttpPost("{transactionId:long}/actions/{actionName}")]
    public ActionResult<ApiResponse<object>> PostAction(long transactionId, string actionName)
    {
        return Ok(Envelope.Fail(
            $"Action '{actionName}' is not yet implemented in the new admin. Use the legacy admin for this workflow.",
            "NOT_PORTED"));
    }
}
