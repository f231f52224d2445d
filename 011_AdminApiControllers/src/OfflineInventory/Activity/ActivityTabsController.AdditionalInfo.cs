/*
 * Exposes the additional-info tab of an activity over HTTP by passing each request to the shared
 * _service and wrapping its answer in an ApiResponse via Envelope. Every outcome is sent with HTTP
 * 200, including a failed save, toggle or delete, so callers must read the envelope's success flag
 * rather than the status code.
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
        /// Listing uses POST so the filter can travel in the body. A missing body or a null
        /// OnlyActive becomes false through the null-conditional and coalescing operators.
        /// </summary>
        [HttpPost("api/inventoryactivities/{activityId:long}/additionalinfo")]
        public async Task<ActionResult<ApiResponse<IReadOnlyList<DTOs.ActivityAdditionalInfoDTO>>>> ListAddInfo(
            long activityId,
            [FromBody] ListActivityTabRequest body)
        {
            var rows = await _service.GetAdditionalInfos(activityId, body?.OnlyActive ?? false);
            // The explicit type argument fixes the payload type to IReadOnlyList, matching the
            // declared return type whatever concrete list the service hands back.
            return Ok(Envelope.Ok<IReadOnlyList<DTOs.ActivityAdditionalInfoDTO>>(rows));
        }

        [HttpPost("api/inventoryactivities/additionalinfo")]
        public async Task<ActionResult<ApiResponse<SaveResultLong>>> SaveAddInfo([FromBody] DTOs.ActivityAdditionalInfoDTO body)
        {
            var result = await _service.SaveAdditionalInfo(body);
            if (!result.Success)
                return Ok(Envelope.Fail(result.Message));

            return Ok(Envelope.Ok(new SaveResultLong { Id = result.Id }, result.Message));
        }

        [HttpPost("api/inventoryactivities/additionalinfo/{id:long}/toggleactive")]
        public async Task<ActionResult<ApiResponse<object>>> ToggleAddInfo(long id)
        {
            var ok = await _service.ToggleAdditionalInfo(id);
            if (!ok)
                return Ok(Envelope.Fail("Failed to toggle additional info"));

            return Ok(Envelope.Ok("Toggled"));
        }

        [HttpDelete("api/inventoryactivities/additionalinfo/{id:long}")]
        public async Task<ActionResult<ApiResponse<object>>> DeleteAddInfo(long id)
        {
            var ok = await _service.DeleteAdditionalInfo(id);
            if (!ok)
                return Ok(Envelope.Fail("Failed to delete additional info"));

            return Ok(Envelope.Ok("Deleted"));
        }
    }
}
