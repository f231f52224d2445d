/*
 * Gateway abstraction for refunding a payment and voiding an authorization. Both calls take a
 * cancellation token.
 */
namespace Admin.Services.Payment;

public interface IPaymentGateway
{
    Task<PaymentRefundResult> RefundAsync(PaymentRefundRequest request, CancellationToken ct);
    Task<PaymentVoidResult> VoidAuthorizationAsync(PaymentVoidRequest request, CancellationToken ct);
}
