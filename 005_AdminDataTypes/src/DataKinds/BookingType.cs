/*
 * Trip shapes numbered 1 to 3, plus Hotels at 4.
 */
namespace Admin.DataTypes.DataKinds
{
    public enum BookingType
    {
        OneWay = 1,
        RoundTrip = 2,
        MultiCity = 3,
        Hotels = 4
    }
}
