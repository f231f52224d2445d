/*
 * Two partial status kinds, 1 and 2; an unset value is 0.
 */
namespace Admin.DataTypes.DataKinds
{
    public enum WelrivikPartialStatusType
    {
        Cancellation = 1,
        Refund = 2
    }
}
