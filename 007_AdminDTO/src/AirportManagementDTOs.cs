/*
 * Airport master rows with English and Arabic names, city, country, time offset and ranking, and
 * the save request; OriginalCode carries the code being edited when the code itself changes.
 */
namespace Admin.DTO;

public class AirportItemDTO
{
    public long ID { get; set; }
    public string? Code { get; set; }
    public string? Name { get; set; }
    public string? AirportArabic { get; set; }
    public string? City { get; set; }
    public string? ArabicCity { get; set; }
    public string? CountryCode { get; set; }
    public string? ArabicCountryName { get; set; }
    public string? Offset { get; set; }
    public long Ranking { get; set; }
    public bool IsAllAirport { get; set; }
    public DateTime? LastUpdatedDate { get; set; }
    public string? LastUpdatedBy { get; set; }
}

public class AirportSaveRequest
{
    public long ID { get; set; }
    public string? Code { get; set; }
    public string? OriginalCode { get; set; }
    public string? Name { get; set; }
    public string? AirportArabic { get; set; }
    public string? Offset { get; set; }
    public string? CountryCode { get; set; }
    public string? City { get; set; }
    public string? ArabicCity { get; set; }
    public string? ArabicCountryName { get; set; }
    public long Ranking { get; set; }
    public bool IsAllAirport { get; set; }
}
