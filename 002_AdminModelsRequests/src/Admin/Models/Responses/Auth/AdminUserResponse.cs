/*
 * Maps a user record onto an init-only response for the admin client through From, which copies
 * most fields one to one.
 */
namespace Admin.Models.Responses.Auth;

public sealed class AdminUserResponse
{
    public int UserId { get; init; }
    public string? UserName { get; init; }
    public string? Name { get; init; }
    public int IATABranchId { get; init; }
    public string? AgencyName { get; init; }
    public int CompanyId { get; init; }
    public int BranchUnitId { get; init; }
    public int SalesGroupId { get; init; }
    public string? MobileNo { get; init; }
    public int DecimalPlaces { get; init; }
    public string? BaseCurrency { get; init; }
    public string? Country { get; init; }
    public string? Role { get; init; }
    public int RoleID { get; init; }
    public string? UserIpAddress { get; init; }

    public static AdminUserResponse? From(Admin.DTO.UserDTO? user)
    {
        // A null user yields a null response.
        if (user is null) return null;

        // Roles must be non-null because Count is read directly. An empty list gives a null Role,
        // and with several roles only the first name is kept.
        var roleName = user.Roles.Count > 0 ? user.Roles[0].RoleName : null;

        // Country uses CountryCodeByIP only when CountryCode is null, so an empty CountryCode is
        // kept as is.
        return new AdminUserResponse
        {
            UserId = user.UserId,
            UserName = user.UserName,
            Name = user.Name,
            IATABranchId = user.IATABranchId,
            AgencyName = user.AgencyName,
            CompanyId = user.CompanyId,
            BranchUnitId = user.BranchUnitId,
            SalesGroupId = user.SalesGroupId,
            MobileNo = user.MobileNo,
            DecimalPlaces = user.DecimalPlaces,
            BaseCurrency = user.BaseCurrency,
            Country = user.CountryCode ?? user.CountryCodeByIP,
            Role = roleName,
            RoleID = user.RoleID,
            UserIpAddress = user.UserIpAddress
        };
    }
}
