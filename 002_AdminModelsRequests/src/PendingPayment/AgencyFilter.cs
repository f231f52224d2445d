/*
 * AgencyId is nullable, so a request can omit it rather than send zero.
 */
namespace Admin.Models.Requests.PendingPayment;

/// <summary>Optional agency filter.</summary>
public sealed class AgencyFilter
{
    public int? AgencyId { get; set; }
}
