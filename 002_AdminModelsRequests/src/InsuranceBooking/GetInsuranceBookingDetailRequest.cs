/*
 * Identifies one insurance booking by its transaction type detail id.
 */
namespace Admin.Models.Requests.InsuranceBooking;

public sealed class GetInsuranceBookingDetailRequest
{
    public long TransactionTypeDetailId { get; set; }
}
