/*
 * Branch unit kinds, Main and Corporate, numbered 1 and 2 with matching descriptions.
 */
using System.ComponentModel;

namespace Admin.DataTypes.DataKinds
{
    public enum BranchunitType
    {
        [Description("Main")]
        Main = 1,
        [Description("Corporate")]
        Corporate = 2
    }
}
