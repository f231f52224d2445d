/*
 * Voids the listed ticket numbers on a flight booking, with a reason.
 */
namespace Admin.Models.Requests.FlightBooking;

public sealed class VoidTicketRequest
{
    public long? TransactionId { get; set; }
    public long? TransactionTypeDetailId { get; set; }
    public string? Reason { get; set; }
    public List<string>? TicketNumbers { get; set; }
}
