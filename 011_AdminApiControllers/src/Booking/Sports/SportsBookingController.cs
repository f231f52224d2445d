using Admin.Models.Common;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace AdminApi.Controllers.Booking.Sports;

// Stub: the list endpoint reports that sports booking management is not ported.
[ApiController]
[Route("api/sportsbookings")]
[Authorize]
public class SportsBookingController : ControllerBase
{
    [HttpPost("list")]
    public ActionResult<ApiResponse<object>> List() =>
        Ok(Envelope.Fail(
            "Sports booking management is not yet ported.", "NOT_PORTED"));
}
