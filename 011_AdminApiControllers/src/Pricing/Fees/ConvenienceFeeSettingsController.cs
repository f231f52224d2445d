/*
 * Serves convenience fee settings to admin clients: a filtered list, a single entry, save, disable
 * and delete. Each is a POST that delegates to the injected service and returns an Envelope with
 * HTTP 200. Save sends both the caller's id and name, while disable and delete send only the id;
 * all of them take these from ICurrentUserAccessor.
 */
using Admin.DTO;
using Admin.Models.Common;
using Admin.Models.Requests.ConvenienceFeeSettings;
using Admin.Services.ConvenienceFeeSettings;
using AdminApi.Auth;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace AdminApi.Controllers.Pricing.Fees
{
    [ApiController]
    [Route("api/conveniencefeesettings")]
    [Authorize]
    public class ConvenienceFeeSettingsController : ControllerBase
    {
        private readonly IConvenienceFeeSettingsService _service;
        private readonly ICurrentUserAccessor _current;

        public ConvenienceFeeSettingsController(IConvenienceFeeSettingsService service, ICurrentUserAccessor current)
        {
            _service = service;
            _current = current;
        }

        [HttpPost("list")]
        public async Task<ActionResult<ApiResponse<IReadOnlyList<ConvenienceFeeSettingsItemDTO>>>> List([FromBody] ListConvenienceFeeSettingsRequest body)
        {
            // Unset filters fall back to booking type "All" and to 0 for the transaction type and
            // payment gateway ids, and a null body gets all three defaults.
            var data = await _service.List(body?.BookingType ?? "All", body?.TransactionTypeId ?? 0, body?.PaymentGetewayId ?? 0);
            return Ok(Envelope.Ok<IReadOnlyList<ConvenienceFeeSettingsItemDTO>>(data));
        }

        [HttpPost("{id:int}")]
        public async Task<ActionResult<ApiResponse<ConvenienceFeeSettingsItemDTO>>> GetById(int id)
        {
            var item = await _service.GetById(id);
            return Ok(Envelope.Ok(item));
        }

        [HttpPost("save")]
        public async Task<ActionResult<ApiResponse<object>>> Save([FromBody] ConvenienceFeeSettingsSaveRequest body)
        {
            var userId = _current.Current()?.UserId ?? 0;
            // Current() is read a second time for the name; with no current user the name is null
            // and the id is 0.
            var userName = _current.Current()?.UserName;
            var ok = await _service.Save(body, userId, userName);
            if (!ok)
            {
                return Ok(Envelope.Fail("Save failed"));
            }
            return Ok(Envelope.Ok("Saved"));
        }

        /// <summary>
        /// The id route constraint here is int, so ids beyond int range find no match.
        /// </summary>
        [HttpPost("{id:int}/disable")]
        public async Task<ActionResult<ApiResponse<object>>> Disable(int id)
        {
            var userId = _current.Current()?.UserId ?? 0;
            var ok = await _service.Disable(id, userId);
            if (!ok)
            {
                return Ok(Envelope.Fail("Toggle failed"));
            }
            return Ok(Envelope.Ok("Toggled"));
        }

        [HttpPost("{id:int}/delete")]
        public async Task<ActionResult<ApiResponse<object>>> Delete(int id)
        {
            var userId = _current.Current()?.UserId ?? 0;
            var ok = await _service.Delete(id, userId);
            if (!ok)
            {
                return Ok(Envelope.Fail("Delete failed"));
            }
            return Ok(Envelope.Ok("Deleted"));
        }
    }
}
