// CouponCodeDTO.cs  — Admin.DTO project

namespace Admin.DTO;

/// <summary>
/// Coupon as loaded for editing. Unlike CouponCodeSaveRequest it sets no defaults, so unset flags
/// read false and ReusableTime reads 0.
/// </summary>
public class CouponCodeEditDTO
{
    public long CouponHeaderId { get; set; }
    public string? CouponHeaderCode { get; set; }
    public int CouponHeaderPropertyType { get; set; }
    /// <summary>
    /// Dates are kept as strings, so their format is whatever the sender writes, and nothing in
    /// this type parses them.
    /// </summary>
    public string? FromDate { get; set; }
    public string? ToDate { get; set; }
    public double Discount { get; set; }
    public bool IsPercentage { get; set; }
    public int ReusableTime { get; set; }
    public bool IsActive { get; set; }
    public bool IsAvailableInDisplayList { get; set; }
    public bool IsBasefareInclude { get; set; }
    public bool IsTaxInclude { get; set; }
    public string? DescriptionEnglish { get; set; }
    public string? DescriptionArabic { get; set; }
    public string? TermsAndConditionsEn { get; set; }
    public string? TermsAndConditionsAr { get; set; }
}

/// <summary>
/// Defaults for a new coupon: a request built with only a code and Discount = 10 goes out with
/// IsPercentage, IsActive, IsBasefareInclude and IsTaxInclude true and ReusableTime 1.
/// IsAvailableInDisplayList stays false.
/// </summary>
public class CouponCodeSaveRequest
{
    public long CouponHeaderId { get; set; }
    public string? CouponHeaderCode { get; set; }
    public int CouponHeaderPropertyType { get; set; }
    public string? FromDate { get; set; }
    public string? ToDate { get; set; }
    public double Discount { get; set; }
    public bool IsPercentage { get; set; } = true;
    public int ReusableTime { get; set; } = 1;
    public bool IsActive { get; set; } = true;
    public bool IsAvailableInDisplayList { get; set; }
    public bool IsBasefareInclude { get; set; } = true;
    public bool IsTaxInclude { get; set; } = true;
    public string? DescriptionEnglish { get; set; }
    public string? DescriptionArabic { get; set; }
    public string? TermsAndConditionsEn { get; set; }
    public string? TermsAndConditionsAr { get; set; }
}

/// <summary>
/// One coupon in the list, read from SelectCouponCodeDetails. Beside the header fields it carries
/// the coupon id, the property type's text, the creating user and the creation date as a string.
/// </summary>
public class CouponCodeListItemDTO
{
    public long CouponHeaderId { get; set; }
    public long CouponId { get; set; }
    public string? CouponHeaderCode { get; set; }
    public int CouponHeaderPropertyType { get; set; }
    public string? CouponHeaderPropertyTypeText { get; set; }
    public string? FromDate { get; set; }
    public string? ToDate { get; set; }
    public double Discount { get; set; }
    public bool IsPercentage { get; set; }
    public int ReusableTime { get; set; }
    public bool IsActive { get; set; }
    public bool IsAvailableInDisplayList { get; set; }
    public string? DescriptionEnglish { get; set; }
    public string? DescriptionArabic { get; set; }
    public string? UserName { get; set; }
    public string? CreatedDate { get; set; }
}
