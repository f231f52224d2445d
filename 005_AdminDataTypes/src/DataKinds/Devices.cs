/*
 * Client platforms numbered 1 to 3, each described by its own name.
 */
using System.ComponentModel;

namespace Admin.DataTypes.DataKinds
{
    public enum Devices
    {
        [Description("Android")]
        Android = 1,
        [Description("IOS")]
        IOS = 2,
        [Description("Website")]
        Website = 3
    }
}
