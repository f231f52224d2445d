/*
 * Enquiry filters by contract number, status, priority and email. Each is nullable, so any of them
 * can be omitted.
 */
namespace Admin.Models.Requests.InventoryPackageEnquiries;

public sealed class ListInventoryPackageEnquiriesRequest
{
    public string? ContractNo { get; set; }
    public int? Status { get; set; }
    public int? Priority { get; set; }
    public string? Email { get; set; }
}
