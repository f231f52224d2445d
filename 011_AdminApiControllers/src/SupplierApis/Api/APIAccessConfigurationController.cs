/*
 * Lets signed-in staff list, read, save and toggle API access configuration records through POST
 * endpoints that hand off to IAPIAccessConfigurationService. Save binds the DTO itself as the
 * request body. Both writes pass the acting user's id, or 0 when none is resolved. Each boolean
 * from the service becomes a success or failure envelope, always returned with HTTP 200.
 */
using Admin.DTO;
using Admin.Models.Common;
using Admin.Services.APIAccessConfiguration;
using AdminApi.Auth;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace AdminApi.Controllers.SupplierApis.Api
{
    [ApiController]
    [Route("api/apiaccessconfiguration")]
    [Authorize]
    public class APIAccessConfigurationController : ControllerBase
    {
        private readonly IAPIAccessConfigurationService _service;
        private readonly ICurrentUserAccessor _current;

        public APIAccessConfigurationController(IAPIAccessConfigurationService service, ICurrentUserAccessor current)
        { _service = service; _current = current; }

        [HttpPost("list")]
        public async Task<ActionResult<ApiResponse<IReadOnlyList<APIAccessConfigurationDTO>>>> List()
        {
            var items = await _service.List();
            return Ok(Envelope.Ok<IReadOnlyList<APIAccessConfigurationDTO>>(items));
        }

        /// <summary>
        /// Only numeric segments reach this action because of the long constraint, while literal
        /// routes such as list and save match their own actions.
        /// </summary>
        [HttpPost("{id:long}")]
        public async Task<ActionResult<ApiResponse<APIAccessConfigurationDTO>>> ById(long id)
        {
            var dto = await _service.GetById(id);
            return Ok(Envelope.Ok(dto));
        }

        [HttpPost("save")]
        public async Task<ActionResult<ApiResponse<object>>> Save([FromBody] APIAccessConfigurationDTO body)
        {
            var me = _current.Current()?.UserId ?? 0;
            var ok = await _service.Save(body, me);
            if (!ok) return Ok(Envelope.Fail("Save failed"));
            return Ok(Envelope.Ok("Saved"));
        }

        /// <summary>
        /// The id comes only from the route, and no body is read for a toggle.
        /// </summary>
        [HttpPost("{id:long}/toggle")]
        public async Task<ActionResult<ApiResponse<object>>> Toggle(long id)
        {
            var me = _current.Current()?.UserId ?? 0;
            var ok = await _service.ToggleActive(id, me);
            if (!ok) return Ok(Envelope.Fail("Toggle failed"));
            return Ok(Envelope.Ok("Toggled"));
        }
    }
}
