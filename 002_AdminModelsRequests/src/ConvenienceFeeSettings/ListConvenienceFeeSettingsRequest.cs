/*
 * Fee setting filters by optional booking type, transaction type and gateway id.
 */
namespace Admin.Models.Requests.ConvenienceFeeSettings;

public sealed class ListConvenienceFeeSettingsRequest
{
    public string? BookingType { get; set; }
    public int TransactionTypeId { get; set; }
    public int PaymentGetewayId { get; set; }
}
