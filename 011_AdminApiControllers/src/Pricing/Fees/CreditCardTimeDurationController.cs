/*
 * Exposes card-payment time limits and non-refundable hotel settings per payment gateway as POST
 * endpoints that wrap ICreditCardTimeDurationService results in the shared Envelope response. The
 * read endpoints pass the service lists straight through. The two save endpoints take the caller's
 * user id from ICurrentUserAccessor and turn the service's boolean into a success or failure
 * envelope. Every response, failures included, is sent as HTTP 200, so clients must read the
 * envelope and not the status code.
 */
using Admin.DTO;
using Admin.Models.Common;
using Admin.Models.Requests.CreditCardTimeDuration;
using Admin.Services.CreditCardTimeDuration;
using AdminApi.Auth;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace AdminApi.Controllers.Pricing.Fees
{
    [ApiController]
    [Route("api/creditcardtimeduration")]
    [Authorize]
    public class CreditCardTimeDurationController : ControllerBase
    {
        private readonly ICreditCardTimeDurationService _service;
        private readonly ICurrentUserAccessor _current;

        public CreditCardTimeDurationController(ICreditCardTimeDurationService service, ICurrentUserAccessor current)
        {
            _service = service;
            _current = current;
        }

        [HttpPost("paymentgateways")]
        public async Task<ActionResult<ApiResponse<IReadOnlyList<CreditCardDurationOptionDTO>>>> PaymentGateways()
            => Ok(Envelope.Ok<IReadOnlyList<CreditCardDurationOptionDTO>>(await _service.GetPaymentGatewayOptions()));

        [HttpPost("durations/list")]
        public async Task<ActionResult<ApiResponse<IReadOnlyList<CreditCardDurationItemDTO>>>> Durations()
            => Ok(Envelope.Ok<IReadOnlyList<CreditCardDurationItemDTO>>(await _service.ListDurations()));

        [HttpPost("nonrefundable/list")]
        public async Task<ActionResult<ApiResponse<IReadOnlyList<CreditCardDurationItemDTO>>>> NonRefundable()
            => Ok(Envelope.Ok<IReadOnlyList<CreditCardDurationItemDTO>>(await _service.ListNonRefundable()));

        /// <summary>
        /// The int constraint stops non-numeric segments such as "durations" from binding here,
        /// which keeps the literal routes above reachable; a numeric segment selects one gateway.
        /// </summary>
        [HttpPost("{paymentGatewayId:int}")]
        public async Task<ActionResult<ApiResponse<CreditCardDurationItemDTO>>> ByPg(int paymentGatewayId)
            => Ok(Envelope.Ok(await _service.GetByPg(paymentGatewayId)));

        [HttpPost("durations")]
        public async Task<ActionResult<ApiResponse<object>>> SaveDuration([FromBody] SaveDurationRequest body)
        {
            // When no current user is resolved, the save is attributed to user id 0 and is not
            // rejected.
            var userId = _current.Current()?.UserId ?? 0;
            var ok = await _service.SaveDuration(
                body.PaymentGetewayId, body.Time, body.Note, body.Active, body.EditedPaymentGetewayIdFlight, userId);
            return ok ? Ok(Envelope.Ok("Saved")) : Ok(Envelope.Fail("Save failed"));
        }

        [HttpPost("nonrefundable")]
        public async Task<ActionResult<ApiResponse<object>>> SaveNonRefundable([FromBody] SaveNonRefundableRequest body)
        {
            var userId = _current.Current()?.UserId ?? 0;
            // The hotel rule and the edited-gateway field go to the service unchanged, and a false
            // result becomes a Fail envelope.
            var ok = await _service.SaveNonRefundableHotel(
                body.PaymentGetewayId, body.NonRefundableHotel, body.EditedPaymentGetewayIdHotel, userId);
            return ok ? Ok(Envelope.Ok("Saved")) : Ok(Envelope.Fail("Save failed"));
        }
    }
}
