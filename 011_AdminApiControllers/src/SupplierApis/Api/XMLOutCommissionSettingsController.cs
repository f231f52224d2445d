/*
 * Serves outbound commission rules by delegating to IXMLOutCommissionSettingsService: list all
 * rules, read one, create or update, and flip a rule's active status. Writes pass the signed-in
 * user's id and turn a false result into a failure envelope, still sent with HTTP 200.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Admin.DTO;
using Admin.Models.Common;
using Admin.Services.XMLOutCommissionSettings;
using AdminApi.Auth;

namespace AdminApi.Controllers.SupplierApis.Api
{
    [ApiController]
    [Route("api/xmloutcommissionsettings")]
    [Authorize]
    public class XMLOutCommissionSettingsController : ControllerBase
    {
        private readonly IXMLOutCommissionSettingsService _service;
		/// <summary>
		/// Reads the signed-in user; its UserId, or 0 when absent, goes to Save and ToggleActive.
		/// </summary>
		private readonly ICurrentUserAccessor _current;
        public XMLOutCommissionSettingsController(IXMLOutCommissionSettingsService service, ICurrentUserAccessor current) { _service = service; _current = current; }

        // POST /api/xmloutcommissionsettings/list - Rule list.
        [HttpPost("list")]
        public async Task<ActionResult<ApiResponse<IReadOnlyList<XMLOutCommissionSettingsDTO>>>> List()
        {
            var items = await _service.List();
            return Ok(Envelope.Ok<IReadOnlyList<XMLOutCommissionSettingsDTO>>(items));
        }

        // POST /api/xmloutcommissionsettings/{id} - One rule.
        [HttpPost("{id:long}")]
        public async Task<ActionResult<ApiResponse<XMLOutCommissionSettingsDTO>>> ById(long id)
        {
            var item = await _service.GetById(id);
            return Ok(Envelope.Ok(item));
        }

        // POST /api/xmloutcommissionsettings/save - Create/update a rule.
        [HttpPost("save")]
        public async Task<ActionResult<ApiResponse<object>>> Save([FromBody] XMLOutCommissionSettingsDTO body)
        {
            // The request body binds to the same DTO that List and ById return, so a client can
            // post back a row it read; the controller does not distinguish create from update and
            // leaves that to the service.
            var result = await _service.Save(body, _current.Current()?.UserId ?? 0);
            if (!result)
            {
                return Ok(Envelope.Fail("Save failed", "400"));
            }

            return Ok(Envelope.Ok("Saved"));
        }

        // POST /api/xmloutcommissionsettings/{id}/toggle - Toggle Status active switch.
        [HttpPost("{id:long}/toggle")]
        public async Task<ActionResult<ApiResponse<object>>> Toggle(long id)
        {
            // No target state is sent with the request; only the id and the user id reach
            // ToggleActive.
            var result = await _service.ToggleActive(id, _current.Current()?.UserId ?? 0);
            if (!result)
            {
                return Ok(Envelope.Fail("Toggle failed", "400"));
            }

            return Ok(Envelope.Ok("Toggled"));
        }
    }
}
