/*
 * Lists customer feedback settings and adds or removes them; there is no update.
 */
using Admin.DTO;

namespace Admin.Repository.CustomerFeedbackSettings;

public interface ICustomerFeedbackSettingsRepository
{
    Task<List<CustomerFeedbackSettingsItemDTO>> List(bool onlyActive);
    /// <summary>
    /// A row is defined only by property type, reward type and coupon type.
    /// </summary>
    Task<int> Insert(int propertyType, int rewardType, int couponType);
    Task<int> Delete(long settingsId);
}
