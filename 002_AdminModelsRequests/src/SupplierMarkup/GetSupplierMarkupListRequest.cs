/*
 * Supplier markup filters by mode, branch, agency, API and transaction type plus free text.
 * AgencyId is a long here.
 */
namespace Admin.Models.Requests.SupplierMarkup;

public sealed class GetSupplierMarkupListRequest
{
    public int Mode { get; set; }
    public int IataBranchId { get; set; }
    public long AgencyId { get; set; }
    public int ApiId { get; set; }
    public int TransactionTypeId { get; set; }
    public string? Search { get; set; }
}
