/*
 * Blank booking: the property (transaction type) options to choose from, the create request that
 * names one, and the result carrying the new transaction id.
 */
namespace Admin.DTO;

public class BlankBookingPropertyOption
{
    public int TransactionTypeId { get; set; }
    public string? TransactionType { get; set; }
}

public class BlankBookingCreateRequest
{
    public int PropertyType { get; set; }
}

public class BlankBookingCreateResult
{
    public bool Success { get; set; }
    public string? Message { get; set; }
    public long TransactionId { get; set; }
}
