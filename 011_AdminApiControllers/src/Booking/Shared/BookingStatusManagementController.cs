/*
 * Reads and renames booking status display names per property through the booking status
 * management service. List returns the statuses for a property, and Edit fetches one status to
 * fill the edit form. Save writes the new name together with the current user's id. Failures reach
 * the client as envelopes inside an HTTP 200 response.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Admin.DTO;
using Admin.Models.Common;
using Admin.Models.Requests.BookingStatusManagement;
using Admin.Services.BookingStatusManagement;
using AdminApi.Auth;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace AdminApi.Controllers.Booking.Shared;

/// <summary>
/// Booking Status Management. POST routes list / edit (fill) / save
/// for the display names of booking statuses.
/// </summary>
[ApiController]
[Route("api/bookingstatusmanagement")]
[Authorize]
public class BookingStatusManagementController : ControllerBase
{
    private readonly IBookingStatusManagementService _service;
    private readonly ICurrentUserAccessor _current;

    public BookingStatusManagementController(
        IBookingStatusManagementService service,
        ICurrentUserAccessor current)
    {
        _service = service;
        _current = current;
    }

    [HttpPost("list")]
    public async Task<ActionResult<ApiResponse<IReadOnlyList<BookingStatusItemDTO>>>> List(
        [FromBody] ListBookingStatusManagementRequest body)
    {
        // A missing body lists for property 0.
        var rows = await _service.List(body?.PropertyId ?? 0);
        return Ok(Envelope.Ok<IReadOnlyList<BookingStatusItemDTO>>(rows));
    }

    [HttpPost("edit")]
    public async Task<ActionResult<ApiResponse<BookingStatusItemDTO>>> Edit(
        [FromBody] BookingStatusManagementEditFillRequest body)
    {
        // Unlike List, this action has no null fallback for the body, so the status and the
        // property id come straight from it.
        var row = await _service.GetByStatus(body.TransactionStatus, body.PropertyId);
        return Ok(Envelope.Ok(row));
    }

    [HttpPost("save")]
    public async Task<ActionResult<ApiResponse<object>>> Save(
        [FromBody] SaveBookingStatusManagementRequest body)
    {
        // With no current user, the save is recorded under user id 0.
        long userId = _current.Current()?.UserId ?? 0;
        bool ok = await _service.Save(body.PropertyId, body.TransactionStatus,
            body.TransactionStatusNewName, userId);
        // A false result from the service becomes a fixed failure message that gives no reason.
        if (!ok) return Ok(Envelope.Fail("Save failed"));
        return Ok(Envelope.Ok("Saved"));
    }
}
