/*
 * Returns one transfer booking's detail from the repository only when the caller's scope covers
 * the booking's branch and agency; otherwise it logs a warning with the caller's id and name. The
 * action endpoint ignores the transaction id and answers every action name with a NOT_PORTED
 * failure.
 */
using AdminApi.Auth;
using AdminApi.Filters;
using Admin.DTO;
using Admin.Models.Common;
using Admin.Models.Requests.TransferBooking;
using Admin.Repository.TransferBooking;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace AdminApi.Controllers.Booking.Transfer;

// A single detail read plus a generic action endpoint that reports the
// requested workflow as not yet ported.
[ApiController]
[Route("api/transferbookings")]
[Authorize]
[RequireCurrentUser]
public class TransferBookingController : ControllerBase
{
    private readonly ITransferBookingRepository _repository;
    private readonly ICurrentUserAccessor _current;
    private readonly ICurrentUserScope _scope;
    private readonly ILogger<TransferBookingController> _logger;

    public TransferBookingController(
        ITransferBookingRepository repository,
        ICurrentUserAccessor current,
        ICurrentUserScope scope,
        ILogger<TransferBookingController> logger)
    {
        _repository = repository;
        _current = current;
        _scope = scope;
        _logger = logger;
    }

    [HttpPost("{transactionId:long}")]
    public async Task<ActionResult<ApiResponse<TransferBookingDetailDTO>>> GetDetail(
        long transactionId, [FromBody] GetTransferBookingDetailRequest body)
    {
        // A missing body or detail id falls back to 0, and unlike the rail lookup no transaction
        // type is passed.
        var detail = await _repository.GetDetail(transactionId, body?.TransactionTypeDetailId ?? 0);
        // The branch and agency tested here come from the stored booking header, so the read must
        // happen before the check.
        if (!BookingAccess.CanSee(_scope, detail.Header.IATABranchId, detail.Header.AgencyId))
        {
            var me = _current.Current();
            _logger.LogWarning(
                "IDOR attempt: user {UserId} ({UserName}) tried to read TransferBooking TransactionId={Id} owned by Branch={Br} Agency={Ag}",
                me?.UserId, me?.UserName, transactionId, detail.Header.IATABranchId, detail.Header.AgencyId);
            // Answered the same way as a missing booking, with HTTP 200 and a failure envelope
            // carrying code "404", so the response does not confirm that the booking exists.
            return Ok(Envelope.Fail($"Booking {transactionId} not found", "404"));
        }
        return Ok(Envelope.Ok(detail));
    }

    [HttpPost("{transactionId:long}/actions/{actionName}")]
    public ActionResult<ApiResponse<object>> PostAction(long transactionId, string actionName) =>
        Ok(Envelope.Fail(
            $"Action '{actionName}' is not yet implemented in the new admin. Use the legacy admin for this workflow.",
            "NOT_PORTED"));
}
