/*
 * Product (property) kinds that the report filters send as PropertyType and that pick the sales,
 * passenger sales and IBM Watson report procedures. The numbers are the transaction type ids the
 * bookings carry (see TransactionType and the dashboard's type names): Flight 1, Hotel 3,
 * Flight+Hotel 5, Insurance 9, Sports 12, Transfers 14, Activities 15, Umrah visa 24 and
 * moto rental 33. Nothing is at 0, so an unset PropertyType names no product.
 */
namespace Admin.DataTypes.DataKinds
{
    public enum EnumProperty
    {
        Flight = 1,
        Hotel = 3,
        FlightHotel = 5,
        Insurance = 9,
        Sports = 12,
        Transfer = 14,
        Activities = 15,
        UmrahVisa = 24,
        MotoRental = 33,
    }
}
