/*
 * Upper-case payment option codes; the struct holds no state, only these four string constants.
 */
namespace Admin.DataTypes.Constants;

/// <summary>
/// Payment Options
/// </summary>
public struct AwsPaymentOption
{
    public const string Visa = "VISA";
    public const string Mastercard = "MASTERCARD";
    public const string Amex = "AMEX";
    public const string Tabby = "TABBY";
}
