/*
 * Holds the rows of the dropdown lookup lists that the lookup repository serves: companies,
 * IATA branches, customer types, agencies, sales groups, branch units, API names and sales
 * channels. Dapper fills the read ones from the procedures' columns by name.
 */
namespace Admin.DTO
{
    public class CompanyDTO
    {
        public int CompanyId { get; set; }
        public string? CompanyName { get; set; }
    }

    public class BranchDTO
    {
        public int IATABranchId { get; set; }
        public string? BranchName { get; set; }
        public int CompanyId { get; set; }
    }

    public class CustomerTypeDTO
    {
        public int Value { get; set; }
        public string? Text { get; set; }
    }

    public class AgencyLookupDTO
    {
        public int AgencyId { get; set; }
        public string? AgencyName { get; set; }
        public int IATABranchId { get; set; }
    }

    public class SalesGroupDTO
    {
        public int SalesGroupId { get; set; }
        public string? SalesGroup { get; set; }
    }

    public class BranchUnitOptionDTO
    {
        public long BranchUnitId { get; set; }
        public string? BranchUnit { get; set; }
    }

    public class ApiOptionDTO
    {
        public int APIId { get; set; }
        public string? APIName { get; set; }
    }

    public class SalesChannelDTO
    {
        public int SalesChanelID { get; set; }
        public string? Chanel { get; set; }
        public bool IsActive { get; set; }
    }
}
