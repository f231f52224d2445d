/*
 * Form of payment codes; two are two upper-case letters, while Credit is mixed case.
 */
namespace Admin.DataTypes.Constants;

public struct FormOfPaymentCode
{
    public const string CX = "CX";
    public const string CC = "CC";
    public const string Credit = "Credit";
}
