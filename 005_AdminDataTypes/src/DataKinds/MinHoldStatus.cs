/*
 * Hold states with implicit values 0 to 2; NoHold is the default.
 */
namespace Admin.DataTypes.DataKinds
{
    public enum MinHoldStatus
    {
        NoHold,
        Hold,
        FullPaid
    }
}
