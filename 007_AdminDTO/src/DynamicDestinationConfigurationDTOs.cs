/*
 * Dynamic destination configuration: a city with its country, the linked airport, hotel-city,
 * activity-city and transfer ids (as id lists and as the pipe-separated "CODE:Name" texts they come
 * from), a ranking and an active flag; and the save request carrying the texts.
 */
namespace Admin.DTO;

public class DynamicDestinationConfigurationDTO
{
    public int DynamicDestinationConfigurationId { get; set; }
    public string? CityName { get; set; }
    public string? CountryCode { get; set; }
    public string? CountryName { get; set; }
    public string? DisplayName { get; set; }
    public string? AirportCodes { get; set; }
    public string? HotelCityIds { get; set; }
    public string? ActivityCityIds { get; set; }
    public string? TransferCityIds { get; set; }
    public string? TransferAirportIds { get; set; }
    public string? AirportCodesText { get; set; }
    public string? HotelCityIdsText { get; set; }
    public string? ActivityCityIdsText { get; set; }
    public string? TransferCityIdsText { get; set; }
    public string? TransferAirportIdsText { get; set; }
    public int Ranking { get; set; }
    public bool IsActive { get; set; }
}

public class DynamicDestinationConfigurationSaveRequest
{
    public int DynamicDestinationConfigurationId { get; set; }
    public string? CityName { get; set; }
    public string? CountryCode { get; set; }
    public string? CountryName { get; set; }
    public string? AirportCodesText { get; set; }
    public string? HotelCityIdsText { get; set; }
    public string? ActivityCityIdsText { get; set; }
    public string? TransferCityIdsText { get; set; }
    public string? TransferAirportIdsText { get; set; }
    public int Ranking { get; set; }
}
