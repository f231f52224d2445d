/*
 * Single dashboard notification kind at 1, described for display.
 */
using System.ComponentModel;

namespace Admin.DataTypes.DataKinds
{
    public enum DashBoardNotificationType
    {
        [Description("B2B DashBoard Notification")]
        B2BNFT = 1
    }
}
