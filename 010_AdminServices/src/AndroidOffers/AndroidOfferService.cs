/*
 * Validates mobile offer requests and passes them, along with toggle and delete calls, to the
 * injected offer repository, reporting each write as a MobileOfferSaveResult. Every write follows
 * one pattern: reject bad input up front, call the repository once, then map its boolean or row
 * count to Success and a message.
 */
using Admin.DTO;
using Admin.Repository.AndroidOffers;

namespace Admin.Services.AndroidOffers;

public class AndroidOfferService : IAndroidOfferService
{
    private readonly IAndroidOfferRepository _repository;

    public AndroidOfferService(IAndroidOfferRepository repository)
    {
        _repository = repository;
    }

    public async Task<List<MobileOfferDTO>> GetAll(bool onlyActive)
    {
        return await _repository.GetAll(onlyActive);
    }

    public async Task<MobileOfferDTO?> GetById(long offerId)
    {
        return await _repository.GetById(offerId);
    }

    /// <summary>
    /// A null request, a blank OfferName or a blank Description each return a failure before the
    /// repository is called, and whitespace-only text counts as blank.
    /// </summary>
    public async Task<MobileOfferSaveResult> Save(MobileOfferSaveRequest? req)
    {
        if (req == null)
            return new MobileOfferSaveResult { Success = false, Message = "Request is required." };
        if (string.IsNullOrWhiteSpace(req.OfferName))
            return new MobileOfferSaveResult { Success = false, Message = "Offer Name is required." };
        if (string.IsNullOrWhiteSpace(req.Description))
            return new MobileOfferSaveResult { Success = false, Message = "Description is required." };

        bool ok = await _repository.Save(req);
        if (!ok)
            return new MobileOfferSaveResult { Success = false, Message = "Save failed." };
        // OfferId is echoed from the request, so an offer with id 12 gives "Updated.", while 0
        // gives "Created." with id 0.
        return new MobileOfferSaveResult
        {
            Success = true,
            OfferId = req.OfferId,
            Message = req.OfferId > 0 ? "Updated." : "Created."
        };
    }

    public async Task<MobileOfferSaveResult> Toggle(long offerId)
    {
        // Ids of 0 or below never reach the repository.
        if (offerId <= 0)
            return new MobileOfferSaveResult { Success = false, Message = "Invalid id." };

        // Success means at least one row changed. A count of 0 yields "Nothing toggled." with no
        // id.
        int rows = await _repository.Toggle(offerId);
        return rows > 0
            ? new MobileOfferSaveResult { Success = true, OfferId = offerId, Message = "Status toggled." }
            : new MobileOfferSaveResult { Success = false, Message = "Nothing toggled." };
    }

    public async Task<MobileOfferSaveResult> Delete(long offerId)
    {
        if (offerId <= 0)
            return new MobileOfferSaveResult { Success = false, Message = "Invalid id." };

        int rows = await _repository.Delete(offerId);
        return rows > 0
            ? new MobileOfferSaveResult { Success = true, OfferId = offerId, Message = "Deleted." }
            : new MobileOfferSaveResult { Success = false, Message = "Nothing deleted." };
    }
}
