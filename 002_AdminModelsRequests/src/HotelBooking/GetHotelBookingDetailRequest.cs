/*
 * Identifies a hotel booking by transaction id, detail id and API id.
 */
namespace Admin.Models.Requests.HotelBooking;

public sealed class GetHotelBookingDetailRequest
{
    public long TransactionId { get; set; }
    public long TransactionTypeDetailId { get; set; }
    public int ApiId { get; set; }
}
