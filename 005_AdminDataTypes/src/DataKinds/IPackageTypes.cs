/*
 * Package module kinds 1 to 3; these numbers differ from the APITypes FixedPackage and
 * StaticPackage values.
 */
using System.ComponentModel;

namespace Admin.DataTypes.DataKinds
{
    public enum IPackageTypes
    {
        [Description("Fixed Package Module")]
        FixedPackage = 1,
        [Description("Static Package Module")]
        StaticPackage = 2,
        [Description("Stand Alone Module")]
        StandAlonePackages = 3
    }
}
