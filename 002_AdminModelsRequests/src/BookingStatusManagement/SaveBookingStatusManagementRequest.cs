/*
 * Saves a new name for one transaction status within a property.
 */
namespace Admin.Models.Requests.BookingStatusManagement;

public sealed class SaveBookingStatusManagementRequest
{
    public int PropertyId { get; set; }
    public int TransactionStatus { get; set; }
    public string? TransactionStatusNewName { get; set; }
}
