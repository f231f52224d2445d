/*
 * Exposes authenticated POST endpoints that pass request data to the target incentives service and
 * wrap each result in a success envelope. The list, by-user and edit actions forward only their
 * inputs. Save also passes the caller's user name, read from the current user accessor.
 */
using Admin.DTO;
using Admin.Models.Requests.TargetIncentives;
using Admin.Models.Common;
using Admin.Services.TargetIncentives;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using AdminApi.Auth;

namespace AdminApi.Controllers.PartnersUsers.Staff
{
    [ApiController]
    [Route("api/admin/targetincentives")]
    [Authorize]
    public class TargetIncentivesController : ControllerBase
    {
        private readonly ITargetIncentivesService _service;
        private readonly ICurrentUserAccessor _current;

        public TargetIncentivesController(ITargetIncentivesService service, ICurrentUserAccessor current)
        {
            _service = service;
            _current = current;
        }

        [HttpPost("list")]
        public async Task<ActionResult<ApiResponse<IReadOnlyList<TargetIncentiveDTO>>>> List([FromBody] ListTargetIncentivesRequest body)
        {
            // A missing body is not rejected; it is sent to the service as agency id 0.
            var data = await _service.ListByAgency(body?.AgencyId ?? 0);
            return Ok(Envelope.Ok<IReadOnlyList<TargetIncentiveDTO>>(data));
        }

        [HttpPost("byuser")]
        public async Task<ActionResult<ApiResponse<IReadOnlyList<TargetIncentiveDTO>>>> ByUser([FromBody] ListByUserRequest body)
        {
            // A missing body or field becomes an empty string, so the service is still called with
            // no user or month.
            var data = await _service.ListByUser(body?.UserName ?? string.Empty, body?.Month ?? string.Empty);
            return Ok(Envelope.Ok<IReadOnlyList<TargetIncentiveDTO>>(data));
        }

        /// <summary>
        /// The int route constraint means a non-numeric key does not match this action.
        /// </summary>
        [HttpPost("edit/{keyId:int}")]
        public async Task<ActionResult<ApiResponse<IReadOnlyList<TargetIncentiveDTO>>>> Edit(int keyId)
        {
            var data = await _service.EditByKeyId(keyId);
            return Ok(Envelope.Ok<IReadOnlyList<TargetIncentiveDTO>>(data));
        }

        [HttpPost("save")]
        public async Task<ActionResult<ApiResponse<TargetIncentivesSaveResult>>> Save([FromBody] TargetIncentivesSaveRequest body)
        {
            // If no current user is resolved, the save still runs with an empty user name.
            var userName = _current.Current()?.UserName ?? string.Empty;
            var data = await _service.Save(body, userName);
            return Ok(Envelope.Ok(data));
        }
    }
}
