/*
 * Two supplier channel labels whose string values equal their constant names.
 */
namespace Admin.DataTypes.Constants
{
    public struct TFCustomSuppliersTypes
    {
        #region Fields
        public const string B2B = "B2B";
        public const string NDC = "NDC";

        #endregion Fields
    }
}
