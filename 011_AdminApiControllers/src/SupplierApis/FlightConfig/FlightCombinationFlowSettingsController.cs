/*
 * Serves flight combination flow settings through POST routes that hand each request to the
 * injected settings service and wrap the result in an Envelope returned with HTTP 200. Reads pass
 * the service result through unchanged. Writes first get the caller's user id from the
 * current-user accessor and then turn the service's boolean into a success or failure envelope. A
 * failure is signalled only inside the envelope, with code "400", so clients must read the
 * envelope rather than the HTTP status.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Admin.DTO;
using Admin.Models.Common;
using Admin.Models.Requests.FlightCombinationFlowSettings;
using Admin.Services.FlightCombinationFlowSettings;
using AdminApi.Auth;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace AdminApi.Controllers.SupplierApis.FlightConfig
{
    [ApiController]
    [Route("api/flightcombinationflowsettings")]
    [Authorize]
    public class FlightCombinationFlowSettingsController : ControllerBase
    {
        /// <summary>
        /// Both fields are set once in the constructor and only read afterwards.
        /// </summary>
        private readonly IFlightCombinationFlowSettingsService _service;
        private readonly ICurrentUserAccessor                  _current;

        public FlightCombinationFlowSettingsController(
            IFlightCombinationFlowSettingsService service, ICurrentUserAccessor current)
        {
            _service = service;
            _current = current;
        }

        /// <summary>POST /api/flightcombinationflowsettings/list</summary>
        [HttpPost("list")]
        public async Task<ActionResult<ApiResponse<IReadOnlyList<FlightCombinationFlowSettingsItemDTO>>>> List(
            [FromBody] ListFlightCombinationFlowSettingsRequest body)
        {
            // A missing body binds as null, so the null-conditional falls back to false; an empty
            // POST behaves the same as sending OnlyActive false.
            var result = await _service.List(body?.OnlyActive ?? false);
            // The explicit type argument fixes the payload type to IReadOnlyList so it matches the
            // action's declared return type.
            return Ok(Envelope.Ok<IReadOnlyList<FlightCombinationFlowSettingsItemDTO>>(result));
        }

        /// <summary>POST /api/flightcombinationflowsettings/{id}</summary>
        [HttpPost("{id:long}")]
        public async Task<ActionResult<ApiResponse<FlightCombinationFlowSettingsItemDTO>>> GetById(long id)
        {
            // The {id:long} constraint means only numeric segments match this route, so /list and
            // /save still reach their own actions.
            var result = await _service.GetById(id);
            return Ok(Envelope.Ok(result));
        }

        /// <summary>POST /api/flightcombinationflowsettings/save</summary>
        [HttpPost("save")]
        public async Task<ActionResult<ApiResponse<object>>> Save(
            [FromBody] FlightCombinationFlowSettingsSaveRequest body)
        {
            // If the accessor returns no current user, the id falls back to 0 and is still passed
            // to the service.
            long userId = _current.Current()?.UserId ?? 0;
            bool ok = await _service.Save(body, userId);
            // The service reports only true or false, so the failure message is fixed; both
            // branches use Ok, so the HTTP status is 200 either way.
            if (!ok)
                return Ok(Envelope.Fail("Save failed", "400"));
            return Ok(Envelope.Ok("Saved"));
        }

        /// <summary>POST /api/flightcombinationflowsettings/{id}/disable</summary>
        [HttpPost("{id:long}/disable")]
        public async Task<ActionResult<ApiResponse<object>>> Disable(long id)
        {
            // This uses the same user-id fallback as Save: 0 when no current user is resolved.
            long userId = _current.Current()?.UserId ?? 0;
            bool ok = await _service.Disable(id, userId);
            if (!ok)
                return Ok(Envelope.Fail("Disable failed", "400"));
            return Ok(Envelope.Ok("Status toggled"));
        }
    }
}
