/*
 * Contract for stored marketing links: list them by transaction type, insert one from a save
 * request (returning a long), change a link's dates and URL, and delete by id.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Admin.DTO;

namespace Admin.Repository.MarketingLinks;

public interface IMarketingLinkRepository
{
    Task<List<MarketingLinkDTO>> ListByTransactionType(int transactionTypeId);
    Task<long> Insert(MarketingLinkSaveRequest req);
    /// <summary>
    /// Check-in and check-out come in as strings, not DateTime values, so their format is not
    /// checked by the type system.
    /// </summary>
    Task<int> UpdateLink(long id, string checkin, string checkout, string link);
    Task<int> Delete(long id);
}
