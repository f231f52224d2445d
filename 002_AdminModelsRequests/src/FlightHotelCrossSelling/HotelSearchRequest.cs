/*
 * Hotel search input holding one optional CityCode, unvalidated and nullable.
 */
namespace Admin.Models.Requests.FlightHotelCrossSelling;

public sealed class HotelSearchRequest
{
    public string? CityCode { get; set; }
}
