/*
 * Validates advertised deal requests and saves or deletes them through the injected repository,
 * turning its replies into AdvertisementSaveResult values. Unlike the notification and offer
 * saves, this Save gets an id back from the repository and treats any value of 0 or below as
 * failure.
 */
using Admin.DTO;
using Admin.Repository.Advertisement;

namespace Admin.Services.Advertisement;

public class AdvertisementService : IAdvertisementService
{
    private readonly IAdvertisementRepository _repository;

    public AdvertisementService(IAdvertisementRepository repository)
    {
        _repository = repository;
    }

    public async Task<List<AdvertisementDTO>> GetAll()
    {
        return await _repository.GetAll();
    }

    public async Task<AdvertisementDTO?> GetById(int adId)
    {
        return await _repository.GetById(adId);
    }

    public async Task<AdvertisementSaveResult> Save(AdvertisementSaveRequest? req)
    {
        if (req == null)
            return new AdvertisementSaveResult { Success = false, Message = "Request is required." };
        if (string.IsNullOrWhiteSpace(req.AdvertiseTitle))
            return new AdvertisementSaveResult { Success = false, Message = "Deal Title is required." };
        // TransactionTypeId must be positive, so 0 is read as no deal type chosen.
        if (req.TransactionTypeId <= 0)
            return new AdvertisementSaveResult { Success = false, Message = "Deal Type is required." };

        long savedId = await _repository.Save(req);
        if (savedId <= 0)
            return new AdvertisementSaveResult { Success = false, Message = "Save failed." };

        // AdId comes from the id the repository returned, while the message still depends on the
        // request. A request with AdId 0 that is saved as id 41 reports "Created." with AdId 41.
        return new AdvertisementSaveResult
        {
            Success = true,
            AdId = savedId,
            Message = req.AdId > 0 ? "Updated." : "Created."
        };
    }

    public async Task<AdvertisementSaveResult> Delete(int adId)
    {
        if (adId <= 0)
            return new AdvertisementSaveResult { Success = false, Message = "Invalid id." };

        int rows = await _repository.Delete(adId);
        return rows > 0
            ? new AdvertisementSaveResult { Success = true, AdId = adId, Message = "Deleted." }
            : new AdvertisementSaveResult { Success = false, Message = "Nothing deleted." };
    }
}
