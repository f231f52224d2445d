/*
 * Fare variants numbered 1 to 3; zero is no defined member.
 */
namespace Admin.DataTypes.DataKinds
{
    public enum AdditionalFareType
    {
        Normal = 1,
        BrandedFare = 2,
        AdditionalClass = 3,
    }
}
