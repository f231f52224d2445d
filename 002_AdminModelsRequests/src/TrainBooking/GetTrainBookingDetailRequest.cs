/*
 * Identifies a train booking; TransactionTypeId defaults to 13 when it is not sent.
 */
namespace Admin.Models.Requests.TrainBooking;

public sealed class GetTrainBookingDetailRequest
{
    public long TransactionTypeDetailId { get; set; }
    public int TransactionTypeId { get; set; } = 13;
}
