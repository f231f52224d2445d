// CurrencyDTO.cs
using System;

namespace Admin.DTO;

/// <summary>
/// IsActive and IsOnlineRate are ints, while IsDisplay and isSupplierCurrencyRatio are bools, so
/// the first two must be compared with numbers rather than tested as flags.
/// </summary>
public class CurrencyDTO
{
    public int Currency_MainId { get; set; }
    public string? Currency { get; set; }
    public string? Currency_ar { get; set; }
    public string? CurrencyCode { get; set; }
    public string? CountryCode { get; set; }
    /// <summary>
    /// The ratio is a double, but ConvertedValue beside it is a string and DeviationLimit is a
    /// decimal, so mixing them needs explicit conversion.
    /// </summary>
    public double ConvertedRatio { get; set; }
    public string? ConvertedValue { get; set; }
    public string? Currency_Code { get; set; }
    public string? DecimalPoints { get; set; }
    public int IsActive { get; set; }
    public DateTime? CurrentDate { get; set; }
    public string? UserName { get; set; }
    public string? Time { get; set; }
    public int IsOnlineRate { get; set; }
    public bool IsDisplay { get; set; }
    public decimal DeviationLimit { get; set; }
    public int IATABranchId { get; set; }
    public string? IATABranchName { get; set; }
    public string? IATABranchCurrency { get; set; }
    public bool isSupplierCurrencyRatio { get; set; }
    public double SupplierConversionRatio { get; set; }
    public double Commision { get; set; }
    public bool IsPerCommission { get; set; }
}
