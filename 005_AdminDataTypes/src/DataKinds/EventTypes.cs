/*
 * Event categories numbered 1 to 5, from Info to Finance.
 */
namespace Admin.DataTypes.DataKinds
{
    public enum EventTypes
    {
        Info = 1,
        Support = 2,
        Approvals = 3,
        Reservation = 4,
        Finance = 5
    }
}
