/*
 * One row of the group booking report (sp_SelectGroupBookingDetails): the request, its travel
 * dates and cities, and the contact who made it.
 */
namespace Admin.DTO;

public class GroupBookingReportDTO
{
    public int SlNo { get; set; }
    public int GroupBookingId { get; set; }
    public int RequestType { get; set; }
    public DateTime? BookedDate { get; set; }
    public DateTime? FromDate { get; set; }
    public DateTime? ToDate { get; set; }
    public string? FromCity { get; set; }
    public string? ToCity { get; set; }
    public string? FirstName { get; set; }
    public string? MiddleName { get; set; }
    public string? LastName { get; set; }
    public string? EmailId { get; set; }
}
