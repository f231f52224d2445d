/*
 * Feature switch names, each value spelled exactly like its constant; as const strings they are
 * compiled into callers, so changing one needs a rebuild.
 */
namespace Admin.DataTypes.Constants
{
    public struct SiteFeatureType
    {
        public const string StaticPackageEnquiry = "StaticPackageEnquiry";
        public const string StaticPackageBooking = "StaticPackageBooking";
        public const string GoogleAuthenticator = "GoogleAuthenticator";
        public const string MultipleSupplierInPOS = "MultipleSupplierInPOS";
        public const string FlightCrossCombinationFlow = "FlightCrossCombinationFlow";
    }
}
