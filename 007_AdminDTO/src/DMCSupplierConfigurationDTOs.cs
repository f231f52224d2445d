/*
 * DMC supplier configuration: the row read back (list rows keep the agency ids as text, a single
 * record reads them as a number) and the save request for one branch and transaction type.
 */
namespace Admin.DTO;

public class DMCSupplierConfigurationItemDTO
{
    public int DMCId { get; set; }
    public int IATABranchId { get; set; }
    public string? TransactionTypeName { get; set; }
    public int TransactionTypeId { get; set; }
    public string? AgencyIds { get; set; }
    public int DMCAgencyId { get; set; }
    public string? HapIds { get; set; }
    public string? HapIdList { get; set; }
}

public class DMCSupplierConfigurationSaveRequest
{
    public int IATABranchId { get; set; }
    public int TransactionTypeId { get; set; }
    public int DMCAgencyId { get; set; }
    public string? HapIds { get; set; }
}
