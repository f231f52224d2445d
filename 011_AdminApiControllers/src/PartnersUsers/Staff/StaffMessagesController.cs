/*
 * Serves an authenticated HTTP API for staff messages: listing, sending, deleting and marking
 * read. Every action reads the caller's user name from the current-user accessor, using an empty
 * string when no user is resolved. It passes that name, with the request data, to the injected
 * service. It then wraps the service result in an Ok envelope returned with status 200.
 */
using Admin.DTO;
using Admin.Models.Requests.StaffMessages;
using Admin.Models.Common;
using Admin.Services.StaffMessages;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using AdminApi.Auth;

namespace AdminApi.Controllers.PartnersUsers.Staff
{
    [ApiController]
    [Route("api/admin/staffmessages")]
    [Authorize]
    public class StaffMessagesController : ControllerBase
    {
        private readonly IStaffMessagesService _service;
        private readonly ICurrentUserAccessor _current;

        public StaffMessagesController(IStaffMessagesService service, ICurrentUserAccessor current)
        {
            _service = service;
            _current = current;
        }

        [HttpPost("list")]
        public async Task<ActionResult<ApiResponse<IReadOnlyList<StaffMessageDTO>>>> List([FromBody] ListStaffMessagesRequest body)
        {
            var userName = _current.Current()?.UserName ?? string.Empty;
            // When the body or its Type is null, the list defaults to "Inbox"; with a null body,
            // OtherUserName is passed as null.
            var data = await _service.List(body?.Type ?? "Inbox", userName, body?.OtherUserName);
            return Ok(Envelope.Ok<IReadOnlyList<StaffMessageDTO>>(data));
        }

        [HttpPost("")]
        public async Task<ActionResult<ApiResponse<StaffMessageSaveResult>>> Send([FromBody] StaffMessageSaveRequest body)
        {
            var userName = _current.Current()?.UserName ?? string.Empty;
            // The body goes to the service unchecked, even if null.
            var data = await _service.Send(body, userName);
            return Ok(Envelope.Ok(data));
        }

        /// <summary>
        /// The int route constraint keeps non-numeric ids from matching this action.
        /// </summary>
        [HttpDelete("{id:int}")]
        public async Task<ActionResult<ApiResponse<StaffMessageSaveResult>>> Delete(int id)
        {
            var data = await _service.Delete(id, _current.Current()?.UserName ?? string.Empty);
            return Ok(Envelope.Ok(data));
        }

        [HttpPost("{id:int}/read")]
        public async Task<ActionResult<ApiResponse<StaffMessageSaveResult>>> MarkRead(int id)
        {
            var data = await _service.MarkRead(id, _current.Current()?.UserName ?? string.Empty);
            return Ok(Envelope.Ok(data));
        }
    }
}
