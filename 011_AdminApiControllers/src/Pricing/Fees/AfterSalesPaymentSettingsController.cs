/*
 * Exposes after-sales payment settings over HTTP POST: a list filtered by ApiId and AgencyId, a
 * fetch by id, save and delete. Each action passes its input to the injected service and wraps the
 * result with Envelope. Save and delete also pass the caller's user id, taken from
 * ICurrentUserAccessor. A failure reported by the service comes back as a Fail envelope with HTTP
 * 200, not as an error status.
 */
using Admin.DTO;
using Admin.Models.Common;
using Admin.Models.Requests.AfterSalesPaymentSettings;
using Admin.Services.AfterSalesPaymentSettings;
using AdminApi.Auth;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace AdminApi.Controllers.Pricing.Fees
{
    [ApiController]
    [Route("api/aftersalespaymentsettings")]
    [Authorize]
    public class AfterSalesPaymentSettingsController : ControllerBase
    {
        private readonly IAfterSalesPaymentSettingsService _service;

        private readonly ICurrentUserAccessor _current;


        public AfterSalesPaymentSettingsController(IAfterSalesPaymentSettingsService service, ICurrentUserAccessor current)
        {
            _service = service;
            _current = current;
        }

        [HttpPost("list")]
        public async Task<ActionResult<ApiResponse<IReadOnlyList<AfterSalesPaymentSettingsDTO>>>> List([FromBody] ListAfterSalesPaymentSettingsRequest body)
        {
            // A missing body or missing filters become 0 for both ApiId and AgencyId before
            // reaching the service.
            var data = await _service.List(body?.ApiId ?? 0, body?.AgencyId ?? 0);
            return Ok(Envelope.Ok<IReadOnlyList<AfterSalesPaymentSettingsDTO>>(data));
        }

        /// <summary>
        /// The :long constraint lets only numeric segments match, so list and save are never bound
        /// here as ids.
        /// </summary>
        [HttpPost("{id:long}")]
        public async Task<ActionResult<ApiResponse<AfterSalesPaymentSettingsDTO>>> ById(long id)
        {
            var data = await _service.GetById(id);
            return Ok(Envelope.Ok(data));
        }

        [HttpPost("save")]
        public async Task<ActionResult<ApiResponse<object>>> Save([FromBody] AfterSalesPaymentSettingsSaveRequest body)
        {
            // With no current user, or a null UserId, the service receives 0 as the acting user.
            var userId = _current.Current()?.UserId ?? 0;
            var ok = await _service.Save(body, userId);
            if (!ok)
            {
                return Ok(Envelope.Fail("Save failed"));
            }

            return Ok(Envelope.Ok("Saved"));
        }

        [HttpPost("{id:long}/delete")]
        public async Task<ActionResult<ApiResponse<object>>> Delete(long id)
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
