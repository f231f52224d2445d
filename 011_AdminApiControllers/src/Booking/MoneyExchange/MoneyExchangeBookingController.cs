using Admin.Models.Common;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace AdminApi.Controllers.Booking.MoneyExchange;

/// <summary>
/// Money Exchange booking management. Placeholder that answers with a
/// NOT_PORTED failure envelope until the module is ported.
/// </summary>
[ApiController]
[Route("api/moneyexchangebookings")]
[Authorize]
public class MoneyExchangeBookingController : ControllerBase
{
    [HttpPost("list")]
    public ActionResult<ApiResponse<object>> List()
    {
        return Ok(Envelope.Fail(
            "Money Exchange booking management is not yet ported.",
            "NOT_PORTED"));
    }
}
