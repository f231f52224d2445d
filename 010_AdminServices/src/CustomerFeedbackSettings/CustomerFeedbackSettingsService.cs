/*
 * Lists, adds and deletes feedback reward settings. Each add carries a property type, a reward
 * type and a coupon type, and the repository's returned count decides success.
 */
using Microsoft.Extensions.Logging;
using Admin.Repository.CustomerFeedbackSettings;
using Admin.DTO;

namespace Admin.Services.CustomerFeedbackSettings;

public class CustomerFeedbackSettingsService : ICustomerFeedbackSettingsService
{
    private readonly ICustomerFeedbackSettingsRepository _repository;

    public CustomerFeedbackSettingsService(ICustomerFeedbackSettingsRepository repository, ILogger<CustomerFeedbackSettingsService> logger)
    {
        _repository = repository;
    }

    public async Task<List<CustomerFeedbackSettingsItemDTO>> List(bool onlyActive)
        => await _repository.List(onlyActive);

    public async Task<bool> Save(int propertyType, int rewardType, int couponType, long currentUserId)
    {
        // Property and coupon types must be positive. The reward type is not checked, so any value
        // reaches the repository.
        if (propertyType <= 0 || couponType <= 0) return false;
        // Save only inserts; nothing here updates an existing row.
        return await _repository.Insert(propertyType, rewardType, couponType) > 0;
    }

    public async Task<bool> Delete(long settingsId, long currentUserId)
    {
        // A non-positive id returns false without a call; otherwise success means more than zero
        // rows were reported deleted.
        if (settingsId <= 0) return false;
        return await _repository.Delete(settingsId) > 0;
    }
}
