/*
 * Where room details appear, 1 or 2; only the second description contains a space.
 */
using System.ComponentModel;

namespace Admin.DataTypes.DataKinds
{
    public enum B2BRoomDisplay
    {
        [Description("ResultPage")]
        ResultPage = 1,
        [Description("Details Page")]
        DetailsPage = 2
    }
}
