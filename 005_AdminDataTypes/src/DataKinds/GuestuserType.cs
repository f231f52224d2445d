/*
 * Guest user kinds, Guest at 1 and GuestRole at 2.
 */
namespace Admin.DataTypes.DataKinds
{
    public enum GuestuserType
    {
        Guest = 1,
        GuestRole = 2
    }
}
