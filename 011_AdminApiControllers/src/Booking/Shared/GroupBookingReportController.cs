/*
 * Returns the group booking report for a booked-date range. Both dates pass from the request
 * straight to the report service, and the rows come back wrapped in a success envelope.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Admin.DTO;
using Admin.Models.Common;
using Admin.Models.Requests.GroupBookingReport;
using Admin.Services.GroupBookingReport;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace AdminApi.Controllers.Booking.Shared;

/// <summary>
/// Group Booking Report. Single POST /list endpoint filtered by booked date range.
/// </summary>
[ApiController]
[Route("api/bookinghandler/groupbooking")]
[Authorize]
public class GroupBookingReportController : ControllerBase
{
    private readonly IGroupBookingReportService _service;

    public GroupBookingReportController(IGroupBookingReportService service)
    {
        _service = service;
    }

    [HttpPost("list")]
    public async Task<ActionResult<ApiResponse<IReadOnlyList<GroupBookingReportDTO>>>> List(
        [FromBody] ListGroupBookingReportRequest body)
    {
        // Without a body, both bounds are null, and the service decides what a null bound means
        // for the range.
        var rows = await _service.GetAll(body?.BookedFromDate, body?.BookedToDate);
        return Ok(Envelope.Ok<IReadOnlyList<GroupBookingReportDTO>>(rows));
    }
}
