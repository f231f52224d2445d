/*
 * Enquiry filters by status, priority and email, each nullable so it can be omitted.
 */
namespace Admin.Models.Requests.InventoryGroupBookingEnquiries;

public sealed class ListInventoryGroupBookingEnquiriesRequest
{
    public int? Status { get; set; }
    public int? Priority { get; set; }
    public string? Email { get; set; }
}
