/*
 * Carries the signed-in user between requests as a JSON-serialised UserDTO held in a single claim
 * under ClaimKey. BuildPrincipal writes that claim at login, and Current reads it back on each
 * request through the HTTP context, so both must keep the same key and JSON shape.
 */
using System.Security.Claims;
using System.Text.Json;
using Admin.DTO;
using Microsoft.AspNetCore.Http;

namespace AdminApi.Auth;

public class CurrentUserAccessor : ICurrentUserAccessor
{
    private readonly IHttpContextAccessor _http;
    public const string ClaimKey = "user";

    public CurrentUserAccessor(IHttpContextAccessor http)
    {
        _http = http;
    }

    public UserDTO? Current()
    {
        var principal = _http.HttpContext?.User;
        // A missing HTTP context, a missing principal or an unauthenticated identity all give
        // null, so callers must treat null as no user.
        if (principal == null || principal.Identity?.IsAuthenticated != true)
            return null;

        var raw = principal.FindFirst(ClaimKey)?.Value;
        // A missing or empty claim also yields null rather than an empty user.
        if (string.IsNullOrEmpty(raw)) return null;

        try
        {
            return JsonSerializer.Deserialize<UserDTO>(raw);
        }
        catch
        {
            // Corrupt claim — treat as unauthenticated rather than crashing.
            return null;
        }
    }

    /// <summary>
    /// Helper used at login time to serialise a UserDTO into an auth cookie claim.
    /// Kept next to the accessor so the shape stays symmetric.
    /// </summary>
    public static ClaimsPrincipal BuildPrincipal(UserDTO user, string scheme)
    {
        // Copy only the fields the claim needs; roles are copied slim and permission ids de-duplicated.
        var slim = new UserDTO
        {
            UserId = user.UserId,
            UserName = user.UserName,
            Name = user.Name,
            IsActive = user.IsActive,
            RoleID = user.RoleID,
            IATABranchId = user.IATABranchId,
            AgencyName = user.AgencyName,
            CompanyId = user.CompanyId,
            BranchUnitId = user.BranchUnitId,
            SalesGroupId = user.SalesGroupId,
            CountryCode = user.CountryCode,
            CountryCodeByIP = user.CountryCodeByIP,
            BaseCurrency = user.BaseCurrency,
            AgencyCurrency = user.AgencyCurrency,
            MobileNo = user.MobileNo,
            UserIpAddress = user.UserIpAddress,
            DecimalPlaces = user.DecimalPlaces,
            CustomerType = user.CustomerType,
            AgencyId = user.AgencyId,
            Roles = user.Roles?.Select(r => new RoleDTO { RoleID = r.RoleID, RoleName = r.RoleName }).ToList() ?? new(),
            PermissionIds = (user.PermissionIds?.Distinct().ToList()) ?? new()
        };
        // Only the fields copied above survive the round trip through Current(). Null role or
        // permission lists come back as empty lists, and permission ids [3, 3, 5] come back as [3,
        // 5].
        var json = JsonSerializer.Serialize(slim);

        var claims = new List<Claim>
        {
            new(ClaimTypes.NameIdentifier, slim.UserId.ToString()),
            new(ClaimTypes.Name, slim.UserName ?? string.Empty),
            new(CurrentUserAccessor.ClaimKey, json),
        };
        // Passing the scheme as the authentication type is what makes the identity count as
        // authenticated, which Current checks before it reads the claim.
        var identity = new ClaimsIdentity(claims, scheme);
        return new ClaimsPrincipal(identity);
    }
}
