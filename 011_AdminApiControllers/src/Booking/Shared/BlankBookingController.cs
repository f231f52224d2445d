/*
 * Exposes two POST endpoints over IBlankBookingService: one returns the property options for a
 * dropdown, and the other passes the request body straight to the service's Create and returns its
 * result. Both wrap the service output in a success envelope and add no checks of their own.
 */
using Admin.DTO;
using Admin.Models.Common;
using Admin.Services.BlankBooking;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace AdminApi.Controllers.Booking.Shared;

// POST /api/cms/blankbooking/properties (dropdown source) and POST /api/cms/blankbooking.
[ApiController]
[Route("api/cms/blankbooking")]
[Authorize]
public class BlankBookingController : ControllerBase
{
    private readonly IBlankBookingService _service;

    public BlankBookingController(IBlankBookingService service)
    {
        _service = service;
    }

    [HttpPost("properties")]
    public async Task<ActionResult<ApiResponse<IReadOnlyList<BlankBookingPropertyOption>>>> Properties()
    {
        var rows = await _service.GetProperties();
        return Ok(Envelope.Ok((IReadOnlyList<BlankBookingPropertyOption>)rows));
    }

    [HttpPost("")]
    public async Task<ActionResult<ApiResponse<BlankBookingCreateResult>>> Create([FromBody] BlankBookingCreateRequest body)
    {
        var result = await _service.Create(body);
        return Ok(Envelope.Ok(result));
    }
}
