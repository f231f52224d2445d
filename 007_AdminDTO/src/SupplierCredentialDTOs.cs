/*
 * Supplier credential sets keyed by HapId: the list row, the edit view with its key/value rows and
 * branches, the PCC options, and the endpoint key options read from Keys.xml per API.
 */
namespace Admin.DTO;

public class SupplierCredentialListItemDTO
{
    public int CredentialID { get; set; }
    public int HapId { get; set; }
    public int APIId { get; set; }
    public string? APIName { get; set; }
    public int TransactionTypeId { get; set; }
    public string? TransactionType { get; set; }
    public string? CredentialName { get; set; }
    public string? BranchName { get; set; }
    public bool IsActive { get; set; }
}

public class SupplierCredentialDetailDTO
{
    public int HapId { get; set; }
    public int APIId { get; set; }
    public int CompanyId { get; set; }
    public string? CredentialName { get; set; }
    public List<SupplierKeyValueDTO> KeyValues { get; set; } = new();
    public List<SupplierBranchRef> Branches { get; set; } = new();
}

/// <summary>
/// One editable key/value row of a credential set; Flag 1 marks a row that is already stored.
/// </summary>
public class SupplierKeyValueDTO
{
    public int Id { get; set; }
    public string? Key { get; set; }
    public string? Value { get; set; }
    public int Flag { get; set; }
}

public class SupplierBranchRef
{
    public int BranchId { get; set; }
    public string? BranchName { get; set; }
}

public class SupplierPccOption
{
    public int HapID { get; set; }
    public string? PCCName { get; set; }
}

public class SupplierApiKeyOption
{
    public string? Name { get; set; }
    public string? Type { get; set; }
    public string? Value { get; set; }
}
