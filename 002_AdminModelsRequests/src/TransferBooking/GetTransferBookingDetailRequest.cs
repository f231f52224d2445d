/*
 * Identifies one transfer booking by its transaction type detail id.
 */
namespace Admin.Models.Requests.TransferBooking;

public sealed class GetTransferBookingDetailRequest
{
    public long TransactionTypeDetailId { get; set; }
}
