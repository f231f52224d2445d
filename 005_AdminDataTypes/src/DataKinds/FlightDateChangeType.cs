/*
 * Date change rules numbered 1 to 3: free, charged or not changeable, each with a display
 * description.
 */
using System.ComponentModel;

namespace Admin.DataTypes.DataKinds
{
    public enum FlightDateChangeType
    {
        [Description("Free DateChange")]
        FreeDateChange = 1,
        [Description("DateChange with Charges")]
        DateChangeWithCharges = 2,
        [Description("Non Changable")]
        NonChangable = 3,
    }
}
