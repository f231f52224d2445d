/*
 * Passes payment-gateway duration settings through to the repository, with light input checks
 * before writes. Both lists come from the same repository call and differ only in the mode
 * argument. Saves report success only when the repository says at least one row changed.
 */
using Admin.DTO;
using Admin.Repository.CreditCardTimeDuration;

namespace Admin.Services.CreditCardTimeDuration;

public class CreditCardTimeDurationService : ICreditCardTimeDurationService
{
    private readonly ICreditCardTimeDurationRepository _repo;

    public CreditCardTimeDurationService(ICreditCardTimeDurationRepository repository)
        => _repo = repository;

    public async Task<List<CreditCardDurationOptionDTO>> GetPaymentGatewayOptions()
        => await _repo.GetPaymentGatewayOptions();

    /// <summary>
    /// Passes mode 1 to the shared repository list call.
    /// </summary>
    public async Task<List<CreditCardDurationItemDTO>> ListDurations()
        => await _repo.List(1);

    /// <summary>
    /// Same list call as ListDurations, with mode 3.
    /// </summary>
    public async Task<List<CreditCardDurationItemDTO>> ListNonRefundable()
        => await _repo.List(3);

    /// <summary>
    /// A zero or negative id returns null without touching the repository.
    /// </summary>
    public async Task<CreditCardDurationItemDTO?> GetByPg(int paymentGatewayId)
        => paymentGatewayId > 0 ? await _repo.GetById(paymentGatewayId) : null;

    public async Task<bool> SaveDuration(int paymentGatewayId, double time, string? note, bool active, int editedPaymentGatewayId, long currentUserId)
    {
        // A time of zero is accepted; only negative values are refused.
        if (paymentGatewayId <= 0 || time < 0)
            return false;

        var affected = await _repo.UpdateDuration(paymentGatewayId, time, note, active, editedPaymentGatewayId);
        return affected > 0;
    }

    public async Task<bool> SaveNonRefundableHotel(int paymentGatewayId, bool nonRefundableHotel, int editedPaymentGatewayId, long currentUserId)
    {
        if (paymentGatewayId <= 0)
            return false;

        var affected = await _repo.UpdateNonRefundableHotel(paymentGatewayId, nonRefundableHotel, editedPaymentGatewayId);
        return affected > 0;
    }
}
