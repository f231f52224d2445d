/*
 * Cabin classes keyed by letter with readable descriptions; S is 5 though declared second, so
 * Enum.GetValues lists it last, after F.
 */
using System.ComponentModel;

namespace Admin.DataTypes.DataKinds
{
    public enum CabinClassTypes
    {
        [Description("Economy")]
        Y = 1,
        [Description("Premium Standard Economy")]
        S = 5,
        [Description("Premium Economy")]
        W = 2,
        [Description("Business Class")]
        C = 3,
        [Description("First Class")]
        F = 4
    }
}
