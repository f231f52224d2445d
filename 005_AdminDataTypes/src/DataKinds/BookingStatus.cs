/*
 * Only two values, international at 1 and domestic at 2.
 */
namespace Admin.DataTypes.DataKinds
{
    public enum BookingStatus
    {
        International = 1,
        Domestic = 2
    }
}
