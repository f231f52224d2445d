/*
 * Carries flight offer deals: the listed deal header with its route details, the save request with
 * its flight legs, one leg of that request, and the result of a save or delete, keyed by the long
 * deal id. Fares are doubles and dates are optional.
 */
namespace Admin.DTO;

public class FlightOfferDealDTO
{
    public long DealId { get; set; }
    public string DealTitle { get; set; }
    public string DealArText { get; set; }
    public DateTime? OfferStartDate { get; set; }
    public DateTime? OfferEndDate { get; set; }
    public DateTime? TravelStartDate { get; set; }
    public DateTime? TravelEndDate { get; set; }
    public double FareAmount { get; set; }
    public string PropertyType { get; set; }
    public string PrefferedAirline { get; set; }
    public string Class { get; set; }
    public string Status { get; set; }
    public string Terms { get; set; }
    public string HomeImage { get; set; }
    public string DetailedImage { get; set; }
    public int SubDomineId { get; set; }
    public string SaleChanel { get; set; }
    public string SalesGroup { get; set; }
    public List<FlightOfferDealDetailDTO> Details { get; set; } = new();
}

public class FlightOfferDealDetailDTO
{
    public long DealFareId { get; set; }
    public string FlyingFrom { get; set; }
    public string FlyingTo { get; set; }
    public string DestWiseImage { get; set; }
    public double ActualFare { get; set; }
    public double OfferFare { get; set; }
    public DateTime? OnwardDate { get; set; }
    public DateTime? ReturnDate { get; set; }
}

public class FlightOfferDealSaveRequest
{
    public long DealId { get; set; }
    public string? DealTitle { get; set; }
    public string? DealArText { get; set; }
    public DateTime? OfferStartDate { get; set; }
    public DateTime? OfferEndDate { get; set; }
    public DateTime? TravelStartDate { get; set; }
    public DateTime? TravelEndDate { get; set; }
    public double FareAmount { get; set; }
    public string? PropertyType { get; set; }
    public string? PrefferedAirline { get; set; }
    public string? Class { get; set; }
    public string? HomeImageUrl { get; set; }
    public string? DetailedImageUrl { get; set; }
    public string? Terms { get; set; }
    public string? Status { get; set; }
    public int SubDomineId { get; set; }
    public string? SaleChanel { get; set; }
    public string? SalesGroup { get; set; }
    public List<FlightOfferDealSaveDetail>? Details { get; set; }
}

/// <summary>
/// One flight leg of a deal save. Flag 2 is sent as EditFlag 2 and any other value as EditFlag 1.
/// </summary>
public class FlightOfferDealSaveDetail
{
    public int DealFareId { get; set; }
    public string? FlyingFrom { get; set; }
    public string? FlyingTo { get; set; }
    public string? DestWiseImageUrl { get; set; }
    public double ActualFare { get; set; }
    public double OfferFare { get; set; }
    public DateTime? OnwardDate { get; set; }
    public DateTime? ReturnDate { get; set; }
    public int Flag { get; set; }
}

public class FlightOfferDealSaveResult
{
    public bool Success { get; set; }
    public long DealId { get; set; }
    public string Message { get; set; }
}
