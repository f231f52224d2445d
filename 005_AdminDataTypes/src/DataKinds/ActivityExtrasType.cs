/*
 * Activity extra kinds numbered 1 to 3, each carrying a display Description.
 */
using System.ComponentModel;

namespace Admin.DataTypes.DataKinds
{
    public enum ActivityExtrasType
    {
        [Description("Extra")]
        Extra = 1,
        [Description("Pick Up")]
        PickUp = 2,
        [Description("Drop Off")]
        DropOff = 3
    }
}
