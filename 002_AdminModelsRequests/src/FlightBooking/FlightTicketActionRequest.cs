/*
 * Ticket action on a flight booking, with an optional culture and a nullable HidePrice flag.
 */
namespace Admin.Models.Requests.FlightBooking;

public sealed class FlightTicketActionRequest
{
    public long? TransactionId { get; set; }
    public long? TransactionTypeDetailId { get; set; }

    public string? Culture { get; set; }

    public bool? HidePrice { get; set; }
}
