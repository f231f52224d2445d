/*
 * Contract for marketing links listed by transaction type id, saved from a request, and deleted by
 * id.
 */
using Admin.DTO;

namespace Admin.Services.MarketingLinks;

public interface IMarketingLinkService
{
    Task<List<MarketingLinkDTO>> List(int transactionTypeId);
    Task<MarketingLinkSaveResult> Save(MarketingLinkSaveRequest req);
    Task<MarketingLinkSaveResult> Delete(long id);
}
