/*
 * Lets staff list, read, save, toggle and delete account-code discount settings through
 * IAccountCodeSettingsService. Saves pass the current user's branch, customer-type flag and user
 * name, taken from UserScope, to the service. Reads, toggles and deletes pass only the id.
 * Outcomes travel in the Envelope with HTTP 200, and a missing row is flagged by the code "404"
 * inside it.
 */
using Admin.DataTypes.DataKinds;
using Admin.DTO;
using Admin.Models.Common;
using Admin.Services.AccountCodeSettings;
using AdminApi.Auth;
using AdminApi.Filters;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace AdminApi.Controllers.Pricing.Discounts
{
    [ApiController]
    [Route("api/accountcodesettings")]
    [Authorize]
    [RequireCurrentUser]
    public class AccountCodeSettingsController : ControllerBase
    {
        private readonly IAccountCodeSettingsService _service;
        private readonly ICurrentUserAccessor _current;

        public AccountCodeSettingsController(IAccountCodeSettingsService service, ICurrentUserAccessor current)
        {
            _service = service;
            _current = current;
        }

        /// <summary>
        /// Returns the branch id (which may be null), whether the user's CustomerType collection
        /// contains 0, and the user name. Because of the null-forgiving operator, a null current
        /// user would throw here.
        /// </summary>
        private (int?, bool, string) UserScope()
        {
            var u = _current.Current()!;
            return (u.IATABranchId, u.CustomerType.Contains((int)CustomerType.SuperAdmin), u.UserName);
        }

        [HttpPost("list")]
        public async Task<ActionResult<ApiResponse<IReadOnlyList<AccountCodeSettingsRow>>>> GetList()
            => Ok(Envelope.Ok<IReadOnlyList<AccountCodeSettingsRow>>(await _service.GetAll()));

        [HttpPost("{id:long}")]
        public async Task<ActionResult<ApiResponse<AccountCodeSettingsRow>>> GetById(long id)
        {
            var row = await _service.GetById(id);
            return row is null
                ? Ok(Envelope.Fail($"Account code settings {id} not found", "404"))
                : Ok(Envelope.Ok(row));
        }

        [HttpPost("save")]
        public async Task<ActionResult<ApiResponse<SaveResultLong>>> Save([FromBody] SaveAccountCodeSettingsRequest body)
        {
            var (branchId, isSuperAdmin, userName) = UserScope();
            var r = await _service.Save(body, userName, branchId, isSuperAdmin);
            // On failure only the service's message is returned, with no id. On success the saved
            // row's id comes back with that message.
            if (!r.Success) return Ok(Envelope.Fail(r.Message));
            return Ok(Envelope.Ok(new SaveResultLong { Id = r.Id }, r.Message));
        }

        [HttpPost("{id:long}/toggleactive")]
        public async Task<ActionResult<ApiResponse<object>>> Toggle(long id)
        {
            var ok = await _service.ToggleActive(id);
            return ok ? Ok(Envelope.Ok("Toggled")) : Ok(Envelope.Fail("Failed to toggle"));
        }

        /// <summary>
        /// Unlike the other actions, this one answers to HTTP DELETE and not POST.
        /// </summary>
        [HttpDelete("{id:long}")]
        public async Task<ActionResult<ApiResponse<object>>> Delete(long id)
        {
            var ok = await _service.Delete(id);
            return ok ? Ok(Envelope.Ok("Deleted")) : Ok(Envelope.Fail("Failed to delete"));
        }
    }
}
