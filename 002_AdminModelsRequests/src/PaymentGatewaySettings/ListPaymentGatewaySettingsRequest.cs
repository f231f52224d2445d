/*
 * Gateway settings filters by booking type, transaction type, gateway, branch and agency; omitted
 * integer ids arrive as zero.
 */
namespace Admin.Models.Requests.PaymentGatewaySettings;

public sealed class ListPaymentGatewaySettingsRequest
{
    public string? BookingType { get; set; }
    public int TransactionTypeId { get; set; }
    public int PaymentGetewayId { get; set; }
    public int IATABranchId { get; set; }
    public int AgencyId { get; set; }
}
