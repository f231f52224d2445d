/*
 * Describes a city entry with its airport, country, display name and order, the request used to
 * save one, the save result, and a slim id-and-airport row.
 */
namespace Admin.DTO
{
    public class WelrivikCityDTO
    {
        public long Id { get; set; }
        public string? CityName { get; set; }
        public string? Airport { get; set; }
        public string? CountryName { get; set; }
        public string? DisplayName { get; set; }
        public int DisplayOrder { get; set; }
        public bool IsActive { get; set; } = true;
    }

    /// <summary>
    /// Adds no members, so a save request carries exactly the fields of WelrivikCityDTO.
    /// </summary>
    public class SaveWelrivikCityRequest : WelrivikCityDTO
    {
    }

    public class WelrivikCitySaveResult
    {
        public bool Success { get; set; }
        public string? Message { get; set; }
        public long Id { get; set; }
    }

    public class AirportByCityDTO
    {
        public long Id { get; set; }
        public string? Airport { get; set; }
    }
}
