/*
 * Full-word terminal kind labels equal to their constant names; they include Country and Bus,
 * which the TransferTypes letter codes lack.
 */
namespace Admin.DataTypes.Constants
{
    public struct TransfersTerminalTypes
    {
        #region Fields

        public const string Airport = "Airport";

        public const string Port = "Port";

        public const string Station = "Station";

        public const string Hotel = "Hotel";

        public const string Country = "Country";

        public const string City = "City";

        public const string Bus = "Bus";

        #endregion Fields
    }
}
