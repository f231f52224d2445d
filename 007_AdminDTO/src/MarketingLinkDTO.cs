/*
 * Carries hotel and flight marketing (share) links: a listed link holding both the hotel and the
 * flight fields, the save request whose fields go out as InsertHotelMarketingDetails parameters,
 * and a result with a success flag, id, share link and message.
 */
namespace Admin.DTO;

public class MarketingLinkDTO
{
    public long Id { get; set; }
    public int TransactionTypeId { get; set; }
    public string CountryName { get; set; }
    public string CountryCode { get; set; }
    public string CityName { get; set; }
    public long CityId { get; set; }
    public string HotelName { get; set; }
    public long? HotelId { get; set; }
    public string Checkin { get; set; }
    public string Checkout { get; set; }
    public string ShareLink { get; set; }
    public string EntityName { get; set; }
    public string Location { get; set; }
    public string FromLocation { get; set; }
    public string ToLocation { get; set; }
    public string Airline { get; set; }
    public string Bookingclass { get; set; }
}

public class MarketingLinkSaveRequest
{
    public int TransactionTypeId { get; set; }
    public string? CountryName { get; set; }
    public string? CountryCode { get; set; }
    public string? CityName { get; set; }
    public long? CityId { get; set; }
    public string? HotelName { get; set; }
    public long? HotelId { get; set; }
    public string? Checkin { get; set; }
    public string? Checkout { get; set; }
    public string? ShareLink { get; set; }
    public string? SearchType { get; set; }
    public string? FromLocation { get; set; }
    public string? ToLocation { get; set; }
    public string? Airline { get; set; }
    public string? EntityName { get; set; }
    public string? Location { get; set; }
    public string? Bookingclass { get; set; }
}

public class MarketingLinkSaveResult
{
    public bool Success { get; set; }
    public long Id { get; set; }
    public string? ShareLink { get; set; }
    public string Message { get; set; }
}
