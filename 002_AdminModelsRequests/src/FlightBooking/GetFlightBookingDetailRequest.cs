/*
 * Identifies a flight booking by transaction id for its detail view.
 */
namespace Admin.Models.Requests.FlightBooking;

public sealed class GetFlightBookingDetailRequest
{
    public long TransactionId { get; set; }
}
