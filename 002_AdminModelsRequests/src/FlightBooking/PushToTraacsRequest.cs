/*
 * Pushes a flight booking to Traacs, with an optional payload kind override.
 */
namespace Admin.Models.Requests.FlightBooking;

public sealed class PushToTraacsRequest
{
    public long? TransactionId { get; set; }
    public long? TransactionTypeDetailId { get; set; }

    public string? PayloadKindOverride { get; set; }
}
