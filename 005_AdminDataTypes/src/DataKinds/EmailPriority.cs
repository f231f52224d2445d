/*
 * Mail priority levels rising from Low at 1 to Recovery at 5.
 */
namespace Admin.DataTypes.DataKinds
{
    public enum EmailPriority
    {
        Low = 1,
        Normal = 2,
        Medium = 3,
        High = 4,
        Recovery = 5
    }
}
