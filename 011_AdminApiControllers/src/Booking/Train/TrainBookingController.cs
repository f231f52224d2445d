/*
 * Returns one rail booking's detail from the repository, but only to a caller whose scope covers
 * the booking's branch and agency. Any other caller gets a failure envelope, and a warning is
 * logged with the caller's id and name. The action endpoint accepts any action name and answers
 * every call with a NOT_PORTED failure.
 */
using AdminApi.Auth;
using AdminApi.Filters;
using Admin.DataTypes.DataKinds;
using Admin.DTO;
using Admin.Models.Common;
using Admin.Models.Requests.TrainBooking;
using Admin.Repository.TrainBooking;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace AdminApi.Controllers.Booking.Train;

[ApiController]
[Route("api/trainbookings")]
[Authorize]
[RequireCurrentUser]
public class TrainBookingController : ControllerBase
{
    private readonly ITrainBookingRepository _repository;
    private readonly ICurrentUserAccessor _current;
    private readonly ICurrentUserScope _scope;
    private readonly ILogger<TrainBookingController> _logger;

    public TrainBookingController(
        ITrainBookingRepository repository,
        ICurrentUserAccessor current,
        ICurrentUserScope scope,
        ILogger<TrainBookingController> logger)
    {
        _repository = repository;
        _current = current;
        _scope = scope;
        _logger = logger;
    }

    [HttpPost("{transactionId:long}")]
    public async Task<ActionResult<ApiResponse<TrainBookingDetailDTO>>> GetDetail(
        long transactionId, [FromBody] GetTrainBookingDetailRequest body)
    {
        // A missing or partial body falls back to detail id 0 and the Rail transaction type, so a
        // bare POST to the id still reads a rail booking.
        var detail = await _repository.GetDetail(
            transactionId,
            body?.TransactionTypeDetailId ?? 0,
            body?.TransactionTypeId ?? (int)TransactionType.Rail);
        // The check runs after the read, so the branch and agency come from the stored booking
        // header, not from anything in the request.
        if (!BookingAccess.CanSee(_scope, detail.Header.IATABranchId, detail.Header.AgencyId))
        {
            var me = _current.Current();
            _logger.LogWarning(
                "IDOR attempt: user {UserId} ({UserName}) tried to read TrainBooking TransactionId={Id} owned by Branch={Br} Agency={Ag}",
                me?.UserId, me?.UserName, transactionId, detail.Header.IATABranchId, detail.Header.AgencyId);
            // Answered with HTTP 200 and the same not-found wording used for a missing id, so the
            // response does not confirm that the booking exists.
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
