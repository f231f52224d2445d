/*
 * Group booking shapes numbered like BookingType, with Hotel at 4.
 */
namespace Admin.DataTypes.DataKinds
{
    public enum GroupBookinglType
    {
        OneWay = 1,
        RoundTrip = 2,
        MultiCity = 3,
        Hotel = 4
    }
}
