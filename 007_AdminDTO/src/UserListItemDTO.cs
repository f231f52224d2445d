/*
 * Describes one row of the user list. The agency, branch and company ids are nullable, so a user
 * without them arrives with null rather than 0, and CreditBalance is text, not a number.
 */
namespace Admin.DTO
{
    public class UserListItemDTO
    {
        public int UserId { get; set; }
        public string? UserName { get; set; }
        public string? Name { get; set; }
        public int UserType { get; set; }
        public bool IsActive { get; set; }
        public int RoleId { get; set; }
        public string? RoleName { get; set; }
        public int? AgencyId { get; set; }
        public string? AgencyName { get; set; }
        public int? IATABranchId { get; set; }
        public string? BranchName { get; set; }
        public int? CompanyId { get; set; }
        public string? CreditBalance { get; set; }
    }
}
