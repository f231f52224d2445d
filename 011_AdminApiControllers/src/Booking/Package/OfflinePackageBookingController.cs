/*
 * Lists offline package bookings and saves a booking header, both through the offline package
 * booking service. Each action first builds a caller tuple from the current user. The list is
 * filtered by that user's name, branch and agency, and the save is stamped with the user's id and
 * name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Admin.DTO;
using Admin.Models.Common;
using Admin.Services.OfflinePackageBooking;
using AdminApi.Auth;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace AdminApi.Controllers.Booking.Package;

/// <summary>
/// Package Offline Booking. List of offline bookings for the caller's
/// branch/agency, and save of the booking header.
/// </summary>
[ApiController]
[Route("api/offlinebooking/package")]
[Authorize]
public class OfflinePackageBookingController : ControllerBase
{
    private readonly IOfflinePackageBookingService _svc;
    private readonly ICurrentUserAccessor _current;

    public OfflinePackageBookingController(IOfflinePackageBookingService service, ICurrentUserAccessor current)
    {
        _svc = service;
        _current = current;
    }

    /// <summary>
    /// Never fails on a missing user, because each field falls back to 0 or an empty string.
    /// </summary>
    private (long UserId, string UserName, int BranchId, int AgencyId) Caller()
    {
        var user = _current.Current();
        // Only the first agency in the user's list is used, and an empty or missing list gives 0.
        int agencyId = user?.AgencyId?.FirstOrDefault() ?? 0;
        return (user?.UserId ?? 0, user?.UserName ?? string.Empty, user?.IATABranchId ?? 0, agencyId);
    }

    [HttpPost("list")]
    public async Task<ActionResult<ApiResponse<IReadOnlyList<OfflineBookingListRow>>>> List([FromBody] OfflineBookingListRequest body)
    {
        var caller = Caller();
        // Without a body, both dates are passed as their type's default value.
        var rows = await _svc.ListOfflineBookings(body?.FromDate ?? default, body?.ToDate ?? default,
            caller.UserName, caller.BranchId, caller.AgencyId);
        return Ok(Envelope.Ok<IReadOnlyList<OfflineBookingListRow>>(rows));
    }

    [HttpPost("save")]
    public async Task<ActionResult<ApiResponse<OfflineBookingSaveResult>>> Save([FromBody] OfflinePackageBookingSaveRequest body)
    {
        var caller = Caller();
        var result = await _svc.SaveHeader(body, caller.UserId, caller.UserName);
        return Ok(Envelope.Ok(result));
    }
}
