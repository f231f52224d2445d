/*
 * Mutable result holding one ticket URL, which defaults to an empty string instead of null.
 */
namespace Admin.Models.Responses.FlightBooking;

public sealed class TicketUrlResult
{
    public string Url { get; set; } = string.Empty;
}
