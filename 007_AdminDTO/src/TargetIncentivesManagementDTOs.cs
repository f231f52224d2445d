/*
 * Carries sales targets and incentives for agencies by month and year. A save request names a
 * sub-branch and a user and holds one row per period in Rows, each row with its own KeyId.
 */
namespace Admin.DTO
{
    public class TargetIncentiveDTO
    {
        public int Id { get; set; }
        public int AgencyId { get; set; }
        public string? Agency { get; set; }
        public string? UserId { get; set; }
        /// <summary>
        /// Month, Year, Target and Incentives are strings while SalesCount is a decimal, so
        /// comparing sales with a target needs a conversion.
        /// </summary>
        public string? Month { get; set; }
        public string? Year { get; set; }
        public string? Target { get; set; }
        public string? Incentives { get; set; }
        public decimal SalesCount { get; set; }
        public DateTime? Date { get; set; }
    }

    public class TargetIncentivesKeyValue
    {
        public int KeyId { get; set; }
        public string Year { get; set; } = string.Empty;
        public string Month { get; set; } = string.Empty;
        public string Target { get; set; } = string.Empty;
        public string Incentives { get; set; } = string.Empty;
    }

    public class TargetIncentivesSaveRequest
    {
        public int SubBranchId { get; set; }
        public string UserId { get; set; } = string.Empty;
        public List<TargetIncentivesKeyValue> Rows { get; set; } = new();
    }

    public class TargetIncentivesSaveResult
    {
        public bool Success { get; set; }
        public string? Message { get; set; }
    }
}
