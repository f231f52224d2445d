/*
 * Lists active payment gateways and flips either a gateway's agency top-up flag or its
 * direct-payment flag, returning the new value or null.
 */
using Admin.DTO;
using Admin.Repository.PaymentGateway;

namespace Admin.Services.PaymentGateway;

public class PaymentGatewayService : IPaymentGatewayService
{
    private readonly IPaymentGatewayRepository _repository;

    public PaymentGatewayService(IPaymentGatewayRepository repository)
    {
        _repository = repository;
    }

    public async Task<List<PaymentGatewayListItemDTO>> List()
        => await _repository.ListActive();

    /// <summary>
    /// Reads the row first because UpdateFlags writes both flags, and the flag not being toggled
    /// must be passed back unchanged. Returns null when the id is unknown or no rows change;
    /// otherwise it returns the new state, so a gateway currently at true returns false.
    /// </summary>
    public async Task<bool?> ToggleAgencyTopUp(int paymentGatewayId)
    {
        var row = await _repository.GetById(paymentGatewayId);
        if (row is null) return null;
        var next = !row.IsActiveForAgencyTopUp;
        var rows = await _repository.UpdateFlags(paymentGatewayId, next, row.IsActiveForDirectPayment);
        return rows > 0 ? next : null;
    }

    public async Task<bool?> ToggleDirectPayment(int paymentGatewayId)
    {
        var row = await _repository.GetById(paymentGatewayId);
        if (row is null) return null;
        var next = !row.IsActiveForDirectPayment;
        var rows = await _repository.UpdateFlags(paymentGatewayId, row.IsActiveForAgencyTopUp, next);
        return rows > 0 ? next : null;
    }
}
