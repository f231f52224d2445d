/*
 * One passenger's share of a refund: a passenger id and an amount.
 */
namespace Admin.Models.Requests.FlightBooking;

public sealed class RefundAmountDistribution
{
    public long PassengerId { get; set; }
    public decimal Amount { get; set; }
}
