/*
 * Customer and user roles numbered 0 to 10 without gaps; SuperAdmin is 0 and so also the default
 * of an unset field.
 */
namespace Admin.DataTypes.DataKinds
{
    public enum CustomerType
    {
        SuperAdmin = 0,
        SubBranch = 1,
        Corporate = 2,
        TravelAgent = 3,
        Inhouse = 4,
        Guest = 5,
        Affiliate = 6,
        CallCenter = 7,
        InSubBranch = 8,
        B2B2B = 9,
        DMC = 10
    }
}
