/*
 * Saves a hotel non-refundable flag for one gateway, with the edited gateway id held separately.
 */
namespace Admin.Models.Requests.CreditCardTimeDuration;

public sealed class SaveNonRefundableRequest
{
    public int PaymentGetewayId { get; set; }
    public bool NonRefundableHotel { get; set; }
    public int EditedPaymentGetewayIdHotel { get; set; }
}
