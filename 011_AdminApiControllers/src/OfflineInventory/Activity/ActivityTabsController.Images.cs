/*
 * Serves the images tab, where images can be listed, saved and deleted. Unlike the other tabs, it
 * has no toggle action and its list takes no active-only filter. Each call goes to _service and
 * comes back enveloped with HTTP 200.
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
        /// The route still uses POST, yet no body is bound; only activityId is passed to GetImages.
        /// </summary>
        [HttpPost("api/inventoryactivities/{activityId:long}/images")]
        public async Task<ActionResult<ApiResponse<IReadOnlyList<DTOs.ActivityImageDTO>>>> ListImages(long activityId)
        {
            var rows = await _service.GetImages(activityId);
            return Ok(Envelope.Ok<IReadOnlyList<DTOs.ActivityImageDTO>>(rows));
        }

        [HttpPost("api/inventoryactivities/images")]
        public async Task<ActionResult<ApiResponse<SaveResultLong>>> SaveImage([FromBody] DTOs.ActivityImageDTO body)
        {
            var result = await _service.SaveImage(body);
            if (!result.Success)
                return Ok(Envelope.Fail(result.Message));

            return Ok(Envelope.Ok(new SaveResultLong { Id = result.Id }, result.Message));
        }

        [HttpDelete("api/inventoryactivities/images/{id:long}")]
        public async Task<ActionResult<ApiResponse<object>>> DeleteImage(long id)
        {
            var ok = await _service.DeleteImage(id);
            // A false from DeleteImage yields the fixed failure text, and no detail from the
            // service is passed on.
            if (!ok)
                return Ok(Envelope.Fail("Failed to delete image"));

            return Ok(Envelope.Ok("Deleted"));
        }
    }
}
