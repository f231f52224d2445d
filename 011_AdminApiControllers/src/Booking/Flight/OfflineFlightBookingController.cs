using Admin.DTO;
using Admin.Models.Common;
using Admin.Services.OfflineFlightBooking;
using AdminApi.Auth;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace AdminApi.Controllers.Booking.Flight;

/// <summary>
/// Offline (manual) flight-booking endpoints for the new admin UI:
/// List → Save header → SavePassengers → SaveItinerary.
/// </summary>
[ApiController]
[Route("api/offlinebooking/flight")]
[Authorize]
public class OfflineFlightBookingController : ControllerBase
{
    private readonly IOfflineFlightBookingService _service;
    private readonly ICurrentUserAccessor _current;

    public OfflineFlightBookingController(IOfflineFlightBookingService service, ICurrentUserAccessor current)
    {
        _service = service;
        _current = current;
    }

    /// <summary>
    /// Reads the caller's identity + scope from the current user. Branch / Agency are
    /// int to match the service signatures; the agency is the first of the user's agencies.
    /// </summary>
    private (long UserId, string UserName, int BranchId, int AgencyId) Caller()
    {
        var u = _current.Current();
        return (
            UserId: u?.UserId ?? 0,
            UserName: u?.UserName ?? string.Empty,
            BranchId: u?.IATABranchId ?? 0,
            AgencyId: u?.AgencyId?.FirstOrDefault() ?? 0);
    }

    /// <summary>POST /api/offlinebooking/flight/list — offline bookings by date range, scoped to the caller.</summary>
    [HttpPost("list")]
    public async Task<ActionResult<ApiResponse<IReadOnlyList<OfflineBookingListRow>>>> List([FromBody] OfflineBookingListRequest body)
    {
        var (_, userName, branchId, agencyId) = Caller();
        var rows = await _service.ListOfflineBookings(body?.FromDate ?? default, body?.ToDate ?? default, userName, branchId, agencyId);
        return Ok(Envelope.Ok<IReadOnlyList<OfflineBookingListRow>>(rows));
    }

    /// <summary>POST /api/offlinebooking/flight/save — Create Offline Booking.</summary>
    [HttpPost("save")]
    public async Task<ActionResult<ApiResponse<OfflineBookingSaveResult>>> Save([FromBody] OfflineFlightBookingSaveRequest body)
    {
        var (userId, userName, _, _) = Caller();
        var result = await _service.SaveHeader(body, userId, userName);
        return Ok(Envelope.Ok(result));
    }

    /// <summary>POST /api/offlinebooking/flight/passengers — Save Tickets.</summary>
    [HttpPost("passengers")]
    public async Task<ActionResult<ApiResponse<OfflineBookingSaveResult>>> SavePassengers([FromBody] OfflineBookingPassengersSaveRequest body)
    {
        var (userId, _, _, _) = Caller();
        var result = await _service.SavePassengers(body, userId);
        return Ok(Envelope.Ok(result));
    }

    /// <summary>POST /api/offlinebooking/flight/itinerary — Save Itinerary.</summary>
    [HttpPost("itinerary")]
    public async Task<ActionResult<ApiResponse<OfflineBookingSaveResult>>> SaveItinerary([FromBody] OfflineFlightItinerarySaveRequest body)
    {
        var (userId, _, _, _) = Caller();
        var result = await _service.SaveItinerary(body, userId);
        return Ok(Envelope.Ok(result));
    }
}
