/*
 * Handles the cancellation-rules tab of an activity by mapping list, save, toggle and delete
 * requests onto the matching _service calls. Results reach the client wrapped by Envelope and
 * always with HTTP 200. A failed save carries the service's message, while failed toggles and
 * deletes carry a fixed text.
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
        [HttpPost("api/inventoryactivities/{activityId:long}/cancellation")]
        public async Task<ActionResult<ApiResponse<IReadOnlyList<DTOs.ActivityCancellationDTO>>>> ListCancellation(
            long activityId,
            [FromBody] ListActivityTabRequest body)
        {
            // When body is null, body?.OnlyActive is also null and the coalesce turns it into
            // false, so a request without a filter still reaches the service.
            var rows = await _service.GetCancellations(activityId, body?.OnlyActive ?? false);
            return Ok(Envelope.Ok<IReadOnlyList<DTOs.ActivityCancellationDTO>>(rows));
        }

        [HttpPost("api/inventoryactivities/cancellation")]
        public async Task<ActionResult<ApiResponse<SaveResultLong>>> SaveCancellation([FromBody] DTOs.ActivityCancellationDTO body)
        {
            var result = await _service.SaveCancellation(body);
            // When Success is false, result.Id is never read and the reply contains no id.
            if (!result.Success)
                return Ok(Envelope.Fail(result.Message));

            return Ok(Envelope.Ok(new SaveResultLong { Id = result.Id }, result.Message));
        }

        [HttpPost("api/inventoryactivities/cancellation/{id:long}/toggleactive")]
        public async Task<ActionResult<ApiResponse<object>>> ToggleCancellation(long id)
        {
            var ok = await _service.ToggleCancellation(id);
            if (!ok)
                return Ok(Envelope.Fail("Failed to toggle cancellation"));

            return Ok(Envelope.Ok("Toggled"));
        }

        /// <summary>
        /// This route differs from the toggle route by verb as well as by path. Both take the
        /// rule's own id, not the activity id.
        /// </summary>
        [HttpDelete("api/inventoryactivities/cancellation/{id:long}")]
        public async Task<ActionResult<ApiResponse<object>>> DeleteCancellation(long id)
        {
            var ok = await _service.DeleteCancellation(id);
            if (!ok)
                return Ok(Envelope.Fail("Failed to delete cancellation"));

            return Ok(Envelope.Ok("Deleted"));
        }
    }
}
