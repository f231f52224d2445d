/*
 * Supplier names kept as const strings, where a value often differs from its member name:
 * underscores and a trailing product-kind suffix such as _Hotel or _Flight are dropped. Matching
 * against stored supplier text must therefore use these values, not the identifiers.
 */
namespace Admin.DataTypes.Constants
{
    public struct StructAPI
    {
        #region Fields

        public const string Galileo_Flight = "Galileo";

        public const string DotWHotel = "DotW";

        public const string TBO_Hotel = "TBO";

        public const string Hotel_Beds_Hotel = "HotelBeds";

        public const string Miki = "Miki";

        public const string BSynchro_Insurance = "BSynchro";

        /// <summary>
        /// This value contains a space, so it never equals a key spelled without one.
        /// </summary>
        public const string Fly_Dubai = "Fly Dubai";

        public const string RezliveOtram_Hotel = "RezliveOtram";

        public const string Mashaer = "Mashaer";

        public const string RoomXml_Hotel = "RoomXml";

        public const string Vanilla_Hotel = "Vanilla";

        /// <summary>
        /// This value also contains a space, unlike most values here.
        /// </summary>
        public const string Xml_Hub = "Xml Hub";

        public const string Deal = "Deal";

        public const string HitchHiker = "HitchHiker";

        public const string TravelFusion = "TravelFusion";

        public const string GTA = "GTA";

        public const string XmlOut = "XmlOut";

        #endregion Fields
    }
}
