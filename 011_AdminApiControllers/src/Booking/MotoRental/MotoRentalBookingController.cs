using Admin.Models.Common;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace AdminApi.Controllers.Booking.MotoRental;

/// <summary>
/// Moto Rental booking management. Placeholder that answers with a
/// NOT_PORTED failure envelope until the module is ported.
/// </summary>
[ApiController]
[Route("api/motorentalbookings")]
[Authorize]
public class MotoRentalBookingController : ControllerBase
{
    [HttpPost("list")]
    public ActionResult<ApiResponse<object>> List()
    {
        return Ok(Envelope.Fail(
            "MotoRental booking management is not yet ported.",
            "NOT_PORTED"));
    }
}
