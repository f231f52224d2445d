/*
 * Turns nullable integer codes for several enums, and string cabin codes, into display labels.
 * Each named helper passes Label a per-enum fallback. Label returns "" for null, the fallback for
 * an undefined value, and otherwise the member's Description attribute or, without one, its name
 * split into words by Humanize.
 */
using System.ComponentModel;
using System.Reflection;
using System.Text.RegularExpressions;
using Admin.DataTypes.DataKinds;

namespace Admin.DataTypes;

public static partial class EnumDisplay
{
    // ----------------------------------------------------------- named helpers

    public static string TransactionStatusName(int? code) =>
        Label<TransactionStatus>(code, code is null ? "" : $"Status {code}");

    public static string TransactionTypeName(int? code) =>
        Label<TransactionType>(code, code is null ? "" : $"Type {code}");

    /// <summary>
    /// An undefined refund code yields "" rather than a "Type N" text.
    /// </summary>
    public static string RefundTypeName(int? code) =>
        Label<RefundType>(code, "");

    public static string PassengerTypeName(int? code) =>
        Label<CommonPassengerType>(code, code is null ? "" : $"Type {code}");

    public static string PaymentModeName(int? code) =>
        Label<PaymentMode>(code, "");

    public static string PaymentGatewayName(int? code) =>
        Label<PaymentGatewayApiTypes>(code, "");

    public static string BookingTypeName(int? code) =>
        Label<BookingType>(code, "");

    /// <summary>
    /// Status of a payment. Named member if known, otherwise "".
    /// </summary>
    public static string PaymentStatusName(int? code) =>
        Label<PaymentStatus>(code, "");

    /// <summary>Generic fallback for any [Description]-decorated enum.</summary>
    public static string Name<TEnum>(int? code) where TEnum : struct, Enum =>
        Label<TEnum>(code, "");

    /// <summary>
    /// Cabin classes arrive as a code that is parsed into the enum, ignoring case.
    /// </summary>
    public static string CabinName(string? classCode)
    {
        // Null, empty or whitespace input always gives "".
        if (string.IsNullOrWhiteSpace(classCode))
            return "";

        // Enum.TryParse also accepts numeric strings. So "99" parses even if undefined, finds no
        // field, and is returned unchanged.
        if (!Enum.TryParse<CabinClassTypes>(classCode.Trim(), ignoreCase: true, out var parsed))
            return classCode; // unknown code — at least show something recognisable

        // A member without a Description shows the caller's raw code, not a humanized name.
        return DescriptionOf(typeof(CabinClassTypes), parsed.ToString()) ?? classCode;
    }

    // --------------------------------------------------------------- internals

    private static string Label<TEnum>(int? code, string fallback) where TEnum : struct, Enum
    {
        if (code is null) return "";
        // Enum.IsDefined throws if TEnum's underlying type is not int, so Name<TEnum> needs
        // int-backed enums.
        if (!Enum.IsDefined(typeof(TEnum), code.Value)) return fallback;

        var name = ((TEnum)(object)code.Value).ToString();
        return DescriptionOf(typeof(TEnum), name) ?? Humanize(name);
    }

    public static string? DescriptionOf(Type enumType, string memberName)
    {
        // Enum members are public static fields, so the member name finds the field. An unknown
        // name gives null.
        var field = enumType.GetField(memberName);
        return field?.GetCustomAttribute<DescriptionAttribute>()?.Description;
    }

    public static string Humanize(string raw)
    {
        if (string.IsNullOrEmpty(raw))
            return raw;

        // Worked example: "PNRStatus2" has no lower-upper pair. The acronym pass gives "PNR
        // Status2", and the digit pass gives "PNR Status 2".
        raw = LowerUpper().Replace(raw, "$1 $2");
        raw = AcronymWord().Replace(raw, "$1 $2");
        raw = LetterDigit().Replace(raw, "$1 $2");
        return raw;
    }

    [GeneratedRegex("([a-z])([A-Z])")]
    private static partial Regex LowerUpper();

    /// <summary>
    /// Greedy capitals followed by a capital-plus-lowercase, so the last capital stays with its
    /// word.
    /// </summary>
    [GeneratedRegex("([A-Z]+)([A-Z][a-z])")]
    private static partial Regex AcronymWord();

    [GeneratedRegex("([A-Za-z])([0-9])")]
    private static partial Regex LetterDigit();
}
