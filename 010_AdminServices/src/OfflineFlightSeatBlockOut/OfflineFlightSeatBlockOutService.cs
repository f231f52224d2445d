/*
 * Manages blocked-out seat deals through the repository. Reads pass straight through. Save, Delete
 * and Toggle check their input and turn the repository's result into a success flag and a message.
 * This service takes no logger and catches nothing, so a repository exception reaches the caller.
 * Toggle first calls GetById to learn the deal's current active flag and then writes the flipped
 * value.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Admin.DTO;

namespace Admin.Services.OfflineFlightSeatBlockOut
{
    public class OfflineFlightSeatBlockOutService : IOfflineFlightSeatBlockOutService
    {
        private readonly Admin.Repository.OfflineFlightSeatBlockOut.IOfflineFlightSeatBlockOutRepository _repository;

        public OfflineFlightSeatBlockOutService(Admin.Repository.OfflineFlightSeatBlockOut.IOfflineFlightSeatBlockOutRepository repository)
        {
            _repository = repository;
        }

        /// <summary>
        /// These pass straight through to the repository, with no check on the id.
        /// </summary>
        public async Task<List<OfflineFlightSeatBlockOutDTO>> GetAll() => await _repository.GetAll();

        public async Task<OfflineFlightSeatBlockOutDTO> GetById(long dealId) => await _repository.GetById(dealId);

        /// <summary>
        /// Only the deal name, source and destination are required; every other field goes through
        /// unchecked. The created or updated wording depends on whether the request's DealID is
        /// above zero.
        /// </summary>
        public async Task<OfflineFlightSeatBlockOutSaveResult> Save(OfflineFlightSeatBlockOutSaveRequest req)
        {
            if (req == null) return new OfflineFlightSeatBlockOutSaveResult { Success = false, Message = "Request is required." };
            if (string.IsNullOrWhiteSpace(req.DealName)) return new OfflineFlightSeatBlockOutSaveResult { Success = false, Message = "Deal name is required." };
            if (string.IsNullOrWhiteSpace(req.Source)) return new OfflineFlightSeatBlockOutSaveResult { Success = false, Message = "Source is required." };
            if (string.IsNullOrWhiteSpace(req.Destination)) return new OfflineFlightSeatBlockOutSaveResult { Success = false, Message = "Destination is required." };

            bool ok = await _repository.Save(req);
            return ok
                ? new OfflineFlightSeatBlockOutSaveResult { Success = true, DealID = req.DealID, Message = req.DealID > 0 ? "Deal updated." : "Deal created." }
                : new OfflineFlightSeatBlockOutSaveResult { Success = false, Message = "Save failed." };
        }

        public async Task<OfflineFlightSeatBlockOutSaveResult> Delete(long dealId)
        {
            // An id of zero or less is rejected without calling the repository. A positive id that
            // matches nothing gives a row count of zero and returns "Nothing deleted.".
            if (dealId <= 0) return new OfflineFlightSeatBlockOutSaveResult { Success = false, Message = "Invalid id." };
            int rows = await _repository.Delete(dealId);
            return rows > 0
                ? new OfflineFlightSeatBlockOutSaveResult { Success = true, DealID = dealId, Message = "Deleted." }
                : new OfflineFlightSeatBlockOutSaveResult { Success = false, Message = "Nothing deleted." };
        }

        public async Task<OfflineFlightSeatBlockOutSaveResult> Toggle(long dealId)
        {
            if (dealId <= 0) return new OfflineFlightSeatBlockOutSaveResult { Success = false, Message = "Invalid id." };
            // The deal's current IsActive is read first, and its negation is written, so an active
            // deal becomes inactive and the reverse. A missing deal stops here without any write.
            var current = await _repository.GetById(dealId);
            if (current == null) return new OfflineFlightSeatBlockOutSaveResult { Success = false, Message = "Not found." };
            int rows = await _repository.Toggle(dealId, !current.IsActive);
            return rows > 0
                ? new OfflineFlightSeatBlockOutSaveResult { Success = true, DealID = dealId, Message = "Status toggled." }
                : new OfflineFlightSeatBlockOutSaveResult { Success = false, Message = "Nothing toggled." };
        }
    }
}
