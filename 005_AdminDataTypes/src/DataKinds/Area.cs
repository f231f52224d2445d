/*
 * Booking pages for flights then hotels, numbered in step order; SelectArea is 0 and so is the
 * default.
 */
namespace Admin.DataTypes.DataKinds
{
    public enum Area
    {
        SelectArea = 0,
        FlightHome = 1,
        FlightResult = 2,
        FlightPax = 3,
        FlightPayment = 4,
        FlightTicket = 5,
        HotelHome = 6,
        HotelResult = 7,
        HotelPax = 8,
        HotelPayment = 9,
        HotelTicket = 10
    }
}
