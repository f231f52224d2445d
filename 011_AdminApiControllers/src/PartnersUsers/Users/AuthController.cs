/*
 * Handles sign-in, sign-out and current-user lookup for cookie-authenticated admin sessions. Login
 * builds a service request from the posted credentials plus the caller's IP and user agent, and
 * passes it to the authentication service. On an accepted outcome it signs in a cookie-scheme
 * principal built from the returned user. Logout clears that cookie. Me reads the principal back
 * through the current-user accessor, resolves its permission ids to names through the permission
 * catalog, and adds the scope's nav-filter bypass and a settings-driven feature flag. Logout and
 * Me require an authenticated caller; Login does not.
 */
using Admin.DTO.Configuration;
using Admin.Services.Authentication;
using AdminApi.Auth;
using Microsoft.AspNetCore.Authentication;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Options;

namespace AdminApi.Controllers.PartnersUsers.Users
{
    /// <summary>
    /// Authentication endpoints for the admin panel SPA. Login accepts username + password;
    /// successful calls return a small <see cref="Admin.Models.Responses.Auth.LoginResponse"/>
    /// envelope and set the <c>Cookies</c> auth cookie used by subsequent calls.
    /// </summary>
    [ApiController]
    [Route("api/auth")]
    public class AuthController : ControllerBase
    {
        private readonly Admin.Services.Authentication.IAuthenticationService _service;
        private readonly ICurrentUserAccessor _current;
        private readonly Admin.Repository.Permissions.IPermissionCatalog _permissionCatalog;
        private readonly ICurrentUserScope _scope;
        /// <summary>
        /// Snapshot options are resolved per request, so Me reports the settings as loaded for the
        /// current request rather than fixed at startup.
        /// </summary>
        private readonly IOptionsSnapshot<AppSettingsOptions> _appSettings;

        public AuthController(
            Admin.Services.Authentication.IAuthenticationService service,
            ICurrentUserAccessor current,
            Admin.Repository.Permissions.IPermissionCatalog permissionCatalog,
            ICurrentUserScope scope,
            IOptionsSnapshot<AppSettingsOptions> appSettings,
            Microsoft.Extensions.Logging.ILogger<AuthController> logger)
        {
            _service = service;
            _current = current;
            _permissionCatalog = permissionCatalog;
            _scope = scope;
            _appSettings = appSettings;
        }

        /// <summary>
        /// Sign in. On success, sets the cookie and returns the user object.
        /// On failure, returns 401 with a message and a failure code.
        /// </summary>
        [HttpPost("login")]
        public async Task<ActionResult<Admin.Models.Common.ApiResponse<Admin.Models.Responses.Auth.LoginResponse>>> Login([FromBody] Admin.Models.Requests.Auth.LoginRequest body)
        {
            // A missing body or a blank user name or password stops before the service is called.
            // This rejection is sent as HTTP 200 with code "400" inside the envelope, unlike the
            // credential failures further down, which use 401.
            if (body is null || string.IsNullOrWhiteSpace(body.UserName) || string.IsNullOrWhiteSpace(body.Password))
                return Ok(Admin.Models.Common.Envelope.Fail("User name and password required", "400"));

            // The IP comes from the connection's remote address and may be null. The user agent is
            // the raw header value and becomes an empty string when the header is absent.
            var request = new Admin.Services.Authentication.LoginRequest
            {
                UserName = body.UserName,
                Password = body.Password,
                GoogleOtp = body.GoogleOtp,
                IpAddress = HttpContext.Connection.RemoteIpAddress?.ToString(),
                UserAgent = Request.Headers.UserAgent.ToString()
            };
            var result = await _service.Login(request);

            // Only Success and LoginWithOtp are legit "the call worked" outcomes. Both
            // keep the HTTP 200 shape and surface the discriminator in `status`.
            // Anything else is a failure — return a simple 401 with a message for the user.
            if (result.Status != LoginStatus.Success
                && result.Status != LoginStatus.LoginWithOtp)
            {
                // For example, UserDeactivated becomes the message "This account has been
                // deactivated." with code USER_DEACTIVATED, returned with status 401.
                var (message, code) = MapFailure(result.Status);
                return Unauthorized(Admin.Models.Common.Envelope.Fail(message, code));
            }

            // A cookie is issued only when the result carries a user. An accepted status without a
            // user still returns 200 with its status string, but the caller stays signed out.
            if (result.User is not null)
            {
                // The principal is built for the cookie scheme, and SignInAsync uses that same
                // scheme so the cookie can be read back on later authorized requests.
                var principal = CurrentUserAccessor.BuildPrincipal(result.User, Microsoft.AspNetCore.Authentication.Cookies.CookieAuthenticationDefaults.AuthenticationScheme);
                await HttpContext.SignInAsync(Microsoft.AspNetCore.Authentication.Cookies.CookieAuthenticationDefaults.AuthenticationScheme, principal);
            }

            var response = new Admin.Models.Responses.Auth.LoginResponse
            {
                Status = result.ToWireString(),
                User = Admin.Models.Responses.Auth.AdminUserResponse.From(result.User),
            };
            return Ok(Admin.Models.Common.Envelope.Ok(response));
        }

        [Authorize]
        [HttpPost("logout")]
        public async Task<ActionResult<Admin.Models.Common.ApiResponse<object>>> Logout()
        {
            await HttpContext.SignOutAsync(Microsoft.AspNetCore.Authentication.Cookies.CookieAuthenticationDefaults.AuthenticationScheme);
            return Ok(Admin.Models.Common.Envelope.Ok("Signed out"));
        }

        [Authorize]
        [HttpPost("me")]
        public ActionResult<Admin.Models.Common.ApiResponse<Admin.Models.Responses.Auth.CurrentUserResponse>> Me()
        {
            var user = _current.Current();
            // An absent user, or a user without permission ids, yields an empty permission list
            // and skips the catalog lookup.
            var permissionNames = user?.PermissionIds is null
                ? Array.Empty<string>()
                : _permissionCatalog.NamesFor(user.PermissionIds);

            var settings = _appSettings.Value;
            var response = new Admin.Models.Responses.Auth.CurrentUserResponse
            {
                User = Admin.Models.Responses.Auth.AdminUserResponse.From(user),
                Permissions = permissionNames,
                BypassNavFilter = _scope.BypassNavFilter,
                FeatureFlags = new Admin.Models.Responses.Auth.FeatureFlagsResponse
                {
                    EnableFarekeyUpdateAndGetTicket = settings.EnableFarekeyUpdateAndGetTicket,
                },
            };
            return Ok(Admin.Models.Common.Envelope.Ok(response));
        }

        /// <summary>
        /// Any status not listed here, including Success and LoginWithOtp if ever passed in, falls
        /// through to the generic LOGIN_FAILED code.
        /// </summary>
        private static (string Message, string Code) MapFailure(LoginStatus status) => status switch
        {
            LoginStatus.Invalid => ("Invalid user name or password.", "INVALID_CREDENTIALS"),
            LoginStatus.IncorrectPassword => ("Incorrect password.", "INCORRECT_PASSWORD"),
            LoginStatus.UserDeactivated => ("This account has been deactivated.", "USER_DEACTIVATED"),
            LoginStatus.InvalidGoogleOtp => ("Invalid Google authenticator code.", "INVALID_G_OTP"),
            _ => ("Sign in failed.", "LOGIN_FAILED"),
        };
    }
}
