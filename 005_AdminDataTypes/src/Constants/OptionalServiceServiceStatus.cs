/*
 * State names for an optional service: priced, offered or fulfilled, each matching its field name.
 */
namespace Admin.DataTypes.Constants;

public struct OptionalServiceServiceStatus
{
    public const string Priced = "Priced";
    public const string Offered = "Offered";
    public const string Fulfilled = "Fulfilled";
}
