/*
 * Exposes admin HTTP endpoints under api/admin/corporateusers, each forwarding to the injected
 * corporate users service and wrapping its result in a success envelope with HTTP 200. The
 * class-level Authorize attribute means every action needs an authenticated caller. Saving and
 * toggling also pass through the RequirePermission filter with the listed permission names. The
 * controller keeps no state besides the service and adds no validation or error mapping of its
 * own.
 */
using Admin.DTO;
using Admin.Models.Common;
using Admin.Models.Requests.CorporateUsers;
using Admin.Services.CorporateUsers;
using AdminApi.Filters;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace AdminApi.Controllers.PartnersUsers.Users
{
    /// <summary>
    /// List corporate users, list and save corporates, and toggle corporate users.
    /// </summary>
    [ApiController]
    [Route("api/admin/corporateusers")]
    [Authorize]
    public class CorporateUsersController : ControllerBase
    {
        private readonly ICorporateUsersService _service;

        public CorporateUsersController(ICorporateUsersService service)
        {
            _service = service;
        }

        [HttpPost("list")]
        public async Task<ActionResult<ApiResponse<global::System.Collections.Generic.IReadOnlyList<CorporateUserListItemDTO>>>> List([FromBody] ListCorporateUsersRequest body)
        {
            // A missing or null body is tolerated, and both filters then reach the service as
            // null.
            var users = await _service.ListUsers(body?.CorporateId, body?.UserId);
            return Ok(Envelope.Ok<global::System.Collections.Generic.IReadOnlyList<CorporateUserListItemDTO>>(users));
        }

        [HttpPost("corporates")]
        public async Task<ActionResult<ApiResponse<global::System.Collections.Generic.IReadOnlyList<CorporateOptionDTO>>>> ListCorporates()
        {
            // This action is a POST even though it reads no request body.
            var corporates = await _service.ListCorporates();
            return Ok(Envelope.Ok<global::System.Collections.Generic.IReadOnlyList<CorporateOptionDTO>>(corporates));
        }

        [HttpPost("corporates/save")]
        [RequirePermission(new[] { "Save User", "Edit User" })]
        public async Task<ActionResult<ApiResponse<CorporateSaveResult>>> SaveCorporate([FromBody] CorporateSaveRequest body)
        {
            var result = await _service.SaveCorporate(body);
            return Ok(Envelope.Ok(result));
        }

        /// <summary>
        /// The int route constraint means a non-numeric id, such as abc/toggle, does not match this
        /// route.
        /// </summary>
        [HttpPost("{id:int}/toggle")]
        [RequirePermission(new[] { "Disable User" })]
        public async Task<ActionResult<ApiResponse<CorporateSaveResult>>> ToggleUser(int id)
        {
            var result = await _service.ToggleUser(id);
            return Ok(Envelope.Ok(result));
        }
    }
}
