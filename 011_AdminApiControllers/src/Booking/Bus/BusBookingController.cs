/*
 * Answers every bus booking list request with a NOT_PORTED failure envelope inside HTTP 200,
 * without reading the request or calling any service.
 */
using Admin.DTO;
using Admin.Models.Common;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace AdminApi.Controllers.Booking.Bus;

[ApiController]
[Route("api/busbookings")]
[Authorize]
public class BusBookingController : ControllerBase
{
    [HttpPost("list")]
    public ActionResult<ApiResponse<object>> List()
    {
        return Ok( Envelope.Fail("Bus booking management is not yet ported.", "NOT_PORTED"));
    }
}
