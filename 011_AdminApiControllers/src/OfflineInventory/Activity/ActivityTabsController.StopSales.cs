/*
 * Manages the stop-sales periods of an activity through the shared _service, with one action per
 * operation and each reply wrapped by Envelope and sent with HTTP 200. Listing filters by the
 * optional OnlyActive flag, saving returns the row id, and toggling or deleting works on a
 * period's own id.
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
        [HttpPost("api/inventoryactivities/{activityId:long}/stopsales")]
        public async Task<ActionResult<ApiResponse<IReadOnlyList<DTOs.ActivityStopSalesDTO>>>> ListStopSales(
            long activityId,
            [FromBody] ListActivityTabRequest body)
        {
            // A missing body and an unset flag both pass false as the second argument.
            var rows = await _service.GetStopSales(activityId, body?.OnlyActive ?? false);
            return Ok(Envelope.Ok<IReadOnlyList<DTOs.ActivityStopSalesDTO>>(rows));
        }

        [HttpPost("api/inventoryactivities/stopsales")]
        public async Task<ActionResult<ApiResponse<SaveResultLong>>> SaveStopSales([FromBody] DTOs.ActivityStopSalesDTO body)
        {
            // The controller makes no checks of its own on the period: the whole DTO goes to
            // SaveStopSales, and its Message is relayed in both outcomes.
            var result = await _service.SaveStopSales(body);
            if (!result.Success)
                return Ok(Envelope.Fail(result.Message));

            return Ok(Envelope.Ok(new SaveResultLong { Id = result.Id }, result.Message));
        }

        [HttpPost("api/inventoryactivities/stopsales/{id:long}/toggleactive")]
        public async Task<ActionResult<ApiResponse<object>>> ToggleStopSales(long id)
        {
            var ok = await _service.ToggleStopSales(id);
            // Only the boolean is checked, so the reply cannot tell a missing id from any other
            // failure.
            if (!ok)
                return Ok(Envelope.Fail("Failed to toggle stop sales"));

            return Ok(Envelope.Ok("Toggled"));
        }

        [HttpDelete("api/inventoryactivities/stopsales/{id:long}")]
        public async Task<ActionResult<ApiResponse<object>>> DeleteStopSales(long id)
        {
            var ok = await _service.DeleteStopSales(id);
            if (!ok)
                return Ok(Envelope.Fail("Failed to delete stop sales"));

            return Ok(Envelope.Ok("Deleted"));
        }
    }
}
