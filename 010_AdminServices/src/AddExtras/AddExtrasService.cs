/*
 * Validates add-on extras and saves, reads or deletes them through the injected repository,
 * logging failed saves through the injected logger. Only Save wraps its repository call in a try
 * block; List, Get and Delete let repository exceptions reach the caller.
 */
using Admin.DTO;
using Admin.Repository.AddExtras;
using Microsoft.Extensions.Logging;

namespace Admin.Services.AddExtras;

public class AddExtrasService : IAddExtrasService
{
    private readonly IAddExtrasRepository _repository;
    private readonly ILogger<AddExtrasService> _logger;

    public AddExtrasService(IAddExtrasRepository repository, ILogger<AddExtrasService> logger)
    {
        _repository = repository;
        _logger = logger;
    }

    public async Task<List<AddExtrasDTO>> List()
    {
        return await _repository.ListAll();
    }

    public async Task<AddExtrasDTO?> Get(long id)
    {
        // An id of 0 or below returns null straight away, without asking the repository.
        if (id <= 0) return null;
        return await _repository.GetById(id);
    }

    public async Task<SupplementServiceSaveResult> Save(AddExtrasSaveRequest? req, long currentUserId)
    {
        if (req == null)
            return new SupplementServiceSaveResult { Success = false, Message = "Request is required." };

        // One name is enough: a blank ExtrasName with EnExtrasName "Breakfast" passes, and only
        // both blank fails.
        if (string.IsNullOrWhiteSpace(req.ExtrasName) && string.IsNullOrWhiteSpace(req.EnExtrasName))
            return new SupplementServiceSaveResult { Success = false, Message = "Extras name is required." };

        if (req.PropertyType <= 0)
            return new SupplementServiceSaveResult { Success = false, Message = "Property type is required." };

        // Zero is an accepted charge; only negative values such as -5 are refused.
        if (req.ServiceCharge < 0)
            return new SupplementServiceSaveResult { Success = false, Message = "Service charge must be non-negative." };

        try
        {
            // A returned id of 0 or below counts as failure. The returned id, not the request's
            // ExtrasId, goes into the result.
            long id = await _repository.Save(req);
            if (id <= 0)
                return new SupplementServiceSaveResult { Success = false, Message = "Save failed." };

            return new SupplementServiceSaveResult
            {
                Success = true,
                Id = id,
                Message = req.ExtrasId > 0 ? "Updated" : "Created"
            };
        }
        catch (Exception ex)
        {
            // The exception is logged as a warning, and the caller gets the same "Save failed."
            // message as for a zero id, with no exception detail.
            _logger.LogWarning(ex, "AddExtras Save failed");
            return new SupplementServiceSaveResult { Success = false, Message = "Save failed." };
        }
    }

    public async Task<SupplementServiceSaveResult> Delete(long id, long currentUserId)
    {
        if (id <= 0)
            return new SupplementServiceSaveResult { Success = false, Message = "Id is required." };

        int rows = await _repository.Delete(id);
        return rows > 0
            ? new SupplementServiceSaveResult { Success = true, Id = id, Message = "Deleted" }
            : new SupplementServiceSaveResult { Success = false, Message = "Delete failed." };
    }
}
