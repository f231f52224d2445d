using Admin.Models.Common;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Filters;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;

namespace AdminApi.Filters;

using AdminApi.Auth;

/// <summary>
/// Action-level permission enforcement. A caller whose scope bypasses the nav filter passes
/// straight through; otherwise the caller must hold at least one of the listed permission
/// names (checked by <see cref="IPermissionChecker"/>). A violation is logged with the user,
/// method and path, and answered with a 403 envelope from `Envelope.Fail(...)`.
/// </summary>
[AttributeUsage(AttributeTargets.Class | AttributeTargets.Method, AllowMultiple = true)]
public sealed class RequirePermissionAttribute : Attribute, IAuthorizationFilter
{
    private readonly string[] _permissionNames;

    public RequirePermissionAttribute(params string[] permissionNames)
    {
        _permissionNames = permissionNames ?? Array.Empty<string>();
    }

    public void OnAuthorization(AuthorizationFilterContext context)
    {
        if (_permissionNames.Length == 0)
            return;

        var services = context.HttpContext.RequestServices;
        var scope = services.GetService(typeof(ICurrentUserScope)) as ICurrentUserScope;
        if (scope is not null && scope.BypassNavFilter)
            return;

        var checker = services.GetRequiredService<IPermissionChecker>();
        if (checker.HasAny(_permissionNames))
            return;

        // Violation path: log it and answer with a 403 error envelope.
        var accessor = services.GetService(typeof(ICurrentUserAccessor)) as ICurrentUserAccessor;
        var logger = services.GetRequiredService<ILoggerFactory>().CreateLogger("Admin.Auth.RequirePermission");
        var user = accessor?.Current();
        logger.LogWarning(
            "Forbidden: user {UserId} ({UserName}) lacks permission(s) [{Required}] for {Method} {Path}",
            user?.UserId,
            user?.UserName,
            string.Join(", ", _permissionNames),
            context.HttpContext.Request.Method,
            context.HttpContext.Request.Path);

        context.Result = new ObjectResult(Envelope.Fail("Forbidden", "FORBIDDEN"))
        {
            StatusCode = StatusCodes.Status403Forbidden
        };
    }
}
