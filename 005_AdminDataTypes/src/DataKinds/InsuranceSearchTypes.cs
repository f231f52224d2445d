/*
 * Insurance search modes numbered 1 to 3, with descriptions equal to member names.
 */
using System.ComponentModel;

namespace Admin.DataTypes.DataKinds
{
    public enum InsuranceSearchTypes
    {
        [Description("Both")]
        Both = 1,
        [Description("Combination")]
        Combination = 2,
        [Description("StandAlone")]
        StandAlone = 3
    }
}
