/*
 * Optional service kinds, each value written in PascalCase exactly like its field name.
 */
namespace Admin.DataTypes.Constants;

/// <summary>
/// Optional Service Type
/// </summary>
public struct OptionalServiceType
{
    public const string Baggage = "Baggage";
    public const string MealOrBeverage = "MealOrBeverage";
    public const string PreReservedSeatAssignment = "PreReservedSeatAssignment";
}
