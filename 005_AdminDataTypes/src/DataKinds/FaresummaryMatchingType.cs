/*
 * Fare summary matching mode, by priority at 1 or weightage at 2.
 */
using System.ComponentModel;

namespace Admin.DataTypes.DataKinds
{
    public enum FaresummaryMatchingType
    {
        [Description("Priority Wise")]
        Priority = 1,
        [Description("Weightage Wise")]
        Weightage = 2
    }
}
