/*
 * Handles transfer offline bookings for the signed-in caller: it lists them for a date range and
 * saves the header, passengers and extra info in separate calls. Each action first reads the
 * caller's identity through Caller. It then hands the body and the identity fields it needs to
 * IOfflineTransferBookingService and wraps the result in a success envelope.
 */
using AdminApi.Auth;
using Admin.DTO;
using Admin.Models.Common;
using Admin.Services.OfflineTransferBooking;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace AdminApi.Controllers.Booking.Transfer;

// Transfer-specific Offline Booking controller.
[ApiController]
[Route("api/offlinebooking/transfers")]
[Authorize]
public class OfflineTransferBookingController : ControllerBase
{
    private readonly IOfflineTransferBookingService _service;
    private readonly ICurrentUserAccessor _current;

    public OfflineTransferBookingController(IOfflineTransferBookingService service, ICurrentUserAccessor current)
    {
        _service = service;
        _current = current;
    }

    // Pull the bits of the current token we always need for the offline-booking contract.
    private (long UserId, string UserName, int BranchId, int AgencyId) Caller()
    {
        // With no current user every field falls back to 0 or an empty string. Only the first of
        // the user's agencies is used, so a user with agencies [7, 9] is sent as agency 7.
        var user = _current.Current();
        return (
            user?.UserId ?? 0,
            user?.UserName ?? string.Empty,
            user?.IATABranchId ?? 0,
            user?.AgencyId?.FirstOrDefault() ?? 0
        );
    }

    [HttpPost("list")]
    public async Task<ActionResult<ApiResponse<IReadOnlyList<OfflineBookingListRow>>>> List(
        [FromBody] OfflineBookingListRequest body)
    {
        var (_, userName, branchId, agencyId) = Caller();
        // Missing dates fall back to their type's default value, and the list is scoped by user
        // name, branch and agency rather than by user id.
        var rows = await _service.ListOfflineBookings(
            body?.FromDate ?? default,
            body?.ToDate ?? default,
            userName,
            branchId,
            agencyId);
        return Ok(Envelope.Ok((IReadOnlyList<OfflineBookingListRow>)rows));
    }

    [HttpPost("save")]
    public async Task<ActionResult<ApiResponse<OfflineBookingSaveResult>>> Save([FromBody] OfflineTransferBookingSaveRequest body)
    {
        var (userId, userName, _, _) = Caller();
        // Only the header save receives the user name as well as the user id.
        var result = await _service.SaveHeader(body, userId, userName);
        return Ok(Envelope.Ok(result));
    }

    [HttpPost("passengers")]
    public async Task<ActionResult<ApiResponse<OfflineBookingSaveResult>>> SavePassengers([FromBody] OfflineBookingPassengersSaveRequest body)
    {
        var (userId, _, _, _) = Caller();
        var result = await _service.SavePassengers(body, userId);
        return Ok(Envelope.Ok(result));
    }

    [HttpPost("moreinfo")]
    public async Task<ActionResult<ApiResponse<OfflineBookingSaveResult>>> SaveMoreInfo([FromBody] OfflineTransfersMoreInfoSaveRequest body)
    {
        var (userId, _, _, _) = Caller();
        var result = await _service.SaveMoreInfo(body, userId);
        return Ok(Envelope.Ok(result));
    }
}
