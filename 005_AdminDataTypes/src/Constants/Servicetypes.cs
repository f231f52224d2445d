/*
 * Service type labels kept as const strings; matching them against stored text needs the exact
 * case and spacing shown.
 */
namespace Admin.DataTypes.Constants
{
    public struct Servicetypes
    {
        #region Fields

        public const string Flightbooking = "Flight booking";

        public const string Hotelreservation = "Hotel reservation";

        public const string Invoicepayment = "Invoice payment";

        public const string Other = "Other";

        #endregion Fields
    }
}
