/*
 * Cash-on-delivery settings: airline rows per supplier API and the airline save item with its
 * comma-separated API ids, delivery time slots, service charges by city and area, and the
 * id-and-name option used for the city and area dropdowns.
 */
namespace Admin.DTO;

public class CODAirlineRowDTO
{
    public int APIId { get; set; }
    public string? APIName { get; set; }
    public string? AirlineCode { get; set; }
    public string? AirlineName { get; set; }
    public string? AirlineExCode { get; set; }
    public string? ExAirlineName { get; set; }
    public bool IsActive { get; set; }
}

public class CODAirlineSaveItemDTO
{
    public string? APIIds { get; set; }
    public string? AirlineCode { get; set; }
    public string? ExcludeAirlineCode { get; set; }
    public bool IsActive { get; set; }
}

public class CODTimeSlotDTO
{
    public long TimeId { get; set; }
    public string? FromTime { get; set; }
    public string? ToTime { get; set; }
    public int Capacity { get; set; }
    public int Availability { get; set; }
    public DateTime? CreatedDate { get; set; }
}

public class CODServiceChargeDTO
{
    public int ServiceID { get; set; }
    public int CityID { get; set; }
    public string? CityName { get; set; }
    public int AreaID { get; set; }
    public string? AreaName { get; set; }
    public decimal ServiceCharge { get; set; }
    public string? UserName { get; set; }
    public DateTime? CreatedDate { get; set; }
}

public class CODLookupOptionDTO
{
    public int Id { get; set; }
    public string? Name { get; set; }
}
