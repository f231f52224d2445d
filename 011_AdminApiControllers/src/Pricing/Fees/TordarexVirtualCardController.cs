/*
 * Manages virtual payment card records through ITordarexVirtualCardService: listing with an
 * optional active-only filter, fetching by id, saving, disabling and deleting. The write endpoints
 * stamp the acting user's id from ICurrentUserAccessor. They map the service's boolean to an
 * Envelope success or failure, which is always returned as HTTP 200.
 */
using Admin.DTO;
using Admin.Models.Common;
using Admin.Models.Requests.TordarexVirtualCard;
using Admin.Services.TordarexVirtualCard;
using AdminApi.Auth;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace AdminApi.Controllers.Pricing.Fees
{
    [ApiController]
    [Route("api/golitevirtualcard")]
    [Authorize]
    public class TordarexVirtualCardController : ControllerBase
    {
        private readonly ITordarexVirtualCardService _service;
        private readonly ICurrentUserAccessor _current;

        public TordarexVirtualCardController(ITordarexVirtualCardService service, ICurrentUserAccessor current)
        {
            _service = service;
            _current = current;
        }

        [HttpPost("list")]
        public async Task<ActionResult<ApiResponse<IReadOnlyList<TordarexVirtualCardItemDTO>>>> List([FromBody] ListTordarexVirtualCardRequest body)
            => Ok(Envelope.Ok<IReadOnlyList<TordarexVirtualCardItemDTO>>(await _service.List(body?.OnlyActive ?? false)));

        /// <summary>
        /// The long constraint keeps "list" and "save" from matching as an id, and it accepts ids
        /// beyond the int range.
        /// </summary>
        [HttpPost("{id:long}")]
        public async Task<ActionResult<ApiResponse<TordarexVirtualCardItemDTO>>> GetById(long id)
            => Ok(Envelope.Ok(await _service.GetById(id)));

        [HttpPost("save")]
        public async Task<ActionResult<ApiResponse<object>>> Save([FromBody] TordarexVirtualCardSaveRequest body)
        {
            // Falls back to user id 0 when no current user is available; Disable and Delete use
            // the same fallback.
            var userId = _current.Current()?.UserId ?? 0;
            var ok = await _service.Save(body, userId);
            return ok ? Ok(Envelope.Ok("Saved")) : Ok(Envelope.Fail("Save failed"));
        }

        [HttpPost("{id:long}/disable")]
        public async Task<ActionResult<ApiResponse<object>>> Disable(long id)
        {
            var userId = _current.Current()?.UserId ?? 0;
            var ok = await _service.Disable(id, userId);
            return ok ? Ok(Envelope.Ok("Status toggled")) : Ok(Envelope.Fail("Disable failed"));
        }

        [HttpPost("{id:long}/delete")]
        public async Task<ActionResult<ApiResponse<object>>> Delete(long id)
        {
            var userId = _current.Current()?.UserId ?? 0;
            var ok = await _service.Delete(id, userId);
            return ok ? Ok(Envelope.Ok("Deleted")) : Ok(Envelope.Fail("Delete failed"));
        }
    }
}
