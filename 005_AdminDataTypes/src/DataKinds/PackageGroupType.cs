/*
 * How items are grouped into a package, numbered 1 to 4.
 */
namespace Admin.DataTypes.DataKinds
{
    public enum PackageGroupType
    {
        Cart = 1,
        DynamicPackage = 2,
        FlightHotel = 3,
        FlightCombination = 4,
    }
}
