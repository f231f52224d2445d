/*
 * One booking status display name: the name a property shows for a transaction status code.
 */
namespace Admin.DTO;

public class BookingStatusItemDTO
{
    public int PropertyId { get; set; }
    public int TransactionStatus { get; set; }
    public string? TransactionStatusNewName { get; set; }
}
