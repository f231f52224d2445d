/*
 * Manages supplier API connections keyed by an integer hap id. Listing forwards three optional
 * filters. Reading and toggling take the hap id from the route, and saving returns the stored id
 * in SaveResult. Writes pass the acting user's id, defaulting to 0. A non-positive id or a false
 * result becomes a failure envelope sent with HTTP 200.
 */
using Admin.DTO;
using Admin.Models.Common;
using Admin.Models.Requests.ApiManagement;
using Admin.Services.ApiManagement;
using AdminApi.Auth;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace AdminApi.Controllers.SupplierApis.Api
{
    [ApiController]
    [Route("api/apimanagement")]
    [Authorize]
    public class ApiManagementController : ControllerBase
    {
        private readonly IApiManagementService _service;
        private readonly ICurrentUserAccessor _current;

        public ApiManagementController(IApiManagementService service, ICurrentUserAccessor current)
        { _service = service; _current = current; }

        [HttpPost("list")]
        public async Task<ActionResult<ApiResponse<IReadOnlyList<ApiManagementListItemDTO>>>> List(
            [FromBody] ListApiManagementRequest body)
        {
            // Each absent filter, or an absent body, is sent as 0. With an empty body all three
            // filters are 0, and how 0 is read is left to the service.
            var items = await _service.List(body?.ApiTypeId ?? 0, body?.PropertyId ?? 0, body?.HapId ?? 0);
            return Ok(Envelope.Ok<IReadOnlyList<ApiManagementListItemDTO>>(items));
        }

        /// <summary>
        /// The hap id is constrained to int rather than long, so a number beyond int range does not
        /// match this route.
        /// </summary>
        [HttpPost("{hapId:int}")]
        public async Task<ActionResult<ApiResponse<ApiManagementEditDTO>>> GetByHapId(int hapId)
        {
            var dto = await _service.GetByHapId(hapId);
            return Ok(Envelope.Ok(dto));
        }

        [HttpPost("save")]
        public async Task<ActionResult<ApiResponse<SaveResult>>> Save([FromBody] ApiManagementSaveRequest body)
        {
            var me = _current.Current()?.UserId ?? 0;
            var id = await _service.Save(body, me);
            // A returned id of 0 or below means failure. For example, 0 yields Save failed, while
            // 42 yields an Ok envelope carrying Id 42 and the message Saved.
            if (id <= 0) return Ok(Envelope.Fail("Save failed"));
            return Ok(Envelope.Ok(new SaveResult { Id = id }, "Saved"));
        }

        [HttpPost("{hapId:int}/toggle")]
        public async Task<ActionResult<ApiResponse<object>>> Toggle(int hapId)
        {
            var me = _current.Current()?.UserId ?? 0;
            var ok = await _service.ToggleStatus(hapId, me);
            if (!ok) return Ok(Envelope.Fail("Toggle failed"));
            return Ok(Envelope.Ok("Status toggled"));
        }
    }
}
