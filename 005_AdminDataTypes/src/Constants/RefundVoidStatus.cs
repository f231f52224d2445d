/*
 * String codes for void and refund outcomes; the two-letter pair is separate from the one-letter
 * pair, so comparisons must match exactly.
 */
namespace Admin.DataTypes.Constants
{
    public struct RefundVoidStatus
    {
        #region Fields

        public const string Void = "V";

        public const string Refund = "R";

        public const string SabreVoid = "TV";

        public const string SabreRefund = "TR";

        #endregion Fields
    }
}
