/*
 * One customer-feedback reward setting: property, reward and coupon type codes, each with its
 * display text.
 */
namespace Admin.DTO;

public class CustomerFeedbackSettingsItemDTO
{
    public long SettingsId { get; set; }
    public int PropertyType { get; set; }
    public string? PropertyTypeText { get; set; }
    public int RewardType { get; set; }
    public string? RewardTypeText { get; set; }
    public int CouponType { get; set; }
    public string? CouponTypeText { get; set; }
}
