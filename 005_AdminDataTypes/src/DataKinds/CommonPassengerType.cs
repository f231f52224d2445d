/*
 * Passenger categories numbered 0 to 5; Adult at 0 is the default.
 */
namespace Admin.DataTypes.DataKinds
{
    public enum CommonPassengerType
    {
        Adult = 0,
        Child = 1,
        InfantInLap = 2,
        InfantWithSeat = 3,
        Senior = 4,
        Youth = 5
    }
}
