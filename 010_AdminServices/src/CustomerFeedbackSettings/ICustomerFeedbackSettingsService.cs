/*
 * Lists feedback reward settings, optionally only active ones. It saves a property, reward and
 * coupon type combination and deletes by id, with writes taking the acting user's id.
 */
using Admin.DTO;

namespace Admin.Services.CustomerFeedbackSettings;

/// <summary>
/// Customer Feedback Discount &amp; Reward Settings.
/// Whitelabel-scoped: caller passes the current iata_branch_id (fallback: caller's branch).
/// Status flags: Status=1 (enabled), Status=0 (disabled), WasDeleted=1 (soft delete).
/// </summary>
public interface ICustomerFeedbackSettingsService
{
    Task<List<CustomerFeedbackSettingsItemDTO>> List(bool onlyActive);
    Task<bool> Save(int propertyType, int rewardType, int couponType, long currentUserId);
    Task<bool> Delete(long settingsId, long currentUserId);
}
