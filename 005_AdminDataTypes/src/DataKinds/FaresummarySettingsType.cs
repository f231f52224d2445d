/*
 * How fare summary values are combined: minimum, maximum, sum or average, or a specific scenario
 * at 5.
 */
using System.ComponentModel;

namespace Admin.DataTypes.DataKinds
{
    public enum FaresummarySettingsType
    {
        [Description("Minimum")]
        Min = 1,
        [Description("Maximum")]
        Max = 2,
        [Description("Sum")]
        Sum = 3,
        [Description("Average")]
        Avg = 4,
        [Description("Specific Scenario")]
        Specific = 5
    }
}
