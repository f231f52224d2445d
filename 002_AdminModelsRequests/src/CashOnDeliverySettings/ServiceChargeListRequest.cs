/*
 * Service charge list request whose PreviousOnly flag defaults to false.
 */
namespace Admin.Models.Requests.CashOnDeliverySettings;

public sealed class ServiceChargeListRequest
{
    public bool PreviousOnly { get; set; }
}
