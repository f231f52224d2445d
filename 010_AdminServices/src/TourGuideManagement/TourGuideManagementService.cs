/*
 * Handles tour guide records by checking save requests, forwarding to the repository, and
 * converting exceptions into logged failures. Lists return empty and lookups return null on error,
 * while toggle and delete report false, so callers only see outcome values. Saves require six text
 * fields, set new guides active, and put the repository's new id in the result.
 */
using Microsoft.Extensions.Logging;
using Admin.DTO;
using Admin.Repository.TourGuideManagement;

namespace Admin.Services.TourGuideManagement;

public class TourGuideManagementService : ITourGuideManagementService
{
    private readonly ITourGuideManagementRepository _repository;
    private readonly ILogger<TourGuideManagementService> _logger;

    public TourGuideManagementService(
        ITourGuideManagementRepository repository,
        ILogger<TourGuideManagementService> logger)
    {
        _repository = repository;
        _logger     = logger;
    }

    public async Task<List<TourGuideManagementDTO>> GetList(bool onlyActive, long currentUserId)
    {
        // Only onlyActive reaches the repository; an exception is logged and becomes an empty
        // list.
        try { return await _repository.GetList(onlyActive); }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Tour guide list failed");
            return new List<TourGuideManagementDTO>();
        }
    }

    public async Task<TourGuideManagementDTO?> GetById(long id, long currentUserId)
    {
        // Null means either that the repository returned null or that a failure for this id was
        // logged.
        try { return await _repository.GetById(id); }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Tour guide getById failed for {Id}", id);
            return null;
        }
    }

    public async Task<TourGuideManagementSaveResult> Save(SaveTourGuideManagementRequest req, long currentUserId)
    {
        // A null request is rejected before any field is read, so the checks below cannot throw on
        // req.
        if (req is null)
            return new TourGuideManagementSaveResult { Success = false, Message = "Request is required." };

        // Fields are checked in this order and only the first blank one is reported;
        // whitespace-only counts as blank.
        if (string.IsNullOrWhiteSpace(req.TourGuideContractName))
            return new TourGuideManagementSaveResult { Success = false, Message = "Contract name is required." };
        if (string.IsNullOrWhiteSpace(req.TourGuideName))
            return new TourGuideManagementSaveResult { Success = false, Message = "Name is required." };
        if (string.IsNullOrWhiteSpace(req.TourGuideDetails))
            return new TourGuideManagementSaveResult { Success = false, Message = "Contact details are required." };
        if (string.IsNullOrWhiteSpace(req.TourGuideEmail))
            return new TourGuideManagementSaveResult { Success = false, Message = "Email is required." };
        if (string.IsNullOrWhiteSpace(req.TourGuidePhoneNo))
            return new TourGuideManagementSaveResult { Success = false, Message = "Phone number is required." };
        if (string.IsNullOrWhiteSpace(req.TourGuideLanguagesKnown))
            return new TourGuideManagementSaveResult { Success = false, Message = "Languages known is required." };

        // A zero id marks a new guide, which is always saved active; updates keep the caller's
        // IsActive.
        if (req.TourGuideMasterId == 0) req.IsActive = true;

        try
        {
            long newId = await _repository.Save(req);
            // Success needs an id above zero; the message comes from the id in the request, e.g. 0
            // gives Saved and 15 gives Updated.
            return newId > 0
                ? new TourGuideManagementSaveResult
                {
                    Success           = true,
                    TourGuideMasterId = newId,
                    Message           = req.TourGuideMasterId > 0 ? "Updated" : "Saved"
                }
                : new TourGuideManagementSaveResult { Success = false, Message = "Save failed" };
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Save tour guide failed");
            return new TourGuideManagementSaveResult { Success = false, Message = "Error occurred while saving" };
        }
    }

    public async Task<bool> Toggle(long id, long currentUserId)
    {
        // Disable-only call to the repository's Delete; true when it returns more than zero.
        try { return await _repository.Delete(id, disableOnly: true) > 0; }
        catch (Exception ex) { _logger.LogError(ex, "Toggle tour guide failed for {Id}", id); return false; }
    }

    public async Task<bool> Delete(long id, long currentUserId)
    {
        try { return await _repository.Delete(id, disableOnly: false) > 0; }
        catch (Exception ex) { _logger.LogError(ex, "Delete tour guide failed for {Id}", id); return false; }
    }
}
