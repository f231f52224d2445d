/*
 * Manages mobile offers for staff through IIphoneOfferRepository: listing them (optionally only
 * active ones), reading one, saving, toggling and deleting. Each write method guards its input
 * first. It then maps the repository's bool or affected-row count to a MobileOfferSaveResult that
 * carries a message and, on success, the offer id.
 */
using Admin.DTO;
using Admin.Repository.IphoneOffers;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Admin.Services.IphoneOffers
{
    public class IphoneOfferService : IIphoneOfferService
    {
        private readonly IIphoneOfferRepository _repository;

        public IphoneOfferService(IIphoneOfferRepository repository)
        {
            _repository = repository;
        }

        /// <summary>
        /// onlyActive is passed to the repository unchanged, and the filtering happens there.
        /// </summary>
        public async Task<List<MobileOfferDTO>> GetAll(bool onlyActive)
        {
            return await _repository.GetAll(onlyActive);
        }

        public async Task<MobileOfferDTO> GetById(long offerId)
        {
            return await _repository.GetById(offerId);
        }

        /// <summary>
        /// A null request, a blank OfferName and a blank Description fail in that order, each
        /// before any repository call. Whitespace-only text counts as blank.
        /// </summary>
        public async Task<MobileOfferSaveResult> Save(MobileOfferSaveRequest req)
        {
            if (req == null)
                return new MobileOfferSaveResult { Success = false, Message = "Request is required." };
            if (string.IsNullOrWhiteSpace(req.OfferName))
                return new MobileOfferSaveResult { Success = false, Message = "Offer Name is required." };
            if (string.IsNullOrWhiteSpace(req.Description))
                return new MobileOfferSaveResult { Success = false, Message = "Description is required." };

            bool ok = await _repository.Save(req);
            // An OfferId above 0 in the request reports "Updated.", otherwise "Created.". A failed
            // save returns no id.
            return ok
                ? new MobileOfferSaveResult { Success = true, OfferId = req.OfferId, Message = req.OfferId > 0 ? "Updated." : "Created." }
                : new MobileOfferSaveResult { Success = false, Message = "Save failed." };
        }

        /// <summary>
        /// The repository flips the status. The service only checks that the id is positive and
        /// that at least one row changed.
        /// </summary>
        public async Task<MobileOfferSaveResult> Toggle(long offerId)
        {
            if (offerId <= 0)
                return new MobileOfferSaveResult { Success = false, Message = "Invalid id." };

            int affected = await _repository.Toggle(offerId);
            return affected > 0
                ? new MobileOfferSaveResult { Success = true, OfferId = offerId, Message = "Status toggled." }
                : new MobileOfferSaveResult { Success = false, Message = "Nothing toggled." };
        }

        /// <summary>
        /// Delete uses the same guard and row-count rule as Toggle: ids of 0 or less never reach
        /// the repository, and 0 affected rows is a failure.
        /// </summary>
        public async Task<MobileOfferSaveResult> Delete(long offerId)
        {
            if (offerId <= 0)
                return new MobileOfferSaveResult { Success = false, Message = "Invalid id." };

            int affected = await _repository.Delete(offerId);
            return affected > 0
                ? new MobileOfferSaveResult { Success = true, OfferId = offerId, Message = "Deleted." }
                : new MobileOfferSaveResult { Success = false, Message = "Nothing deleted." };
        }
    }
}
