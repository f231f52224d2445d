/*
 * Filter for the group booking report, using an optional booked-date range.
 */
namespace Admin.Models.Requests.GroupBookingReport;

public sealed class ListGroupBookingReportRequest
{
    public DateTime? BookedFromDate { get; set; }
    public DateTime? BookedToDate { get; set; }
}
