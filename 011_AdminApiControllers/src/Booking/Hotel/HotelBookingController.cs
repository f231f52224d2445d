/*
 * Serves a hotel booking's details only when the current user's scope passes BookingAccess.CanSee
 * for the booking's branch and agency, and exposes an action route that always fails. GetDetail
 * loads the booking through the repository first, because the owning branch and agency come from
 * the loaded header. A denied read is logged with the caller's identity and answered as a missing
 * booking.
 */
using Admin.Models.Common;
using Admin.Models.Requests.HotelBooking;
using Admin.Repository.HotelBooking;
using AdminApi.Auth;
using AdminApi.Filters;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;

namespace AdminApi.Controllers.Booking.Hotel;

/// <summary>
/// Hotel Booking endpoints. Scope is the read path (<c>GetDetail</c>)
/// plus an action endpoint that currently reports every action as not
/// yet ported.
/// </summary>
[ApiController]
[Route("api/hotelbookings")]
[Authorize]
[RequireCurrentUser]
public class HotelBookingController : ControllerBase
{
    private readonly IHotelBookingRepository _repository;
    private readonly ICurrentUserAccessor _current;
    private readonly ICurrentUserScope _scope;
    private readonly ILogger<HotelBookingController> _logger;

    public HotelBookingController(
        IHotelBookingRepository repository,
        ICurrentUserAccessor current,
        ICurrentUserScope scope,
        ILogger<HotelBookingController> logger)
    {
        _repository = repository;
        _current = current;
        _scope = scope;
        _logger = logger;
    }

    [HttpPost("{hotelBookingId:long}")]
    public async Task<ActionResult<ApiResponse<Admin.DTO.HotelBookingDetailDTO>>> GetDetail(
        long hotelBookingId,
        [FromBody] GetHotelBookingDetailRequest body)
    {
        // A missing body, or a TransactionId of zero or less, falls back to the route id, so
        // posting to /api/hotelbookings/123 with an empty body loads transaction 123.
        var txId = body?.TransactionId ?? 0;
        if (txId <= 0) txId = hotelBookingId;

        var dto = await _repository.GetDetail(
            hotelBookingId,
            txId,
            body?.TransactionTypeDetailId ?? 0,
            body?.ApiId ?? 0);

        // The check runs only after the fetch, since it needs the header's IATABranchId and
        // AgencyId to compare against the caller's scope.
        if (!BookingAccess.CanSee(_scope, dto.Header.IATABranchId, dto.Header.AgencyId))
        {
            var u = _current.Current();
            _logger.LogWarning(
                "IDOR attempt: user {UserId} ({UserName}) tried to read HotelBookingId={Id} owned by Branch={Br} Agency={Ag}",
                u?.UserId, u?.UserName, hotelBookingId, dto.Header.IATABranchId, dto.Header.AgencyId);
            // The reply is HTTP 200 with a failure envelope coded "404", so the caller sees not
            // found rather than forbidden, and the booking's existence is not confirmed.
            return Ok(Envelope.Fail(
                $"Booking {hotelBookingId} not found",
                code: "404"));
        }

        return Ok(Envelope.Ok(dto));
    }

    /// <summary>
    /// Apply a named action to an existing Hotel Booking
    /// (e.g. <c>SendCancelVoucher</c>, <c>MarkAsCancelled</c>...). Every
    /// action currently raises an explicit "not yet ported" error so the
    /// API contract is right but the logic remains in the legacy admin.
    /// </summary>
    [HttpPost("{hotelBookingId:long}/actions/{actionName}")]
    public ActionResult<ApiResponse<object?>> PostAction(
        long hotelBookingId,
        string actionName)
    {
        // Every action name, for any booking id, gets this same NOT_PORTED failure inside an HTTP
        // 200.
        return Ok(Envelope.Fail(
            $"Action '{actionName}' is not yet implemented in the new admin. Use the legacy admin for this workflow.",
            code: "NOT_PORTED"));
    }
}
