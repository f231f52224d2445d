/*
 * Two baggage units, 1 and 2, whose descriptions repeat their member names.
 */
using System.ComponentModel;

namespace Admin.DataTypes.DataKinds
{
    public enum BaggageType
    {
        [Description("PC")]
        PC = 1,
        [Description("Kg")]
        Kg = 2
    }
}
