/*
 * Exposes DMC supplier configuration rows to admin clients through four POST endpoints, each of
 * which hands straight off to IDMCSupplierConfigurationService. Reads wrap the service result in a
 * success envelope. Writes also pass the signed-in user's id and turn the service's boolean into a
 * success or failure envelope. Every response, failed or not, goes out with HTTP 200, so callers
 * must read the envelope rather than the status code.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Admin.DTO;
using Admin.Models.Common;
using Admin.Services.DMCSupplierConfiguration;
using AdminApi.Auth;

namespace AdminApi.Controllers.SupplierApis.Api
{
    [ApiController]
    [Route("api/dmcsupplierconfiguration")]
    [Authorize]
    public class DMCSupplierConfigurationController : ControllerBase
    {
        private readonly IDMCSupplierConfigurationService _service;
	/// <summary>
	/// Supplies the signed-in user whose UserId is handed to the service on every write.
	/// </summary>
	private readonly ICurrentUserAccessor _current;
        public DMCSupplierConfigurationController(IDMCSupplierConfigurationService service, ICurrentUserAccessor current) { _service = service; _current = current; }

        // POST /api/dmcsupplierconfiguration/list - All DMC supplier configurations.
        [HttpPost("list")]
        public async Task<ActionResult<ApiResponse<IReadOnlyList<DMCSupplierConfigurationItemDTO>>>> List()
        {
            var items = await _service.List();
            return Ok(Envelope.Ok<IReadOnlyList<DMCSupplierConfigurationItemDTO>>(items));
        }

        // POST /api/dmcsupplierconfiguration/{id} - One configuration row.
        [HttpPost("{id:int}")]
        public async Task<ActionResult<ApiResponse<DMCSupplierConfigurationItemDTO>>> GetById(int id)
        {
            // The int route constraint keeps literal segments such as "list" and "save" from
            // binding as an id, and whatever the service returns is wrapped as success, since
            // there is no not-found branch.
            var item = await _service.GetById(id);
            return Ok(Envelope.Ok(item));
        }

        // POST /api/dmcsupplierconfiguration/save - Save one configuration row.
        [HttpPost("save")]
        public async Task<ActionResult<ApiResponse<object>>> Save([FromBody] DMCSupplierConfigurationSaveRequest body)
        {
            // When the accessor has no current user, 0 is passed as the user id instead of the
            // request being refused.
            var result = await _service.Save(body, _current.Current()?.UserId ?? 0);
            if (!result)
            {
                return Ok(Envelope.Fail("Save failed", "400"));
            }

            return Ok(Envelope.Ok("Saved"));
        }

        // POST /api/dmcsupplierconfiguration/{id}/delete - Delete one row.
        [HttpPost("{id:int}/delete")]
        public async Task<ActionResult<ApiResponse<object>>> Delete(int id)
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
