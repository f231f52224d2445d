/*
 * Carries featured hotel deals as a listed item, a save request and a result. A deal is keyed by a
 * long DealID and names a city with an optional Arabic form, int Checkin and CheckOut values, and
 * a priority. The listed item also holds an active flag, a star rating, a hotel name and a double
 * Price, none of which the request carries.
 */
namespace Admin.DTO;

public class FeaturedHotelDealDTO
{
    public long DealID { get; set; }
    public string City { get; set; }
    public string? CityArabic { get; set; }
    public int Checkin { get; set; }
    public int CheckOut { get; set; }
    public string Region { get; set; }
    public string ImageUrl { get; set; }
    public bool IsActive { get; set; }
    public int Priority { get; set; }
    public string? SearchStarRating { get; set; }
    public string? StarRating { get; set; }
    public string HotelName { get; set; }
    public string PreferedHotelName { get; set; }
    public int IATABranchId { get; set; }
    public string? BranchName { get; set; }
    public int SubDomineID { get; set; }
    public string? SalesChanel { get; set; }
    public double Price { get; set; }
}

public class FeaturedHotelDealSaveRequest
{
    public long DealID { get; set; }
    public int IATABranchId { get; set; }
    public string City { get; set; } = string.Empty;
    public string? CityArabic { get; set; }
    public int Checkin { get; set; }
    public int CheckOut { get; set; }
    /// <summary>
    /// Region starts as a fixed text value unless the caller sets another.
    /// </summary>
    public string Region { get; set; } = "FeaturedHotelDeals";
    public int Priority { get; set; }
    public string SearchStarRating { get; set; }
    public string PreferedHotelName { get; set; }
    public string ImageUrl { get; set; }
    public int SubDomineID { get; set; }
    public string? SalesChanel { get; set; }
}

public class FeaturedHotelDealSaveResult
{
    public bool Success { get; set; }
    public long DealID { get; set; }
    public string Message { get; set; }
}
