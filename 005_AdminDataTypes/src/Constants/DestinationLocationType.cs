/*
 * One-letter destination kind codes; "C" here means city, unlike in ActivityHybridType.
 */
namespace Admin.DataTypes.Constants;

public struct DestinationLocationType
{
    public const string Airport = "A";
    public const string City = "C";
}
