/*
 * Optional date window. Either bound may be null, and no order between them is enforced.
 */
namespace Admin.Models.Requests.SpecialOfferEnquiries;

public sealed class ListSpecialOfferEnquiriesRequest
{
    public DateTime? ValidFrom { get; set; }
    public DateTime? ValidTo { get; set; }
}
