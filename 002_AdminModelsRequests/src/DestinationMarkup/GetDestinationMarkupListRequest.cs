/*
 * Destination markup filters by mode, branch, agency, API and transaction type, plus an optional
 * free-text Search string.
 */
namespace Admin.Models.Requests.DestinationMarkup;

public sealed class GetDestinationMarkupListRequest
{
    public int Mode { get; set; }
    public int IataBranchId { get; set; }
    public int AgencyId { get; set; }
    public int ApiId { get; set; }
    public int TransactionTypeId { get; set; }
    public string? Search { get; set; }
}
