/*
 * Lists offline hotel bookings and saves their headers and passengers, passing each request to the
 * offline booking service together with details of the signed-in user. Each action gets those
 * details from Caller. The list is filtered by the caller's name, branch and agency. Saves are
 * stamped with the caller's id, and header saves also with the name.
 */
using Admin.Models.Common;
using Admin.Services.OfflineHotelBooking;
using AdminApi.Auth;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace AdminApi.Controllers.Booking.Hotel;

/// <summary>
/// Offline hotel booking endpoints: list bookings for the caller's
/// branch/agency, save the header and save the passengers.
/// </summary>
[ApiController]
[Route("api/offlinebooking/hotel")]
[Authorize]
public class OfflineHotelBookingController : ControllerBase
{
    private readonly IOfflineHotelBookingService _service;
    private readonly ICurrentUserAccessor _current;

    public OfflineHotelBookingController(
        IOfflineHotelBookingService service,
        ICurrentUserAccessor current)
    {
        _service = service;
        _current = current;
    }

    /// <summary>
    /// With no current user, each part falls back to 0 or an empty name. The agency is the first
    /// entry of AgencyId, so [7, 9] gives 7 and an empty list gives 0.
    /// </summary>
    private (long userId, string userName, int branchId, int agencyId) Caller()
    {
        var u = _current.Current();
        var agencyId = u?.AgencyId?.FirstOrDefault() ?? 0;
        return (u?.UserId ?? 0, u?.UserName ?? string.Empty,
                u?.IATABranchId ?? 0, agencyId);
    }

    [HttpPost("list")]
    public async Task<ActionResult<ApiResponse<IReadOnlyList<Admin.DTO.OfflineBookingListRow>>>> List(
        [FromBody] Admin.DTO.OfflineBookingListRequest body)
    {
        var (_, name, branch, agency) = Caller();
        // A missing body or date passes the default value of the date type for that bound.
        var rows = await _service.ListOfflineBookings(
            body?.FromDate ?? default,
            body?.ToDate ?? default,
            name, branch, agency);
        return Ok(Envelope.Ok<IReadOnlyList<Admin.DTO.OfflineBookingListRow>>(rows));
    }

    [HttpPost("save")]
    public async Task<ActionResult<ApiResponse<Admin.DTO.OfflineBookingSaveResult>>> Save(
        [FromBody] Admin.DTO.OfflineHotelBookingSaveRequest body)
    {
        var (id, name, _, _) = Caller();
        var result = await _service.SaveHeader(body, id, name);
        return Ok(Envelope.Ok(result));
    }

    [HttpPost("passengers")]
    public async Task<ActionResult<ApiResponse<Admin.DTO.OfflineBookingSaveResult>>> SavePassengers(
        [FromBody] Admin.DTO.OfflineBookingPassengersSaveRequest body)
    {
        var (id, _, _, _) = Caller();
        var result = await _service.SavePassengers(body, id);
        return Ok(Envelope.Ok(result));
    }
}
