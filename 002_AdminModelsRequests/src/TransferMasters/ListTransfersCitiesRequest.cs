/*
 * Filter for listing transfer cities by country code, city code or name, with an OnlyActive flag.
 */
namespace Admin.Models.Requests.TransferMasters;

public sealed class ListTransfersCitiesRequest
{
    public bool OnlyActive { get; set; }
    public string? CountryCode { get; set; }
    public string? CityCode { get; set; }
    public string? CityName { get; set; }
}
