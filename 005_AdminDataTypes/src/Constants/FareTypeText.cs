/*
 * Display text for the normal fare kind, stored as "BASIC FARE".
 */
namespace Admin.DataTypes.Constants;

public struct FareTypeText
{
    public const string Normal = "BASIC FARE";
}
