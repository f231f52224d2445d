/*
 * Supplier API credential sets keyed by HapId: the list row, the edit view that folds the stored
 * key/value rows back into one object, one key/value row, and the save request that writes a set
 * out again with its comma-separated branch ids.
 */
namespace Admin.DTO;

public class ApiManagementListItemDTO
{
    public int HapId { get; set; }
    public int APIId { get; set; }
    public string? APIName { get; set; }
    public int Property { get; set; }
    public string? PropertyName { get; set; }
    public int CompanyId { get; set; }
    public string? CompanyName { get; set; }
    public string? CredentialName { get; set; }
    public string? Branches { get; set; }
    public bool Active { get; set; }
}

public class ApiManagementEditDTO
{
    public int HapId { get; set; }
    public int APIId { get; set; }
    public int CompanyId { get; set; }
    public string? CredentialName { get; set; }
    public List<ApiManagementCredentialDTO> KeyValues { get; set; } = new();
    public List<int> BranchIds { get; set; } = new();
}

/// <summary>
/// One stored key/value row of a credential set; Id 0 marks a row not saved yet.
/// </summary>
public class ApiManagementCredentialDTO
{
    public int Id { get; set; }
    public int HapId { get; set; }
    public int APIId { get; set; }
    public string? Key { get; set; }
    public string? Value { get; set; }
}

public class ApiManagementSaveRequest
{
    public int HapId { get; set; }
    public int APIId { get; set; }
    public int CompanyId { get; set; }
    public string? CredentialName { get; set; }
    public List<ApiManagementCredentialDTO> KeyValues { get; set; } = new();
    /// <summary>
    /// Comma-separated branch ids, e.g. "3,5".
    /// </summary>
    public string? BranchIds { get; set; }
}
