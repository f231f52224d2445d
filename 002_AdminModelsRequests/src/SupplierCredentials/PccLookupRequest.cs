/*
 * Lookup keyed by transaction type id and API id, both zero when omitted.
 */
namespace Admin.Models.Requests.SupplierCredentials;

public sealed class PccLookupRequest
{
    public int TransactionTypeId { get; set; }
    public int ApiId { get; set; }
}
