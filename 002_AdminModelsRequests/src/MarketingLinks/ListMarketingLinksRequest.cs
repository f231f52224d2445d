/*
 * Filters marketing links by one transaction type id, zero when omitted.
 */
namespace Admin.Models.Requests.MarketingLinks;

public sealed class ListMarketingLinksRequest
{
    public int TransactionTypeId { get; set; }
}
