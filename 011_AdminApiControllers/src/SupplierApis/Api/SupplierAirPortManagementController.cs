/*
 * Manages supplier airport rows by forwarding list, read, save and delete calls to
 * ISupplierAirPortManagementService. Each row holds either an airport list or an airport route.
 * Writes pass the current user's id, or 0 when no user is signed in. They map the service's
 * boolean to a success or failure envelope, always sent with HTTP 200.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Admin.DTO;
using Admin.Models.Common;
using Admin.Services.SupplierAirPortManagement;
using AdminApi.Auth;

namespace AdminApi.Controllers.SupplierApis.Api
{
    [ApiController]
    [Route("api/supplierairportmanagement")]
    [Authorize]
    public class SupplierAirPortManagementController : ControllerBase
    {
        private readonly ISupplierAirPortManagementService _service;
	/// <summary>
	/// Gives the signed-in user whose id is recorded on saves and deletes.
	/// </summary>
	private readonly ICurrentUserAccessor _current;
        public SupplierAirPortManagementController(ISupplierAirPortManagementService service, ICurrentUserAccessor current) { _service = service; _current = current; }

        // POST /api/supplierairportmanagement/list - All supplier airport management rows.
        [HttpPost("list")]
        public async Task<ActionResult<ApiResponse<IReadOnlyList<SupplierAirPortItemDTO>>>> List()
        {
            var items = await _service.List();
            return Ok(Envelope.Ok<IReadOnlyList<SupplierAirPortItemDTO>>(items));
        }

        // POST /api/supplierairportmanagement/{id} - One management record.
        [HttpPost("{id:long}")]
        public async Task<ActionResult<ApiResponse<SupplierAirPortItemDTO>>> GetById(long id)
        {
            // The long route constraint keeps "list" and "save" from being taken as ids, and the
            // service result is wrapped as success with no not-found branch.
            var item = await _service.GetById(id);
            return Ok(Envelope.Ok(item));
        }

        // POST /api/supplierairportmanagement/save - Save one record. Set either AirportsList OR AirportsRoute.
        [HttpPost("save")]
        public async Task<ActionResult<ApiResponse<object>>> Save([FromBody] SupplierAirPortSaveRequest body)
        {
            var result = await _service.Save(body, _current.Current()?.UserId ?? 0);
            if (!result)
            {
                // The controller sees only a boolean, so every failed save gets this message
                // naming the one-of rule, whatever made the service return false.
                return Ok(Envelope.Fail("Save failed (supply exactly one of AirportsList / AirportsRoute)", "400"));
            }

            return Ok(Envelope.Ok("Saved"));
        }

        // POST /api/supplierairportmanagement/{id}/delete - Delete by Id.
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
