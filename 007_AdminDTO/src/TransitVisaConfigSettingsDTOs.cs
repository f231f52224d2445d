/*
 * Transit visa notice rules: which API, branch, agency, transaction type, route, airline and
 * countries a rule covers, its validity dates and its English and Arabic messages; and the save
 * request with the same fields.
 */
namespace Admin.DTO;

/// <summary>
/// The listed rule pairs each numeric id with a display name: ApiId with ApiName, IataBranchId with
/// BranchName, AgencyId with AgencyName, and TransactionTypeId with TransactionType.
/// </summary>
public class TransitVisaConfigSettingsDTO
{
    public long Id { get; set; }
    public int ApiId { get; set; }
    public string? ApiName { get; set; }
    public int IataBranchId { get; set; }
    public string? BranchName { get; set; }
    public int AgencyId { get; set; }
    public string? AgencyName { get; set; }
    public int TransactionTypeId { get; set; }
    public string? TransactionType { get; set; }
    public string? OriginCode { get; set; }
    public string? DestinationCode { get; set; }
    public string? SearchType { get; set; }
    public string? AirlineCode { get; set; }
    public string? SourceCountry { get; set; }
    public string? DestCountry { get; set; }
    public bool AllAirport { get; set; }
    public bool AllAirportDest { get; set; }
    /// <summary>
    /// Both validity bounds are nullable, so a rule may have no start date, no end date, or
    /// neither.
    /// </summary>
    public DateTime? FromDate { get; set; }
    public DateTime? ToDate { get; set; }
    public string? TransitMessageEn { get; set; }
    public string? TransitMessageAr { get; set; }
    /// <summary>
    /// IsActive and UserName exist only on the listed rule, so a save made through the request
    /// below cannot set them.
    /// </summary>
    public bool IsActive { get; set; }
    public string? UserName { get; set; }
}

/// <summary>
/// Holds the listed rule's fields except the four display names, IsActive and UserName, so a save
/// sends only ids and codes.
/// </summary>
public class TransitVisaConfigSaveRequest
{
    public long Id { get; set; }
    public int ApiId { get; set; }
    public int AgencyId { get; set; }
    public int TransactionTypeId { get; set; }
    public string? OriginCode { get; set; }
    public string? DestinationCode { get; set; }
    public string? SearchType { get; set; }
    public int IataBranchId { get; set; }
    public string? AirlineCode { get; set; }
    public string? SourceCountry { get; set; }
    public string? DestCountry { get; set; }
    /// <summary>
    /// Both airport flags are plain bools and stay false unless set.
    /// </summary>
    public bool AllAirport { get; set; }
    public bool AllAirportDest { get; set; }
    public DateTime? FromDate { get; set; }
    public DateTime? ToDate { get; set; }
    public string? TransitMessageEn { get; set; }
    public string? TransitMessageAr { get; set; }
}
