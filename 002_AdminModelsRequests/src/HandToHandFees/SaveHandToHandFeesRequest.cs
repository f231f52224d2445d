/*
 * Pairs a charge id with its amount, which is held as a double.
 */
namespace Admin.Models.Requests.HandToHandFees;

public sealed class SaveHandToHandFeesRequest
{
    public int ChargeId { get; set; }
    public double Charge { get; set; }
}
