/*
 * Carries loyalty point rules as a list row with branch, agency and transaction type names for
 * display, and as a save request with the ids only. Both hold price, points and value as decimal,
 * so amounts keep exact base-ten precision.
 */
namespace Admin.DTO;

public class LoyaltyPointsRow
{
    public long LoyaltyId { get; set; }
    public int IATABranchId { get; set; }
    public string IATABranchName { get; set; }
    public int AgencyId { get; set; }
    public string AgencyName { get; set; }
    public int TransactionTypeId { get; set; }
    public string TransactionTypeName { get; set; }
    public decimal LoyaltyPrice { get; set; }
    public decimal LoyaltyPoints { get; set; }
    public decimal LoyaltyValue { get; set; }
    /// <summary>
    /// A nullable expiry date and a ValidDays count are both carried; either may be left unset, the
    /// date as null and the count as zero.
    /// </summary>
    public DateTime? ExpiryDate { get; set; }
    public DateTime? LoyaltyDate { get; set; }
    public int LoyaltyType { get; set; }
    public int ValidDays { get; set; }
    public int LoyaltyAppliedType { get; set; }
    public bool IsActive { get; set; }
}

public class SaveLoyaltyPointsRequest
{
    public long LoyaltyId { get; set; }
    public int IATABranchId { get; set; }
    public int AgencyId { get; set; }
    public int TransactionTypeId { get; set; }
    public decimal LoyaltyPrice { get; set; }
    public decimal LoyaltyPoints { get; set; }
    public decimal LoyaltyValue { get; set; }
    public DateTime? ExpiryDate { get; set; }
    /// <summary>
    /// LoyaltyType and LoyaltyAppliedType start at 1 and IsActive at true when the caller leaves
    /// them out.
    /// </summary>
    public int LoyaltyType { get; set; } = 1;
    public int LoyaltyAppliedType { get; set; } = 1;
    public int ValidDays { get; set; }
    public bool IsActive { get; set; } = true;
}
