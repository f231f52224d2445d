/*
 * Describes a queue-to-client (QCC) routing rule for flight bookings: the rule as the list and
 * by-id reads return it, and the save request from the form. In the stored rule the "All" choices
 * are marker strings ("All Airport", "All Supplier"); the read maps them back to the *All flags
 * with an empty list. Type is the comma list of trip types, or "All".
 */
namespace Admin.DTO;

public class QCCManagementItemDTO
{
    public int QCTId { get; set; }
    public string? LstOriginCity { get; set; }
    public string? LstDestinationCity { get; set; }
    public string? SupplierCode { get; set; }
    public bool OriginAll { get; set; }
    public bool DestinationAll { get; set; }
    public bool SupplierAll { get; set; }
    public DateTime? ValidFrom { get; set; }
    public DateTime? ValidTo { get; set; }
    public string? PCC { get; set; }
    public string? Queueidentifier { get; set; }
    public string? Type { get; set; }
    public bool Active { get; set; }
    public int IataBranchId { get; set; }
    public int AgencyId { get; set; }
    public int ApiId { get; set; }
    public int HapId { get; set; }
    public string? ApiName { get; set; }
}

/// <summary>
/// Origin, destination and supplier lists are comma-separated; each is needed only when its All
/// box is not ticked. All, Oneway, RoundTrip and MultiCity are the trip-type boxes. A QCTId of zero
/// or less inserts a rule.
/// </summary>
public class QCCManagementSaveRequest
{
    public int QCTId { get; set; }
    public bool OriginAll { get; set; }
    public string? LstOriginCity { get; set; }
    public bool DestinationAll { get; set; }
    public string? LstDestinationCity { get; set; }
    public bool SupplierAll { get; set; }
    public string? SupplierCode { get; set; }
    public DateTime? ValidFrom { get; set; }
    public DateTime? ValidTo { get; set; }
    public string? PCC { get; set; }
    public string? Queueidentifier { get; set; }
    public bool All { get; set; }
    public bool Oneway { get; set; }
    public bool RoundTrip { get; set; }
    public bool MultiCity { get; set; }
    public int IataBranchId { get; set; }
    public int AgencyId { get; set; }
    public int ApiId { get; set; }
    public int HapId { get; set; }
}
