/*
 * Refund request whose total can be split per passenger through Distribution entries, with a
 * reason and a nullable payment mode.
 */
namespace Admin.Models.Requests.FlightBooking;

public sealed class RefundAmountRequest
{
    public long? TransactionId { get; set; }
    public long? TransactionTypeDetailId { get; set; }
    public string? Reason { get; set; }
    public decimal? TotalRefundAmount { get; set; }
    public List<RefundAmountDistribution>? Distribution { get; set; }
    public int? RefundPaymentMode { get; set; }
}
