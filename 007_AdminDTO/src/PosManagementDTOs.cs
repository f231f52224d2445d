/*
 * Point-of-sale routing rows, airline-wise or IP-wise: which API and credential set (HapId) serve a
 * meta type, country, airport, cabin, airline and sales channel, with the default API/HapId; the
 * row read back and the save request.
 */
namespace Admin.DTO;

public class PosManagementItemDTO
{
    public int POSId { get; set; }
    public int MetaTypeId { get; set; }
    public int DefaultApi { get; set; }
    public int DefaultHapId { get; set; }
    public int ApiId { get; set; }
    public int HapId { get; set; }
    public string? ApiName { get; set; }
    public string? CountryCode { get; set; }
    public string? CountryName { get; set; }
    public string? CountryAirpotCode { get; set; }
    public string? Airport { get; set; }
    public string? CabinType { get; set; }
    public string? AirlineCode { get; set; }
    public bool IsDefaultHap { get; set; }
    public bool IsIpWise { get; set; }
    public int SalesChanelID { get; set; }
    public bool IsActive { get; set; }
    public string? PCCName { get; set; }
}

public class PosManagementSaveRequest
{
    public int POSId { get; set; }
    public int MetaTypeId { get; set; }
    public int DefaultApi { get; set; }
    public int DefaultHapId { get; set; }
    public int ApiId { get; set; }
    public int HapId { get; set; }
    public string? CountryCode { get; set; }
    /// <summary>
    /// 1 marks the default credential set.
    /// </summary>
    public int IsDefaultHap { get; set; }
    public string? Airport { get; set; }
    public string? CabinType { get; set; }
    public string? AirlineCode { get; set; }
    public string? CountryAirpotCode { get; set; }
    public bool IsIpWise { get; set; }
    public int SalesChanelID { get; set; }
}
