/*
 * Per-day package content kinds numbered 1 to 5, each labelled for display, from contracts first
 * to a checklist last.
 */
using System.ComponentModel;

namespace Admin.DataTypes.DataKinds
{
    public enum IPackageDayExtras
    {
        [Description("Contracts")]
        Contracts = 1,
        [Description("Day Title")]
        Title = 2,
        [Description("Day Description")]
        Description = 3,
        [Description("Day Image")]
        Image = 4,
        [Description("Day Checklist")]
        Checklist = 5

    }
}
