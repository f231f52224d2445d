/*
 * Serves the prices tab in the same way: each action calls one _service price method and turns its
 * result into an envelope returned with HTTP 200. Saves yield the stored id, while toggles and
 * deletes yield only a fixed message.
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
        [HttpPost("api/inventoryactivities/{activityId:long}/prices")]
        public async Task<ActionResult<ApiResponse<IReadOnlyList<DTOs.ActivityPriceDTO>>>> ListPrices(
            long activityId,
            [FromBody] ListActivityTabRequest body)
        {
            var rows = await _service.GetPrices(activityId, body?.OnlyActive ?? false);
            return Ok(Envelope.Ok<IReadOnlyList<DTOs.ActivityPriceDTO>>(rows));
        }

        /// <summary>
        /// On failure a save answers with only the service message. On success the id is wrapped in
        /// SaveResultLong along with that same message.
        /// </summary>
        [HttpPost("api/inventoryactivities/prices")]
        public async Task<ActionResult<ApiResponse<SaveResultLong>>> SavePrice([FromBody] DTOs.ActivityPriceDTO body)
        {
            var result = await _service.SavePrice(body);
            if (!result.Success)
                return Ok(Envelope.Fail(result.Message));

            return Ok(Envelope.Ok(new SaveResultLong { Id = result.Id }, result.Message));
        }

        /// <summary>
        /// Because of the long route constraint, a non-numeric id does not match this route, so the
        /// action never runs for it.
        /// </summary>
        [HttpPost("api/inventoryactivities/prices/{id:long}/toggleactive")]
        public async Task<ActionResult<ApiResponse<object>>> TogglePrice(long id)
        {
            var ok = await _service.TogglePrice(id);
            // The service reports only a boolean, so the failure text is fixed and gives no cause.
            if (!ok)
                return Ok(Envelope.Fail("Failed to toggle price"));

            return Ok(Envelope.Ok("Toggled"));
        }

        [HttpDelete("api/inventoryactivities/prices/{id:long}")]
        public async Task<ActionResult<ApiResponse<object>>> DeletePrice(long id)
        {
            var ok = await _service.DeletePrice(id);
            if (!ok)
                return Ok(Envelope.Fail("Failed to delete price"));

            return Ok(Envelope.Ok("Deleted"));
        }
    }
}
