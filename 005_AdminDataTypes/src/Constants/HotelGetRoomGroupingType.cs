/*
 * Lower-case names of the hotel room grouping modes, including none for no grouping.
 */
namespace Admin.DataTypes.Constants;

public struct HotelGetRoomGroupingType
{
    public const string None = "none";
    public const string Vervotech = "vervotech";
    public const string Giata = "giata";
}
