/*
 * Lists, reads, saves, disables and deletes dynamic destination configuration rows by delegating
 * to IDynamicDestinationConfigurationService. List takes its filters from the request body, Save
 * reports the stored row's Id back to the caller, and every write carries the current user's id.
 * Failures become a failure envelope sent with HTTP 200 rather than an error status.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Admin.DTO;
using Admin.Models.Common;
using Admin.Models.Requests.DynamicDestinationConfiguration;
using Admin.Services.DynamicDestinationConfiguration;
using AdminApi.Auth;

namespace AdminApi.Controllers.SupplierApis.Api
{
    [ApiController]
    [Route("api/dynamicdestinationconfiguration")]
    [Authorize]
    public class DynamicDestinationConfigurationController : ControllerBase
    {
        private readonly IDynamicDestinationConfigurationService _service;
		/// <summary>
		/// Source of the signed-in user; its UserId, or 0 when there is none, goes to every write
		/// call.
		/// </summary>
		private readonly ICurrentUserAccessor _current;
        public DynamicDestinationConfigurationController(IDynamicDestinationConfigurationService service, ICurrentUserAccessor current) { _service = service; _current = current; }

        // POST /api/dynamicdestinationconfiguration/list - Configuration rows, optionally filtered by city name. OnlyActive is optional on the request body.
        [HttpPost("list")]
        public async Task<ActionResult<ApiResponse<IReadOnlyList<DynamicDestinationConfigurationDTO>>>> List([FromBody] ListDynamicDestinationConfigurationRequest body)
        {
            // The null-conditional reads let a missing body through as a null city filter and
            // OnlyActive false.
            var rows = await _service.List(body?.CityNameFilter, body?.OnlyActive ?? false);
            return Ok(Envelope.Ok<IReadOnlyList<DynamicDestinationConfigurationDTO>>(rows));
        }

        // POST /api/dynamicdestinationconfiguration/{id} - One row.
        [HttpPost("{id:int}")]
        public async Task<ActionResult<ApiResponse<DynamicDestinationConfigurationDTO>>> GetById(int id)
        {
            // GetById binds only ids within int range, while disable and delete take long, so the
            // same route shape accepts a wider range of values on those two endpoints.
            var row = await _service.GetById(id);
            return Ok(Envelope.Ok(row));
        }

        // POST /api/dynamicdestinationconfiguration/save - Save one row. Returns the row Id.
        [HttpPost("save")]
        public async Task<ActionResult<ApiResponse<SaveResult>>> Save([FromBody] DynamicDestinationConfigurationSaveRequest body)
        {
            var id = await _service.Save(body, _current.Current()?.UserId ?? 0);
            // The service signals failure with a non-positive id: 0 or -1 yields the failure
            // envelope, while 42 yields SaveResult { Id = 42 } with the message "Saved".
            if (id <= 0)
            {
                return Ok(Envelope.Fail("Save failed", "400"));
            }

            return Ok(Envelope.Ok(new SaveResult { Id = id }, "Saved"));
        }

        // POST /api/dynamicdestinationconfiguration/{id}/disable - Disable one row.
        [HttpPost("{id:long}/disable")]
        public async Task<ActionResult<ApiResponse<object>>> Disable(long id)
        {
            var result = await _service.Disable(id, _current.Current()?.UserId ?? 0);
            if (!result)
            {
                return Ok(Envelope.Fail("Disable failed", "400"));
            }

            return Ok(Envelope.Ok("Status toggled"));
        }

        // POST /api/dynamicdestinationconfiguration/{id}/delete - Delete by Id.
        [HttpPost("{id:long}/delete")]
        public async Task<ActionResult<ApiResponse<object>>> Delete(long id)
        {
            var result = await _service.Delete(id, _current.Current()?.UserId ?? 0);
            if (!result)
            {
                return Ok(Envelope.Fail("Delete failed", "400"));
            }

            return Ok(Envelope.Ok("Deleted"));
        }
    }
}
