/*
 * Manages payment-gateway card time windows: gateway options, two lists of durations, a fetch by
 * gateway, and two save calls.
 */
using Admin.DTO;

namespace Admin.Services.CreditCardTimeDuration;

public interface ICreditCardTimeDurationService
{
    Task<List<CreditCardDurationOptionDTO>> GetPaymentGatewayOptions();

    // Active durations (tenancy_name filter fallback)
    Task<List<CreditCardDurationItemDTO>> ListDurations();
    // Active gateways where NonRefundableHotel = 1 (no time window constraint)
    Task<List<CreditCardDurationItemDTO>> ListNonRefundable();

    Task<CreditCardDurationItemDTO?> GetByPg(int paymentGatewayId);

    /// <summary>
    /// Both save calls take a gateway id and an edited gateway id as separate arguments, and
    /// callers must supply each.
    /// </summary>
    Task<bool> SaveDuration(int paymentGatewayId, double time, string? note, bool active, int editedPaymentGatewayId, long currentUserId);
    Task<bool> SaveNonRefundableHotel(int paymentGatewayId, bool nonRefundableHotel, int editedPaymentGatewayId, long currentUserId);
}
