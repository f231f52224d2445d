/*
 * Passive segment rules: for a transaction type and supplier, which GDS books the passive segment,
 * for which airlines and sales channels (comma-separated); the row read back and the save request.
 */
namespace Admin.DTO;

public class PassiveSegmentRuleItemDTO
{
    public long PassiveSegmentRuleId { get; set; }
    public string? Tittle { get; set; }
    public int TransactionTypeId { get; set; }
    public string? TransactionType { get; set; }
    public int Supplier { get; set; }
    public string? SupplierApi { get; set; }
    public int PassiveSegmentGDS { get; set; }
    public string? PassiveSegmentGDSApi { get; set; }
    public string? Airlines { get; set; }
    public string? SalesChanelIDs { get; set; }
}

public class PassiveSegmentRuleSaveRequest
{
    public long PassiveSegmentRuleId { get; set; }
    public string? Tittle { get; set; }
    public int TransactionTypeId { get; set; }
    public int Supplier { get; set; }
    public int PassiveSegmentGDS { get; set; }
    public string? Airlines { get; set; }
    public string? SalesChanelIDs { get; set; }
}
