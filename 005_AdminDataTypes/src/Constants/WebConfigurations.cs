/*
 * Configuration section keys, each value spelled the same as its constant name, so callers look a
 * section up through the constant instead of a typed literal. The keys cover supplier settings,
 * result, hold and pay-later behaviour, agency, passport, package and enquiry settings, and
 * automatic payment links. Because they are const strings, their values are compiled into every
 * caller, so changing one means rebuilding each project that uses it.
 */
namespace Admin.DataTypes.Constants
{
    public struct WebConfigurations
    {
        #region Fields

        public const string FlyDubai = "FlyDubai";

        public const string Flynas = "Flynas";

        public const string Sabre = "Sabre";

        public const string Jazeera = "Jazeera";

        public const string FlightResult = "FlightResult";

        /// <summary>
        /// This key and the two later keys sharing its prefix are separate sections; a prefix match
        /// would select all three.
        /// </summary>
        public const string WelrivikTicket = "WelrivikTicket";

        public const string WhatsAppSettings = "WhatsAppSettings";

        public const string Faresummary = "Faresummary";

        public const string UrgencyMessageSalesChannels = "UrgencyMessageSalesChannels";

        public const string SyncProcess = "SyncProcess";

        public const string DealManagement = "DealManagement";

        public const string WelrivikStatusUpdate = "WelrivikStatusUpdate";

        public const string Paylater = "Paylater";

        public const string HotelResult = "HotelResult";

        public const string MarkupDiscountMaxAmountConfiguration = "MarkupDiscountMaxAmountConfiguration";

        public const string FlightHold = "FlightHold";

        public const string WelrivikTQR = "WelrivikTQR";

        public const string EnquiryManagement = "EnquiryManagement";

        public const string AgencySettings = "AgencySettings";

        public const string PassportSettings = "PassportSettings";

        public const string CommonSettings = "CommonSettings";

        public const string PackageManagement = "PackageManagement";

        public const string PreferredAirlines = "PreferredAirlines";

        public const string ResultCount = "ResultCount";

        public const string AutoPaymentLinkConfiguration = "AutoPaymentLinkConfiguration";

        #endregion Fields
    }
}
