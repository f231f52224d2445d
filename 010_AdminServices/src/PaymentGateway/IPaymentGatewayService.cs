/*
 * Contract that lists payment gateways and flips their agency top-up and direct-payment flags by
 * gateway id.
 */
using Admin.DTO;

namespace Admin.Services.PaymentGateway;

public interface IPaymentGatewayService
{
    Task<List<PaymentGatewayListItemDTO>> List();
    Task<bool?> ToggleAgencyTopUp(int paymentGatewayId);
    Task<bool?> ToggleDirectPayment(int paymentGatewayId);
}
