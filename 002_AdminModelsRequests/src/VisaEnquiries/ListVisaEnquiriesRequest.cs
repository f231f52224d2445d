/*
 * Enquiry filters whose status, priority and email are each nullable, so any of them can be
 * omitted.
 */
namespace Admin.Models.Requests.VisaEnquiries;

public sealed class ListVisaEnquiriesRequest
{
    public int? Status { get; set; }
    public int? Priority { get; set; }
    public string? Email { get; set; }
}
