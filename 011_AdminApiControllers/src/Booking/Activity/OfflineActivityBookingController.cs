/*
 * Lists and saves offline activity bookings for the signed-in user, taking identity from the
 * current user accessor rather than from the request body. Caller() is read on each request.
 * Listing passes the user name, branch and agency to the service, and saving passes the user id
 * and name; how those values filter or stamp records is up to the service.
 */
using Admin.DTO;
using Admin.Models.Common;
using Admin.Services.OfflineActivityBooking;
using AdminApi.Auth;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace AdminApi.Controllers.Booking.Activity;

[ApiController]
[Route("api/offlinebooking/activity")]
[Authorize]
public class OfflineActivityBookingController : ControllerBase
{
    private readonly IOfflineActivityBookingService _service;
    private readonly ICurrentUserAccessor _current;

    public OfflineActivityBookingController(IOfflineActivityBookingService service, ICurrentUserAccessor current)
    {
        _service = service;
        _current = current;
    }

    /// <summary>
    /// With no current user every field falls back to 0 or an empty name. Only the first agency id
    /// is used: agencies [12, 40] list as agency 12, and an empty or null list gives 0.
    /// </summary>
    private (long userId, string userName, int branchId, int agencyId) Caller()
    {
        var u = _current.Current();
        return (
            userId: u?.UserId ?? 0,
            userName: u?.UserName ?? string.Empty,
            branchId: u?.IATABranchId ?? 0,
            agencyId: u?.AgencyId?.FirstOrDefault() ?? 0
        );
    }

    [HttpPost("list")]
    public async Task<ActionResult<ApiResponse<IReadOnlyList<OfflineBookingListRow>>>> List([FromBody] OfflineBookingListRequest body)
    {
        var (_, userName, branchId, agencyId) = Caller();
        // A missing body sends default dates to the service.
        var rows = await _service.ListOfflineBookings(body?.FromDate ?? default, body?.ToDate ?? default, userName, branchId, agencyId);
        return Ok( Envelope.Ok<IReadOnlyList<OfflineBookingListRow>>(rows));
    }

    [HttpPost("save")]
    public async Task<ActionResult<ApiResponse<OfflineBookingSaveResult>>> Save([FromBody] OfflineActivityBookingSaveRequest body)
    {
        var (userId, userName, _, _) = Caller();
        var result = await _service.SaveHeader(body, userId, userName);
        return Ok( Envelope.Ok(result));
    }
}
