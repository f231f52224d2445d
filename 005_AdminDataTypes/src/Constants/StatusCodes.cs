/*
 * Two-letter status codes, each value identical to its constant name, so text codes compare
 * directly by ordinal string equality.
 */
namespace Admin.DataTypes.Constants
{
    public struct StatusCodes
    {
        public const string KK = "KK";
        public const string KD = "KD";
        public const string HK = "HK";
        public const string NN = "NN";
        public const string UC = "UC";
        public const string NO = "NO";
        public const string PN = "PN";
        public const string EK = "EK";
    }
}
