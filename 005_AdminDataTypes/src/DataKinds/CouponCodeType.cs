/*
 * Coupon kinds 1 to 3; AppDownload is 3 here but 6 in MainCouponType.
 */
namespace Admin.DataTypes.DataKinds
{
    public enum CouponCodeType
    {
        Normal = 1,
        ReviewBased = 2,
        AppDownload = 3
    }
}
