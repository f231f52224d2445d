/*
 * Provides the vehicles tab of an activity on the same model as the other tabs: each action
 * delegates to one _service vehicle method and reports through Envelope with HTTP 200. List, save,
 * toggle and delete are all present, keyed by activityId for listing and by the vehicle row id
 * otherwise.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Admin.Models.Common;
using Admin.Models.Requests.ActivityTabs;
using Admin.Services.ActivityTabs;
using DTOs = Admin.DTO;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace AdminApi.Controllers.OfflineInventory.Activity
{
    public partial class ActivityTabsController : ControllerBase
    {
        /// <summary>
        /// The activity id comes from the route, while OnlyActive comes from the JSON body and
        /// defaults to false when absent.
        /// </summary>
        [HttpPost("api/inventoryactivities/{activityId:long}/vehicles")]
        public async Task<ActionResult<ApiResponse<IReadOnlyList<DTOs.ActivityVehicleDTO>>>> ListVehicles(
            long activityId,
            [FromBody] ListActivityTabRequest body)
        {
            var rows = await _service.GetVehicles(activityId, body?.OnlyActive ?? false);
            return Ok(Envelope.Ok<IReadOnlyList<DTOs.ActivityVehicleDTO>>(rows));
        }

        [HttpPost("api/inventoryactivities/vehicles")]
        public async Task<ActionResult<ApiResponse<SaveResultLong>>> SaveVehicle([FromBody] DTOs.ActivityVehicleDTO body)
        {
            var result = await _service.SaveVehicle(body);
            if (!result.Success)
                return Ok(Envelope.Fail(result.Message));

            // SaveResultLong carries only Id, so the rest of the saved vehicle is not sent back.
            return Ok(Envelope.Ok(new SaveResultLong { Id = result.Id }, result.Message));
        }

        [HttpPost("api/inventoryactivities/vehicles/{id:long}/toggleactive")]
        public async Task<ActionResult<ApiResponse<object>>> ToggleVehicle(long id)
        {
            var ok = await _service.ToggleVehicle(id);
            if (!ok)
                return Ok(Envelope.Fail("Failed to toggle vehicle"));

            return Ok(Envelope.Ok("Toggled"));
        }

        [HttpDelete("api/inventoryactivities/vehicles/{id:long}")]
        public async Task<ActionResult<ApiResponse<object>>> DeleteVehicle(long id)
        {
            // A vehicle id that fails the long constraint never reaches DeleteVehicle.
            var ok = await _service.DeleteVehicle(id);
            if (!ok)
                return Ok(Envelope.Fail("Failed to delete vehicle"));

            return Ok(Envelope.Ok("Deleted"));
        }
    }
}
