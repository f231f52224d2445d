/*
 * Single-letter transfer endpoint codes, each the initial of its member name; a new member whose
 * initial is taken needs another letter.
 */
namespace Admin.DataTypes.Constants
{
    public struct TransferTypes
    {
        #region Fields

        public const string Airport = "A";

        public const string Hotel = "H";

        public const string Station = "S";

        public const string Port = "P";

        public const string City = "C";

        public const string Zone = "Z";

        public const string Other = "O";

        #endregion Fields
    }
}
