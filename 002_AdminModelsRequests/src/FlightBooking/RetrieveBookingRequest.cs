/*
 * Identifies a flight booking to retrieve, by nullable transaction and detail ids.
 */
namespace Admin.Models.Requests.FlightBooking;

public sealed class RetrieveBookingRequest
{
    public long? TransactionId { get; set; }
    public long? TransactionTypeDetailId { get; set; }
}
