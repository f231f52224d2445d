/*
 * Identifies one activity booking by its transaction type detail id.
 */
namespace Admin.Models.Requests.ActivityBooking;

public sealed class GetActivityBookingDetailRequest
{
    public long TransactionTypeDetailId { get; set; }
}
