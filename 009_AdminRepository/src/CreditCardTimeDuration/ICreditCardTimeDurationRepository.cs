/*
 * Lists payment gateways with their credit card time duration and non-refundable hotel settings,
 * fetches one, and updates either setting separately.
 */
using Admin.DTO;

namespace Admin.Repository.CreditCardTimeDuration;

public interface ICreditCardTimeDurationRepository
{
    /// <summary>
    /// Supplies the gateway options used to pick a paymentGatewayId.
    /// </summary>
    Task<List<CreditCardDurationOptionDTO>> GetPaymentGatewayOptions();

    /// <summary>
    /// Lists rows from Settings_PaymentGateway filtered by flag.
    /// </summary>
    Task<List<CreditCardDurationItemDTO>> List(int flag);
    Task<CreditCardDurationItemDTO?> GetById(int paymentGatewayId);

    /// <summary>Updates Time/Note/IsActive/EditById/ModifiedOn. Returns 1 on success, 0 if no row matched the PK.</summary>
    Task<int> UpdateDuration(int paymentGatewayId, double time, string? note, bool active, int editedPaymentGatewayId);

    /// <summary>Updates NonRefundableHotel/EditById/ModifiedOn. Returns 1 on success, 0 if no row matched.</summary>
    Task<int> UpdateNonRefundableHotel(int paymentGatewayId, bool nonRefundableHotel, int editedPaymentGatewayId);
}
