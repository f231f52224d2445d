/*
 * Amendment request for a flight booking, with nullable ids and a reason.
 */
namespace Admin.Models.Requests.FlightBooking;

public sealed class AmendRequestRequest
{
    public long? TransactionId { get; set; }
    public long? TransactionTypeDetailId { get; set; }
    public string? Reason { get; set; }
}
