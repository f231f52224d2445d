/*
 * Rows behind the supplier activation grid: a supplier credential set for a transaction type (a grid
 * row) and one stored supplier-to-channel activation entry. The grid's columns are SalesChannelDTO.
 */
namespace Admin.DTO;

public class SupplierProductOption
{
    public int IntHapId { get; set; }
    public int APIId { get; set; }
    public int TransactionTypeID { get; set; }
    public string? CredentialName { get; set; }
}

public class SupplierChannelConfigEntry
{
    public int ChanelID { get; set; }
    public int HapId { get; set; }
    public bool IsActive { get; set; }
    public int PropertyType { get; set; }
    public int BranchId { get; set; }
}
