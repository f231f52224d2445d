/*
 * Manages special offers tied to a coupon code, passing reads and writes to the injected
 * repository. Save applies the same language-dependent name check as plain special offers. It then
 * requires a coupon code, a property and a terms and conditions string, and returns the first
 * missing item as its message. Toggle and Delete guard the id and treat an affected-row count of
 * zero or less as failure.
 */
using Admin.DTO;
using Admin.Repository.SpecialOffersWithCouponCode;


namespace Admin.Services.SpecialOffersWithCouponCode
{
    public class SpecialOfferWithCouponCodeService : ISpecialOfferWithCouponCodeService
    {
        private readonly ISpecialOfferWithCouponCodeRepository repo;

        public SpecialOfferWithCouponCodeService(ISpecialOfferWithCouponCodeRepository repository)
        {
            repo = repository;
        }

        public async Task<List<SpecialOfferWithCouponCodeDTO>> GetAll()
        {
            return await repo.GetAll();
        }

        public async Task<SpecialOfferWithCouponCodeDTO?> GetById(long offerId)
        {
            return await repo.GetById(offerId);
        }

        public async Task<SpecialOfferWithCouponCodeSaveResult> Save(SpecialOfferWithCouponCodeSaveRequest req, long currentUserId)
        {
            if (req == null)
            {
                return new SpecialOfferWithCouponCodeSaveResult { Success = false, Message = "Request is required." };
            }
            // Culture defaults to en when null and is trimmed; any value other than en or ar
            // bypasses both name checks.
            string culture = (req.Culture ?? "en").Trim();
            if (culture == "en" && string.IsNullOrWhiteSpace(req.OfferName))
            {
                return new SpecialOfferWithCouponCodeSaveResult { Success = false, Message = "Offer Name is required." };
            }
            if (culture == "ar" && string.IsNullOrWhiteSpace(req.OfferNameArabic))
            {
                return new SpecialOfferWithCouponCodeSaveResult { Success = false, Message = "Offer Name (Arabic) is required." };
            }
            // This is checked after the names, so a request missing both reports the name first.
            if (string.IsNullOrWhiteSpace(req.CouponCode))
            {
                return new SpecialOfferWithCouponCodeSaveResult { Success = false, Message = "Coupon Code is required." };
            }
            // A PropertyId of zero or less is treated as not chosen.
            if (req.PropertyId <= 0)
            {
                return new SpecialOfferWithCouponCodeSaveResult { Success = false, Message = "Property Type is required." };
            }
            // The terms string is only checked for being non-blank; its JSON shape is not parsed
            // here.
            if (string.IsNullOrWhiteSpace(req.TermsNconditionsJsonString))
            {
                return new SpecialOfferWithCouponCodeSaveResult { Success = false, Message = "Please fill up Terms and Conditions." };
            }

            // The repository returns an affected-row count rather than an id. The result therefore
            // echoes the request's OfferId and picks Updated or Created from it.
            int rows = await repo.Save(req);
            return rows <= 0
                ? new SpecialOfferWithCouponCodeSaveResult { Success = false, Message = "Save failed." }
                : new SpecialOfferWithCouponCodeSaveResult
                {
                    Success = true,
                    OfferId = req.OfferId,
                    Message = req.OfferId > 0 ? "Updated." : "Created."
                };
        }

        public async Task<SpecialOfferWithCouponCodeSaveResult> Toggle(long offerId, long currentUserId)
        {
            if (offerId <= 0)
            {
                return new SpecialOfferWithCouponCodeSaveResult { Success = false, Message = "Invalid id." };
            }
            // Ids of zero or less are refused before the repository is called, and zero affected
            // rows reads as Nothing toggled.
            int rows = await repo.Toggle(offerId);
            return rows <= 0
                ? new SpecialOfferWithCouponCodeSaveResult { Success = false, Message = "Nothing toggled." }
                : new SpecialOfferWithCouponCodeSaveResult { Success = true, OfferId = offerId, Message = "Status toggled." };
        }

        public async Task<SpecialOfferWithCouponCodeSaveResult> Delete(long offerId, long currentUserId)
        {
            if (offerId <= 0)
            {
                return new SpecialOfferWithCouponCodeSaveResult { Success = false, Message = "Invalid id." };
            }
            // Same rule as Toggle: a positive id is required, and zero affected rows is a failure.
            int rows = await repo.Delete(offerId);
            return rows <= 0
                ? new SpecialOfferWithCouponCodeSaveResult { Success = false, Message = "Nothing deleted." }
                : new SpecialOfferWithCouponCodeSaveResult { Success = true, OfferId = offerId, Message = "Deleted." };
        }
    }
}
