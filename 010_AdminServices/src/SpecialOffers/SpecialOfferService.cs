/*
 * Lists, saves, toggles and deletes special offers through the injected repository. Before a save,
 * it only checks that the offer name for the request's language is present.
 */
using Admin.DTO;
using Admin.Repository.SpecialOffers;


namespace Admin.Services.SpecialOffers
{
    public class SpecialOfferService : ISpecialOfferService
    {
        private readonly ISpecialOfferRepository repo;

        public SpecialOfferService(ISpecialOfferRepository repository)
        {
            repo = repository;
        }

        public async Task<List<SpecialOfferDTO>> GetAll()
        {
            // The list is always requested with false; the repository decides what that flag
            // selects.
            return await repo.GetAll(false);
        }

        public async Task<SpecialOfferDTO?> GetById(long offerId)
        {
            return await repo.GetById(offerId);
        }

        public async Task<SpecialOfferSaveResult> Save(SpecialOfferSaveRequest req)
        {
            if (req == null)
            {
                return new SpecialOfferSaveResult { Success = false, Message = "Request is required." };
            }
            // A null culture counts as en, and surrounding spaces are trimmed, so " ar " becomes
            // ar.
            string culture = (req.Culture ?? "en").Trim();
            // Only en and ar are checked, and the match is case-sensitive. A culture of fr or EN
            // skips both name checks and goes straight to the save.
            if (culture == "en" && string.IsNullOrWhiteSpace(req.OfferName))
            {
                return new SpecialOfferSaveResult { Success = false, Message = "Offer Name is required." };
            }
            if (culture == "ar" && string.IsNullOrWhiteSpace(req.OfferNameArabic))
            {
                return new SpecialOfferSaveResult { Success = false, Message = "Offer Name (Arabic) is required." };
            }
            bool ok = await repo.Save(req);
            // The repository reports only a boolean, so the OfferId in the result is the request's
            // own, and a create returns that same value.
            return !ok
                ? new SpecialOfferSaveResult { Success = false, Message = "Save failed." }
                : new SpecialOfferSaveResult
                {
                    Success = true,
                    OfferId = req.OfferId,
                    Message = req.OfferId > 0 ? "Updated." : "Created."
                };
        }

        public async Task<SpecialOfferSaveResult> Toggle(long offerId)
        {
            if (offerId <= 0)
            {
                return new SpecialOfferSaveResult { Success = false, Message = "Invalid id." };
            }
            int rows = await repo.Toggle(offerId);
            // Zero affected rows, such as for an unknown offer, gives Nothing toggled; the new
            // state is not reported.
            return rows <= 0
                ? new SpecialOfferSaveResult { Success = false, Message = "Nothing toggled." }
                : new SpecialOfferSaveResult { Success = true, OfferId = offerId, Message = "Status toggled." };
        }

        public async Task<SpecialOfferSaveResult> Delete(long offerId)
        {
            if (offerId <= 0)
            {
                return new SpecialOfferSaveResult { Success = false, Message = "Invalid id." };
            }
            int rows = await repo.Delete(offerId);
            return rows <= 0
                ? new SpecialOfferSaveResult { Success = false, Message = "Nothing deleted." }
                : new SpecialOfferSaveResult { Success = true, OfferId = offerId, Message = "Deleted." };
        }
    }
}
