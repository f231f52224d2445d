/*
 * Main coupon categories numbered 1 to 6; AppDownload is 6 here.
 */
namespace Admin.DataTypes.DataKinds
{
    public enum MainCouponType
    {
        Normal = 1,
        UserReview = 2,
        UserExperience = 3,
        CampaignSpecific = 4,
        UserBlog = 5,
        AppDownload = 6
    }
}
