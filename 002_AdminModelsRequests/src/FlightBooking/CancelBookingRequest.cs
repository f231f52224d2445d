/*
 * Cancels a flight booking identified by nullable ids, with a reason and an optional refund
 * amount.
 */
namespace Admin.Models.Requests.FlightBooking;

public sealed class CancelBookingRequest
{
    public long? TransactionId { get; set; }
    public long? TransactionTypeDetailId { get; set; }
    public string? Reason { get; set; }
    public decimal? RefundAmount { get; set; }
}
