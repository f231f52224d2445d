/*
 * Splits the passengers listed in PassengerIdsToSplit off a booking, with a reason.
 */
namespace Admin.Models.Requests.FlightBooking;

public sealed class SplitPnrRequest
{
    public long? TransactionId { get; set; }
    public long? TransactionTypeDetailId { get; set; }
    public long[]? PassengerIdsToSplit { get; set; }
    public string? Reason { get; set; }
}
