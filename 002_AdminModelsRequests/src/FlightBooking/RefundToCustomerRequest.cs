/*
 * Refund to the customer for a flight booking. It takes an amount, a nullable payment mode and a
 * ForceWalletCredit flag that defaults to false.
 */
namespace Admin.Models.Requests.FlightBooking;

public sealed class RefundToCustomerRequest
{
    public long? TransactionId { get; set; }
    public long? TransactionTypeDetailId { get; set; }
    public string? Reason { get; set; }
    public decimal? RefundAmount { get; set; }
    public int? RefundPaymentMode { get; set; }
    public bool ForceWalletCredit { get; set; }
}
