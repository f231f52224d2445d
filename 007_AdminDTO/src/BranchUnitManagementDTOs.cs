/*
 * Describes a branch unit that belongs to a company, with its type, subdomain and logo, plus a
 * filter that selects units by type or id. A new unit starts with BranchUnitType 1 and as active,
 * while both filter fields default to 0.
 */
namespace Admin.DTO
{
    public class BranchUnitDTO
    {
        public long BranchUnitId { get; set; }
        public int CompanyId { get; set; }
        public string? CompanyName { get; set; }
        public string? BranchUnit { get; set; }
        public int BranchUnitType { get; set; } = 1;
        public string? BranchUnitTypeText { get; set; }
        public string? SubDomainUrl { get; set; }
        public string? BranchLogo { get; set; }
        public bool IsActive { get; set; } = true;
    }

    public class BranchUnitFilter
    {
        public int BranchUnitType { get; set; }
        public long BranchUnitId { get; set; }
    }
}
