/*
 * Carries hotel suggestions shown alongside flights: the listed entry keyed by an int id with its
 * joined hotel names, the detail of one entry (country, city and price as text), a hotel option
 * found by city code, the save request with a numeric city code, and a result that holds only a
 * success flag and a message.
 */
namespace Admin.DTO;

public class FlightHotelCrossSellingDTO
{
    public int PaxHotelId { get; set; }
    public string CountryName { get; set; }
    public string CityName { get; set; }
    public bool IsActive { get; set; }
    public string? HotelNames { get; set; }
}

public class FlightHotelCrossSellingDetailDTO
{
    public string CountryCode { get; set; }
    public string CityCode { get; set; }
    public string HotelPrice { get; set; }
}

public class CrossSellingHotelOption
{
    public long Id { get; set; }
    public string HotelName { get; set; }
    public string HotelImage { get; set; }
}

public class FlightHotelCrossSellingSaveRequest
{
    public string? CountryCode { get; set; }
    public long CityCode { get; set; }
    public string? HotelId { get; set; }
    public string? HotelName { get; set; }
    public string? HotelImage { get; set; }
    public string? HotelPrice { get; set; }
}

public class FlightHotelCrossSellingSaveResult
{
    public bool Success { get; set; }
    public string Message { get; set; }
}
