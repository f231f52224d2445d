/*
 * One-letter codes that mark an activity entry as a country, a location or an item.
 */
namespace Admin.DataTypes.Constants;

public struct ActivityHybridType
{
    public const string Country = "C";
    public const string Location = "L";
    public const string ActivityItem = "A";
}
