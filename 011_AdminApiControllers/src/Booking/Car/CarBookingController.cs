/*
 * Answers every car booking list request with a NOT_PORTED failure envelope inside HTTP 200,
 * without reading the request or calling any service.
 */
using Admin.DTO;
using Admin.Models.Common;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace AdminApi.Controllers.Booking.Car;

[ApiController]
[Route("api/carbookings")]
[Authorize]
public class CarBookingController : ControllerBase
{
    [HttpPost("list")]
    public ActionResult<ApiResponse<object>> List()
    {
        return Ok( Envelope.Fail("Car booking management is not yet ported.", "NOT_PORTED"));
    }
}
