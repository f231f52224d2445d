/*
 * Filter for listing agency top-ups by agency list, status and an optional date window.
 */
namespace Admin.Models.Requests.AgencyTopup;

public sealed class ListAgencyTopupRequest
{
    public string? AgencyCsv { get; set; }
    public int Status { get; set; }
    public DateTime? FromDate { get; set; }
    public DateTime? ToDate { get; set; }
}
