/*
 * Discount list filters by mode, branch, agency, API and transaction type, with an optional
 * free-text Search.
 */
namespace Admin.Models.Requests.DestinationWiseDiscount;

public sealed class GetDiscountListRequest
{
    public int Mode { get; set; }
    public int IataBranchId { get; set; }
    public int AgencyId { get; set; }
    public int ApiId { get; set; }
    public int TransactionTypeId { get; set; }
    public string? Search { get; set; }
}
