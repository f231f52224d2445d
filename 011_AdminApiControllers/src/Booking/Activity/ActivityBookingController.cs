/*
 * Returns one activity booking's detail only when the current user's scope covers the booking's
 * branch and agency, and otherwise logs a warning and answers as if the booking did not exist. The
 * repository is read first, and then the header's IATABranchId and AgencyId are passed to
 * BookingAccess.CanSee with the scope, so the check always runs on fetched data. Any action posted
 * against a booking gets a NOT_PORTED failure instead.
 */
using Admin.DTO;
using Admin.Models.Common;
using Admin.Models.Requests.ActivityBooking;
using Admin.Repository.ActivityBooking;
using AdminApi.Auth;
using AdminApi.Filters;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;

namespace AdminApi.Controllers.Booking.Activity;

[ApiController]
[Route("api/activitybookings")]
[Authorize]
[RequireCurrentUser]
public class ActivityBookingController : ControllerBase
{
    private readonly IActivityBookingRepository _repository;
    private readonly ICurrentUserAccessor _current;
    private readonly ICurrentUserScope _scope;
    private readonly ILogger<ActivityBookingController> _logger;

    public ActivityBookingController(
        IActivityBookingRepository repository,
        ICurrentUserAccessor current,
        ICurrentUserScope scope,
        ILogger<ActivityBookingController> logger)
    {
        _repository = repository;
        _current = current;
        _scope = scope;
        _logger = logger;
    }

    [HttpPost("{transactionId:long}")]
    public async Task<ActionResult<ApiResponse<ActivityBookingDetailDTO>>> GetDetail(
        long transactionId, [FromBody] GetActivityBookingDetailRequest body)
    {
        // A missing body or an unset TransactionTypeDetailId reaches the repository as 0.
        var detail = await _repository.GetDetail(transactionId, body?.TransactionTypeDetailId ?? 0);

        if (!BookingAccess.CanSee(_scope, detail.Header.IATABranchId, detail.Header.AgencyId))
        {
            var u = _current.Current();
            _logger.LogWarning(
                "IDOR attempt: user {UserId} ({UserName}) tried to read ActivityBooking TransactionId={Id} owned by Branch={Br} Agency={Ag}",
                u?.UserId, u?.UserName, transactionId, detail.Header.IATABranchId, detail.Header.AgencyId);
            // The reply matches the one for a missing booking and still uses HTTP 200, so a caller
            // outside scope cannot tell a hidden booking from one that does not exist.
            return Ok( Envelope.Fail($"Booking {transactionId} not found", "404"));
        }

        return Ok( Envelope.Ok(detail));
    }

    // Status mutations on Activity bookings are not yet ported.
    [HttpPost("{transactionId:long}/actions/{actionName}")]
    public ActionResult<ApiResponse<object>> PostAction(long transactionId, string actionName)
    {
        return Ok( Envelope.Fail($"Action '{actionName}' is not yet implemented in the new admin. Use the legacy admin for this workflow.", "NOT_PORTED"));
    }
}
