/*
 * Upper-case property type labels, each value identical to its constant name, so case-sensitive
 * comparisons need upper-case input.
 */
namespace Admin.DataTypes.Constants
{
    #region Structs

    public struct TraacsPropertyType
    {
        #region Fields

        public const string FLIGHT = "FLIGHT";

        public const string HOTEL = "HOTEL";

        public const string INSURANCE = "INSURANCE";

        public const string RECEPIT = "RECEPIT";

        #endregion Fields
    }

    #endregion Structs

}
