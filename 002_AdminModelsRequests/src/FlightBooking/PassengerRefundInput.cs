/*
 * One passenger's offline refund line: a non-nullable refund amount, plus optional agency and
 * company cancel charges and an optional agency refund amount.
 */
namespace Admin.Models.Requests.FlightBooking;

public sealed class PassengerRefundInput
{
    public long PassengerId { get; set; }
    public decimal RefundAmount { get; set; }
    public decimal? CancelChargeAgency { get; set; }
    public decimal? RefundAmountFromAgency { get; set; }
    public decimal? CancelChargeCompany { get; set; }
}
