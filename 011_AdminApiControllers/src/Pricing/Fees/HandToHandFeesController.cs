/*
 * Lists, reads, saves and toggles hand-delivery fee charges through IHandToHandFeesService. Every
 * result is wrapped in the shared Envelope and sent as HTTP 200.
 */
using Admin.DTO;
using Admin.Models.Common;
using Admin.Models.Requests.HandToHandFees;
using Admin.Services.HandToHandFees;
using AdminApi.Auth;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace AdminApi.Controllers.Pricing.Fees
{
    [ApiController]
    [Route("api/handtohandfees")]
    [Authorize]
    public class HandToHandFeesController : ControllerBase
    {
        private readonly IHandToHandFeesService _service;
        private readonly ICurrentUserAccessor _current;

        public HandToHandFeesController(IHandToHandFeesService service, ICurrentUserAccessor current)
        {
            _service = service;
            _current = current;
        }

        [HttpPost("list")]
        public async Task<ActionResult<ApiResponse<IReadOnlyList<HandToHandFeeItemDTO>>>> List()
            => Ok(Envelope.Ok<IReadOnlyList<HandToHandFeeItemDTO>>(await _service.List()));

        /// <summary>
        /// The int constraint stops the literal "list" and "save" routes from being read as an id.
        /// </summary>
        [HttpPost("{id:int}")]
        public async Task<ActionResult<ApiResponse<HandToHandFeeItemDTO>>> ById(int id)
            => Ok(Envelope.Ok(await _service.GetById(id)));

        [HttpPost("save")]
        public async Task<ActionResult<ApiResponse<object>>> Save([FromBody] SaveHandToHandFeesRequest body)
        {
            // A missing current user yields user id 0, which is passed to the service together
            // with the charge id and charge value.
            var userId = _current.Current()?.UserId ?? 0;
            var ok = await _service.Save(body.ChargeId, body.Charge, userId);
            return ok ? Ok(Envelope.Ok("Saved")) : Ok(Envelope.Fail("Save failed"));
        }

        [HttpPost("{id:int}/toggle")]
        public async Task<ActionResult<ApiResponse<object>>> Toggle(int id)
        {
            var userId = _current.Current()?.UserId ?? 0;
            // The service decides the new status; the controller only reports whether the change
            // succeeded.
            var ok = await _service.Toggle(id, userId);
            return ok ? Ok(Envelope.Ok("Status changed")) : Ok(Envelope.Fail("Toggle failed"));
        }
    }
}
