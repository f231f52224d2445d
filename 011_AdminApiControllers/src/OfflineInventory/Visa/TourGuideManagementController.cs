/*
 * Exposes tour guide records to authenticated callers over HTTP. Each action first resolves the
 * calling user's id through the current-user accessor, then makes one call to the tour guide
 * service with that id. The service result is wrapped in the shared response envelope. Failures
 * are sent with HTTP 200 and a status string such as "404" or "400" inside the envelope, not as an
 * HTTP error code.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Admin.DTO;
using Admin.Models.Common;
using Admin.Models.Requests.TourGuideManagement;
using Admin.Repository.TourGuideManagement;
using Admin.Services.TourGuideManagement;
using AdminApi.Auth;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace AdminApi.Controllers.OfflineInventory.Visa
{
    [ApiController]
    [Route("api/tourguidemanagement")]
    [Authorize]
    public class TourGuideManagementController : ControllerBase
    {
        private readonly ITourGuideManagementService _service;
        private readonly ICurrentUserAccessor _current;

        public TourGuideManagementController(ITourGuideManagementService service, ICurrentUserAccessor current)
        {
            _service = service;
            _current = current;
        }

        /// <summary>
        /// Falls back to 0 when the accessor has no current user, so the service receives 0 rather
        /// than a missing id.
        /// </summary>
        private long Uid() => _current.Current()?.UserId ?? 0;

        [HttpPost("list")]
        public async Task<ActionResult<ApiResponse<IReadOnlyList<TourGuideManagementDTO>>>> List(
            [FromBody] ListTourGuideRequest body)
        {
            var uid = Uid();
            // A missing body is treated as OnlyActive false. ToList materializes the service
            // sequence so it can be returned as an IReadOnlyList.
            var data = (await _service.GetList(body?.OnlyActive ?? false, uid)).ToList();
            return Ok(Envelope.Ok<IReadOnlyList<TourGuideManagementDTO>>(data));
        }

        [HttpPost("{id:long}")]
        public async Task<ActionResult<ApiResponse<TourGuideManagementDTO>>> GetById(
            long id)
        {
            var uid = Uid();
            var data = await _service.GetById(id, uid);
            // A null result becomes an envelope failure carrying "404", still sent as HTTP 200.
            if (data == null) return Ok(Envelope.Fail($"Tour guide {id} not found", "404"));
            return Ok(Envelope.Ok(data));
        }

        [HttpPost("save")]
        public async Task<ActionResult<ApiResponse<SaveResultLong>>> Save(
            [FromBody] SaveTourGuideManagementRequest body)
        {
            var uid = Uid();
            var result = await _service.Save(body, uid);
            if (!result.Success) return Ok(Envelope.Fail(result.Message, "400"));
            // Only the saved master id goes back to the client, and the service message becomes
            // the envelope message.
            var dto = new SaveResultLong { Id = result.TourGuideMasterId };
            return Ok(Envelope.Ok<SaveResultLong>(dto, result.Message));
        }

        [HttpPost("{id:long}/toggleactive")]
        public async Task<ActionResult<ApiResponse<object>>> Toggle(
            long id)
        {
            var uid = Uid();
            var ok = await _service.Toggle(id, uid);
            if (!ok) return Ok(Envelope.Fail("Failed to toggle tour guide", "400"));
            return Ok(Envelope.Ok("Toggled"));
        }

        [HttpDelete("{id:long}")]
        public async Task<ActionResult<ApiResponse<object>>> Delete(
            long id)
        {
            var uid = Uid();
            var ok = await _service.Delete(id, uid);
            if (!ok) return Ok(Envelope.Fail("Failed to delete tour guide", "400"));
            return Ok(Envelope.Ok("Deleted"));
        }
    }
}
