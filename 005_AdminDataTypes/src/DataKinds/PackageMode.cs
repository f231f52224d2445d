/*
 * Which package kinds are offered; Both at 3 equals 1 | 2, though the enum has no Flags attribute.
 */
using System.ComponentModel;

namespace Admin.DataTypes.DataKinds
{
    public enum PackageMode
    {
        [Description("Only Holiday Package")]
        HolidayPackage = 1,
        [Description("Only Individual Package")]
        IndividualPackage = 2,
        [Description("Both")]
        Both = 3
    }
}
