/*
 * Saves a gateway's Time as a double, together with a note, an active flag and a separate
 * EditedPaymentGetewayIdFlight id.
 */
namespace Admin.Models.Requests.CreditCardTimeDuration;

public sealed class SaveDurationRequest
{
    public int PaymentGetewayId { get; set; }
    public double Time { get; set; }
    public string? Note { get; set; }
    public bool Active { get; set; }
    public int EditedPaymentGetewayIdFlight { get; set; }
}
