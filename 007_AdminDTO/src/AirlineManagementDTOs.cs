/*
 * Airline master rows keyed by airline code, and the save request; OriginalCode carries the code
 * being edited when the code itself changes.
 */
namespace Admin.DTO;

public class AirlineItemDTO
{
    public long ID { get; set; }
    public string? Code { get; set; }
    public string? Name { get; set; }
    public string? AirlineArabic { get; set; }
    public string? Logo { get; set; }
    public bool IsLcc { get; set; }
}

public class AirlineSaveRequest
{
    public long ID { get; set; }
    public string? Code { get; set; }
    public string? OriginalCode { get; set; }
    public string? Name { get; set; }
    public string? AirlineArabic { get; set; }
}
