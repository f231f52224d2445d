/*
 * Three integer codes to save, each defaulting to zero with no range check.
 */
namespace Admin.Models.Requests.CustomerFeedbackSettings;

public sealed class SaveCustomerFeedbackSettingsRequest
{
    public int PropertyType { get; set; }
    public int RewardType { get; set; }
    public int CouponType { get; set; }
}
