/*
 * Lists marketing links for a given transaction type id, creates them and deletes them by id
 * through IMarketingLinkRepository. Save is a two-step write. It first inserts a row to get its
 * id. Then, only when a share link was supplied, it stores that link together with the check-in
 * and check-out values against the new id.
 */
using Admin.DTO;
using Admin.Repository.MarketingLinks;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Admin.Services.MarketingLinks
{
    public class MarketingLinkService : IMarketingLinkService
    {
        private readonly IMarketingLinkRepository _repository;

        public MarketingLinkService(IMarketingLinkRepository repository)
        {
            _repository = repository;
        }

        public async Task<List<MarketingLinkDTO>> List(int transactionTypeId)
        {
            return await _repository.ListByTransactionType(transactionTypeId);
        }

        public async Task<MarketingLinkSaveResult> Save(MarketingLinkSaveRequest req)
        {
            if (req == null)
                return new MarketingLinkSaveResult { Success = false, Message = "Request is required." };
            // A TransactionTypeId of 0 or below is refused, and the message calls this field the
            // property type.
            if (req.TransactionTypeId <= 0)
                return new MarketingLinkSaveResult { Success = false, Message = "Property type is required." };

            // Save always inserts and has no update path, which is why success always reads
            // "Created.". An id of 0 or less from the insert stops the save before the link step.
            long id = await _repository.Insert(req);
            if (id <= 0)
                return new MarketingLinkSaveResult { Success = false, Message = "Save failed." };

            // UpdateLink needs the id from Insert, so it must run second. A blank or whitespace
            // ShareLink skips it, and the result then echoes that blank value.
            if (!string.IsNullOrWhiteSpace(req.ShareLink))
                await _repository.UpdateLink(id, req.Checkin, req.Checkout, req.ShareLink);

            return new MarketingLinkSaveResult
            {
                Success = true,
                Id = id,
                ShareLink = req.ShareLink,
                Message = "Created."
            };
        }

        /// <summary>
        /// Ids of 0 or less fail without a repository call, and 0 affected rows reports "Nothing
        /// deleted.".
        /// </summary>
        public async Task<MarketingLinkSaveResult> Delete(long id)
        {
            if (id <= 0)
                return new MarketingLinkSaveResult { Success = false, Message = "Invalid id." };

            int affected = await _repository.Delete(id);
            return affected > 0
                ? new MarketingLinkSaveResult { Success = true, Id = id, Message = "Deleted." }
                : new MarketingLinkSaveResult { Success = false, Message = "Nothing deleted." };
        }
    }
}
