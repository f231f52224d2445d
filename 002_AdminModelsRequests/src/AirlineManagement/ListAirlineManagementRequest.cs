/*
 * Paged list filter by code prefix. Page starts at 1 and PageSize at 25, and neither is
 * range-checked.
 */
namespace Admin.Models.Requests.AirlineManagement;

public sealed class ListAirlineManagementRequest
{
    public string? CodePrefix { get; set; }
    public int Page { get; set; } = 1;
    public int PageSize { get; set; } = 25;
}
