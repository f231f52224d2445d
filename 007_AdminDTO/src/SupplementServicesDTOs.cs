/*
 * Carries the three levels of supplement services (categories, the types under a category, and the
 * service masters) as listed items and save requests, plus the result that every supplement-service
 * and add-extras save or delete returns: a success flag, the id and a message.
 */
namespace Admin.DTO;

/// <summary>
/// Id is a long, so the one result type can carry the long keys of categories, types and service
/// masters alike. Message is a non-nullable string with no initializer, so it holds null until a
/// caller sets it, and readers should not assume text is present.
/// </summary>
public class SupplementServiceSaveResult
{
    public bool Success { get; set; }
    public long Id { get; set; }
    public string Message { get; set; }
}

/// <summary>
/// A listed category carries IsActive, but the category save request below does not, so the active
/// state cannot be sent through that request.
/// </summary>
public class SupplementServiceCategoryDTO
{
    public long SupplementServiceCategoryId { get; set; }
    public string ServiceCategoryName { get; set; }
    public string ServiceCategoryCode { get; set; }
    public bool IsActive { get; set; }
}

/// <summary>
/// Only the id and the two texts are sent, and both texts may be null. An id that is left unset
/// arrives as 0, the default for long.
/// </summary>
public class SupplementServiceCategorySaveRequest
{
    public long SupplementServiceCategoryId { get; set; }
    public string? ServiceCategoryName { get; set; }
    public string? ServiceCategoryCode { get; set; }
}

/// <summary>
/// A type links to its parent by the long CategoryId and also carries CategoryName as plain text.
/// Nothing here keeps the text in step with the id, so whoever fills the row must set both.
/// </summary>
public class SupplementServiceTypeDTO
{
    public long SupplementServiceTypeId { get; set; }
    public long CategoryId { get; set; }
    public string CategoryName { get; set; }
    public string ServiceTypeName { get; set; }
    public string ServiceTypeNameAr { get; set; }
    public string ServiceTypeCode { get; set; }
    public string ServiceTypeImageUrl { get; set; }
    public bool IsActive { get; set; }
}

/// <summary>
/// The save request sends the parent category only as CategoryId. It has neither CategoryName nor
/// IsActive, so neither is sent when a type is saved.
/// </summary>
public class SupplementServiceTypeSaveRequest
{
    public long SupplementServiceTypeId { get; set; }
    public long CategoryId { get; set; }
    public string? ServiceTypeName { get; set; }
    public string? ServiceTypeNameAr { get; set; }
    public string? ServiceTypeCode { get; set; }
    public string? ServiceTypeImageUrl { get; set; }
}

/// <summary>
/// SupplementServiceCategory and SupplementServiceType hold long ids, not names; the matching
/// ...Name strings beside them carry the display text. SupplierManagementId and SupplierName form a
/// third id-and-text pair of the same kind.
/// </summary>
public class SupplementServiceMasterDTO
{
    public long SupplementServiceId { get; set; }
    public long SupplementServiceCategory { get; set; }
    public string SupplementServiceCategoryName { get; set; }
    public long SupplementServiceType { get; set; }
    public string SupplementServiceTypeName { get; set; }
    public long SupplierManagementId { get; set; }
    public string SupplierName { get; set; }
    public string SupplementServiceName { get; set; }
    public string SupplementServiceNameArabic { get; set; }
    public string Description { get; set; }
    public string DescriptionArabic { get; set; }
    public string Inclusion { get; set; }
    public string InclusionAr { get; set; }
    public string Exclusion { get; set; }
    public string ExclusionAr { get; set; }
    public string CancellationConditions { get; set; }
    public string CancellationConditionsAr { get; set; }
    public string TermsAndConditions { get; set; }
    public string TermsAndConditionsAr { get; set; }
    public string SalesChanels { get; set; }
    public string Airline { get; set; }
    public string Country { get; set; }
    public string DestinationAirport { get; set; }
    /// <summary>
    /// These bool flags default to false, so a flag that is not supplied reads as false rather than
    /// as unknown.
    /// </summary>
    public bool IsComplimentary { get; set; }
    public bool IsFixedPackage { get; set; }
    public bool IsWelrivikPackage { get; set; }
    public bool IsPerPax { get; set; }
    public string SupplementImageName { get; set; }
    /// <summary>
    /// Amount and costing are decimal, which keeps exact decimal digits for money instead of binary
    /// floating-point rounding.
    /// </summary>
    public decimal SupplementAmount { get; set; }
    public decimal SupplementCosting { get; set; }
    /// <summary>
    /// Both validity windows use nullable DateTime, so a missing bound is null rather than
    /// DateTime.MinValue. Code comparing dates must handle null on either side.
    /// </summary>
    public DateTime? SalesValidityFrom { get; set; }
    public DateTime? SalesValidityTo { get; set; }
    public DateTime? TravelValidityFrom { get; set; }
    public DateTime? TravelValidityTo { get; set; }
    public bool IsActive { get; set; }
}

/// <summary>
/// The save request sends category, type and supplier only by their long ids, without the name
/// fields of the listed row, and has no IsActive. Every text field is nullable, while ids, amounts
/// and flags fall back to 0 or false when omitted.
/// </summary>
public class SupplementServiceMasterSaveRequest
{
    public long SupplementServiceId { get; set; }
    public long SupplementServiceCategory { get; set; }
    public long SupplementServiceType { get; set; }
    public string? SupplementServiceName { get; set; }
    public string? SupplementServiceNameArabic { get; set; }
    public string? Description { get; set; }
    public string? DescriptionArabic { get; set; }
    public string? Inclusion { get; set; }
    public string? InclusionAr { get; set; }
    public string? Exclusion { get; set; }
    public string? ExclusionAr { get; set; }
    public string? CancellationConditions { get; set; }
    public string? CancellationConditionsAr { get; set; }
    public string? TermsAndConditions { get; set; }
    public string? TermsAndConditionsAr { get; set; }
    public string? SalesChanels { get; set; }
    public bool IsComplimentary { get; set; }
    public bool IsFixedPackage { get; set; }
    public bool IsWelrivikPackage { get; set; }
    public string? Airline { get; set; }
    public string? Country { get; set; }
    public string? DestinationAirport { get; set; }
    public long SupplierManagementId { get; set; }
    public string? SupplementImageName { get; set; }
    public decimal SupplementAmount { get; set; }
    public decimal SupplementCosting { get; set; }
    public DateTime? SalesValidityFrom { get; set; }
    public DateTime? SalesValidityTo { get; set; }
    public DateTime? TravelValidityFrom { get; set; }
    public DateTime? TravelValidityTo { get; set; }
    public bool IsPerPax { get; set; }
}
