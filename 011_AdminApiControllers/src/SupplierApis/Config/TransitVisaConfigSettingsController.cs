/*
 * Exposes transit-visa configuration records to signed-in staff through POST-only endpoints that
 * pass each request to ITransitVisaConfigService and wrap the outcome in the standard envelope.
 * Reads return whatever the service gives back. Writes first take the caller's user id from
 * ICurrentUserAccessor, using 0 when no user is resolved. A non-positive id or a false result
 * becomes a failure envelope. Every response, success or failure, is sent with HTTP 200, so
 * clients must read the envelope rather than the status code.
 */
using Admin.DTO;
using Admin.Models.Common;
using Admin.Models.Requests.TransitVisaConfigSettings;
using Admin.Services.TransitVisaConfig;
using AdminApi.Auth;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace AdminApi.Controllers.SupplierApis.Config
{
    [ApiController]
    [Route("api/transitvisaconfigsettings")]
    [Authorize]
    public class TransitVisaConfigSettingsController : ControllerBase
    {
        private readonly ITransitVisaConfigService _service;
        private readonly ICurrentUserAccessor _current;

        public TransitVisaConfigSettingsController(ITransitVisaConfigService service, ICurrentUserAccessor current)
        { _service = service; _current = current; }

        [HttpPost("list")]
        public async Task<ActionResult<ApiResponse<IReadOnlyList<TransitVisaConfigSettingsDTO>>>> List(
            [FromBody] ListTransitVisaConfigSettingsRequest body)
        {
            // A missing body, or a missing flag, becomes false, so an empty request lists every
            // record rather than only active ones.
            var items = await _service.List(body?.OnlyActive ?? false);
            return Ok(Envelope.Ok<IReadOnlyList<TransitVisaConfigSettingsDTO>>(items));
        }

        [HttpPost("{id:long}")]
        public async Task<ActionResult<ApiResponse<TransitVisaConfigSettingsDTO>>> GetById(long id)
        {
            var dto = await _service.GetById(id);
            return Ok(Envelope.Ok(dto));
        }

        [HttpPost("save")]
        public async Task<ActionResult<ApiResponse<SaveResultLong>>> Save([FromBody] TransitVisaConfigSaveRequest body)
        {
            // Save is the only action here that also passes the user name. The name stays null
            // when no user is resolved, while the id falls back to 0.
            var me = _current.Current()?.UserId ?? 0;
            var user = _current.Current()?.UserName;
            var id = await _service.Save(body, me, user);
            // The service reports failure with an id of zero or less. A positive id is echoed back
            // in SaveResultLong.
            if (id <= 0) return Ok(Envelope.Fail("Save failed"));
            return Ok(Envelope.Ok(new SaveResultLong { Id = id }, "Saved"));
        }

        [HttpPost("{id:long}/disable")]
        public async Task<ActionResult<ApiResponse<object>>> Disable(long id)
        {
            var me = _current.Current()?.UserId ?? 0;
            var ok = await _service.Disable(id, me);
            if (!ok) return Ok(Envelope.Fail("Disable failed"));
            return Ok(Envelope.Ok("Status toggled"));
        }

        [HttpPost("{id:long}/delete")]
        public async Task<ActionResult<ApiResponse<object>>> Delete(long id)
        {
            var me = _current.Current()?.UserId ?? 0;
            var ok = await _service.Delete(id, me);
            if (!ok) return Ok(Envelope.Fail("Delete failed"));
            return Ok(Envelope.Ok("Deleted"));
        }
    }
}
