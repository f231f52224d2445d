/*
 * Requests the edit data for one transaction status, optionally scoped to a property.
 */
namespace Admin.Models.Requests.BookingStatusManagement;

public sealed class BookingStatusManagementEditFillRequest
{
    public int TransactionStatus { get; set; }
    public int? PropertyId { get; set; }
}
