/*
 * Carries featured flight deals as a listed item, a save request, a result and region options. A
 * route is given by Source and Destination text with optional Arabic forms, and Onward and
 * Backward are ints. The listed item adds a branch name, an active flag and a preferred airline
 * flag that the request lacks.
 */
namespace Admin.DTO;

public class FeaturedFlightDealDTO
{
    public long DealID { get; set; }
    public string Source { get; set; }
    public string Destination { get; set; }
    public string? SourceArabic { get; set; }
    public string? DestinationArabic { get; set; }
    public string SearchType { get; set; }
    public int Onward { get; set; }
    public int Backward { get; set; }
    public string Region { get; set; }
    public string ImageUrl { get; set; }
    public bool IsActive { get; set; }
    public bool Iscms { get; set; }
    public bool IsPreferredAirline { get; set; }
    public string Airline { get; set; }
    public int Priority { get; set; }
    public int IATABranchId { get; set; }
    public string BranchName { get; set; }
    public int SalesGroup { get; set; }
    public string SalesChanel { get; set; }
    public int SubDomineID { get; set; }
}

public class FeaturedFlightDealSaveRequest
{
    public long DealID { get; set; }
    public int IATABranchId { get; set; }
    public int SalesGroup { get; set; }
    public string Source { get; set; } = string.Empty;
    public string Destination { get; set; } = string.Empty;
    public string? SourceArabic { get; set; }
    public string? DestinationArabic { get; set; }
    public int Priority { get; set; }
    public int Onward { get; set; }
    public int Backward { get; set; }
    public string Airline { get; set; }
    public string ImageUrl { get; set; }
    public int SubDomineID { get; set; }
    public string? SalesChanel { get; set; }
    public bool Iscms { get; set; }
    /// <summary>
    /// Region and SearchType start with fixed text values, so a request that leaves them out still
    /// sends a non-empty value for each.
    /// </summary>
    public string Region { get; set; } = "FeauturedFlightDeals";
    public string SearchType { get; set; } = "OneWay";
}

public class FeaturedFlightDealSaveResult
{
    public bool Success { get; set; }
    public long DealID { get; set; }
    public string Message { get; set; }
}

/// <summary>
/// A name and description pair for a region option; both may be null.
/// </summary>
public class FeaturedDealsRegionOption
{
    public string? Name { get; set; }
    public string? Description { get; set; }
}
