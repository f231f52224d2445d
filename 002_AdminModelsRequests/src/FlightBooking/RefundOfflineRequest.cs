/*
 * Offline refund of a flight booking, with per-passenger refund lines alongside an optional total
 * and a reason.
 */
namespace Admin.Models.Requests.FlightBooking;

public sealed class RefundOfflineRequest
{
    public long? TransactionId { get; set; }
    public long? TransactionTypeDetailId { get; set; }
    public string? Reason { get; set; }
    public List<PassengerRefundInput>? PassengerRefunds { get; set; }
    public decimal? TotalRefundAmount { get; set; }
}
