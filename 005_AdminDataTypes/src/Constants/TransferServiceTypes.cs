/*
 * Transfer service labels; only Private's value differs from its name, reading "Private Transfer"
 * with a space.
 */
namespace Admin.DataTypes.Constants
{
    public struct TransferServiceTypes
    {
        #region Fields

        public const string Private = "Private Transfer";

        public const string Shared = "Shared";

        public const string Shuttle = "Shuttle";

        #endregion Fields
    }
}
