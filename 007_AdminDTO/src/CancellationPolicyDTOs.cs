/*
 * Cancellation policies per API and property type: the stored policy (Days is signed, negative for
 * days before), the save request with its before/after switch, and the save result.
 */
namespace Admin.DTO;

public class CancellationPolicyDTO
{
    public long PolicyId { get; set; }
    public int Api { get; set; }
    public int Days { get; set; }
    public DateTime? UpdatedDate { get; set; }
    public bool IsActive { get; set; }
    public int TransactionTypeId { get; set; }
    public string? TransactionType { get; set; }
}

public class CancellationPolicySaveRequest
{
    public long PolicyId { get; set; }
    public int Api { get; set; }
    public int Days { get; set; }
    /// <summary>
    /// True for days after, false for days prior.
    /// </summary>
    public bool IsAfter { get; set; }
    public int TransactionTypeId { get; set; }
}

public class CancellationPolicySaveResult
{
    public bool Success { get; set; }
    public long PolicyId { get; set; }
    public string? Message { get; set; }
}
