/*
 * Gender codes with explicit non-consecutive values; 0 is not a member.
 */
namespace Admin.DataTypes.DataKinds
{
    public enum Gender
    {
        Female = 70,
        Male = 77,
        Unspecified = 95
    }
}
