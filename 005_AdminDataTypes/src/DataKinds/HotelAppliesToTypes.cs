/*
 * How a hotel charge is scaled: per night or per stay, each alone or per person, giving four
 * values 1 to 4.
 */
using System.ComponentModel;

namespace Admin.DataTypes.DataKinds
{
    public enum HotelAppliesToTypes 
    {
        [Description("Per Night")]
        PerNight = 1,
        [Description("Per Night/Person")]
        PerNight_Person = 2,
        [Description("Per Stay")]
        PerStay = 3,
        [Description("Per Stay/Person")]
        PerStay_Person = 4
    }
}
