/*
 * Carries the full set of fields for one user: credentials, contact details, the agency, user type
 * and role ids, account flags, and who created the record and from which IP address. IsActive
 * starts true, while every other flag starts false.
 */
namespace Admin.DTO
{
    public class UserDetailsDTO
    {
        public int UserId { get; set; }
        public string? UserName { get; set; }
        public string? Password { get; set; }
        public string? Name { get; set; }
        public string? Email { get; set; }
        public string? PhonefieldText { get; set; }
        public int AgencyId { get; set; }
        public int UserTypeId { get; set; }
        public int RoleId { get; set; }
        public bool IsCreditUser { get; set; }
        public bool IsPaidGuest { get; set; }
        public bool CoperateUser { get; set; }
        public bool ShowAllowedApi { get; set; }
        public bool IsEncrypt { get; set; }
        public bool IsActive { get; set; } = true;
        public string? CreatedBy { get; set; }
        public string? UserIpAddress { get; set; }
    }
}
