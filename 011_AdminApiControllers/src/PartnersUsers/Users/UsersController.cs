/*
 * Serves the back-office user screens: lookup lists for the add/edit form, filtered user lists, an
 * active-flag toggle and saving. Every action is a POST under api/users and passes through the
 * class-level authorization and current-user filters, then its own permission filter. It then
 * forwards to the user details service and wraps the result in the response envelope. Failures
 * raised here are returned as HTTP 200 with a "400" code inside the envelope, not as an HTTP error
 * status.
 */
using Admin.DTO;
using Admin.Models.Common;
using Admin.Models.Requests.Users;
using Admin.Services.Users;
using AdminApi.Auth;
using AdminApi.Filters;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace AdminApi.Controllers.PartnersUsers.Users
{
    /// <summary>
    /// Authorize and RequireCurrentUser apply to every action below, on top of each action's own
    /// RequirePermission list.
    /// </summary>
    [ApiController]
    [Route("api/users")]
    [Authorize]
    [RequireCurrentUser]
    public class UsersController : ControllerBase
    {
        private readonly IUserDetailsService _service;
        /// <summary>
        /// Used only by Save, to stamp CreatedBy with the signed-in user's name.
        /// </summary>
        private readonly ICurrentUserAccessor _currentUser;

        public UsersController(IUserDetailsService service, ICurrentUserAccessor currentUser)
        {
            _service = service;
            _currentUser = currentUser;
        }

        /// <summary>Lookups for the Add User form.</summary>
        [HttpPost("lookups")]
        [RequirePermission(new[] { "View All user list", "Save User", "Edit User" })]
        public async Task<ActionResult<ApiResponse<UserAddLookupsDTO>>> Lookups()
        {
            var lookups = await _service.GetBootstrapLookups();
            return Ok(Envelope.Ok(lookups));
        }

        /// <summary>Branches under a company — populates the Branch dropdown in the Add User form.</summary>
        [HttpPost("branches/{companyId:int}")]
        [RequirePermission(new[] { "View All user list", "Save User", "Edit User" })]
        public async Task<ActionResult<ApiResponse<IReadOnlyList<BranchDTO>>>> Branches(int companyId)
        {
            var list = await _service.BranchesForCompany(companyId);
            // The explicit type argument makes the envelope's payload type
            // IReadOnlyList<BranchDTO>, matching the declared action result.
            return Ok(Envelope.Ok<IReadOnlyList<BranchDTO>>(list));
        }

        /// <summary>Agencies under a branch — populates the Agency dropdown in the Add User form.</summary>
        [HttpPost("agencies/{iataBranchId:int}")]
        [RequirePermission(new[] { "View All user list", "Save User", "Edit User" })]
        public async Task<ActionResult<ApiResponse<IReadOnlyList<AgencyListItemDTO>>>> Agencies(int iataBranchId)
        {
            var list = await _service.AgenciesForBranch(iataBranchId);
            return Ok(Envelope.Ok<IReadOnlyList<AgencyListItemDTO>>(list));
        }

        /// <summary>Role options for an agency.</summary>
        [HttpPost("roles/{agencyId:int}")]
        [RequirePermission(new[] { "Save User", "Edit User" })]
        public async Task<ActionResult<ApiResponse<IReadOnlyList<UserRoleOptionDTO>>>> Roles(int agencyId)
        {
            var list = await _service.RolesForAgency(agencyId);
            return Ok(Envelope.Ok<IReadOnlyList<UserRoleOptionDTO>>(list));
        }

        [HttpPost("list")]
        [RequirePermission(new[] { "View All user list" })]
        public async Task<ActionResult<ApiResponse<IReadOnlyList<UserListItemDTO>>>> List([FromBody] ListUsersRequest body)
        {
            // A null body or an unset filter falls back to 0 for each id, so an empty post calls
            // ListUsers with 0, 0, 0. What 0 means is left to the service.
            var users = await _service.ListUsers(iataBranchId: body?.IATABranchId ?? 0, agencyId: body?.AgencyId ?? 0, userId: body?.UserId ?? 0);
            return Ok(Envelope.Ok<IReadOnlyList<UserListItemDTO>>(users));
        }

        [HttpPost("b2c")]
        [RequirePermission(new[] { "View All user list" })]
        public async Task<ActionResult<ApiResponse<IReadOnlyList<B2CUserListItemDTO>>>> ListB2C([FromBody] ListB2CUsersRequest body)
        {
            // Missing fields default to agency 0 and isRegisteredUser 1. A missing name/email
            // filter is passed on as null.
            var users = await _service.ListB2CUsers(
                agencyId: body?.AgencyId ?? 0,
                nameEmail: body?.NameEmail,
                isRegisteredUser: body?.IsRegisteredUser ?? 1);
            return Ok(Envelope.Ok<IReadOnlyList<B2CUserListItemDTO>>(users));
        }

        /// <summary>
        /// Flip IsActive for a back-office user.
        /// </summary>
        [HttpPost("{id:int}/toggleactive")]
        [RequirePermission(new[] { "Disable User" })]
        public async Task<ActionResult<ApiResponse<Admin.Models.Responses.PaymentGateways.ToggleResult>>> ToggleActive(int id)
        {
            // The service returns the flag's new value, or null when no user has this id. For
            // example, an unknown id 42 yields a failure envelope reading "User 42 not found".
            var newIsActive = await _service.ToggleUserActive(id);
            if (newIsActive is null)
                return Ok(Envelope.Fail($"User {id} not found", "400"));

            // The toggle result type is shared with payment gateways, so here IsEnabled carries
            // the user's new IsActive value.
            var response = new Admin.Models.Responses.PaymentGateways.ToggleResult { IsEnabled = newIsActive.Value };
            return Ok(Envelope.Ok(response));
        }

        [HttpPost("save")]
        [RequirePermission(new[] { "Save User", "Edit User" })]
        public async Task<ActionResult<ApiResponse<SaveResult>>> Save([FromBody] SaveUserRequest body)
        {
            if (!ModelState.IsValid)
                return Ok(Envelope.Fail("Validation failed", "400"));

            // A password, when given, must equal the repeat; a blank password is passed
            // through to the service as it is.
            if (!string.IsNullOrEmpty(body.Password) && body.Password != body.RePassword)
                return Ok(Envelope.Fail("Passwords do not match", "400"));

            // Name, email and phone are trimmed and stay null when omitted. CreatedBy is set from
            // the signed-in user on every save, adding or editing, and is null if no current user
            // resolves.
            var dto = new UserDetailsDTO
            {
                UserId = body.UserId,
                AgencyId = body.AgencyId,
                Name = body.Name?.Trim(),
                Email = body.Email?.Trim(),
                PhonefieldText = body.Phone?.Trim(),
                RoleId = body.RoleId,
                IsActive = body.IsActive,
                CoperateUser = body.CoperateUser,
                CreatedBy = _currentUser.Current()?.UserName,
                UserIpAddress = HttpContext.Connection.RemoteIpAddress?.ToString(),
            };

            // The password travels separately from the DTO. On failure, the service's message
            // becomes the envelope error.
            var result = await _service.Save(dto, body.Password);
            if (!result.Success)
                return Ok(Envelope.Fail(result.Message, "400"));

            // Id is read from the same DTO object after Save completes. The service's message is
            // passed along on success as well.
            var payload = new SaveResult { Id = dto.UserId };
            return Ok(Envelope.Ok(payload, result.Message));
        }
    }
}
