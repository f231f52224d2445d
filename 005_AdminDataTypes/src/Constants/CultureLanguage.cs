/*
 * Lower-case two-letter language codes, and the field names match their values exactly.
 */
namespace Admin.DataTypes.Constants;

public struct CultureLanguage
{
    public const string en = "en";
    public const string ar = "ar";
}
