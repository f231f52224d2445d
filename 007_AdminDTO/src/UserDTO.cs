/*
 * Holds the signed-in staff user as the login procedure returns it, with the agency, customer-type
 * and department id lists, roles, permission ids and the values the login flow adds (branch
 * currency and decimals, client IP and browser, country by IP, agency mappings). Beside it are the
 * rows of the other account procedures: a user's agency mapping, a login-session event, a stored
 * one-time code and a blocked user.
 */
namespace Admin.DTO
{
    public class UserDTO
    {
        public int UserId { get; set; }
        public string? UserName { get; set; }
        public string? Password { get; set; }
        public bool IsEncrypt { get; set; }
        public string? Name { get; set; }
        public bool IsActive { get; set; }
        public int RoleID { get; set; }
        public int IATABranchId { get; set; }
        public string? AgencyName { get; set; }
        public int CompanyId { get; set; }
        public int BranchUnitId { get; set; }
        public int SalesGroupId { get; set; }
        public string? CountryCode { get; set; }
        public string? CountryCodeByIP { get; set; }
        public string? BaseCurrency { get; set; }
        public string? AgencyCurrency { get; set; }
        public string? MobileNo { get; set; }
        public string? UserIpAddress { get; set; }
        public string? UserBrowserAgent { get; set; }
        public int DecimalPlaces { get; set; }
        public List<int> CustomerType { get; set; } = new();
        public List<int> AgencyId { get; set; } = new();
        public List<int> DepartmentId { get; set; } = new();
        public List<RoleDTO> Roles { get; set; } = new();
        public List<int> PermissionIds { get; set; } = new();
        public List<PermissionDTO> B2BPermissionList { get; set; } = new();
        public List<UserMappingAgencyList> UserMappingAgencyList { get; set; } = new();
    }

    public class RoleDTO
    {
        public int RoleID { get; set; }
        public string? RoleName { get; set; }
    }

    public class PermissionDTO
    {
        public int Id { get; set; }
        public string? Name { get; set; }
    }

    public class UserMappingAgencyList
    {
        public int AgencyId { get; set; }
        public string? AgencyName { get; set; }
    }

    public class LoginSessionDTO
    {
        public string? UserName { get; set; }
        public int RoleId { get; set; }
        public string? Event { get; set; }
        public string? IpAddress { get; set; }
    }

    public class UserOtpRecordDTO
    {
        public int NumberOfAttempt { get; set; }
        public DateTime TimeOtpExpiry { get; set; }
    }

    public class BlockedUserDTO
    {
        public string? UserId { get; set; }
    }
}
