/*
 * Wraps markup repository calls so that exceptions never reach the caller. Each failure is logged
 * and turned into an empty list, null, false or a failed result with a message. Save checks the
 * API and branch first and may replace the request's branch with the user's own. It then reports
 * the repository's returned id and whether the save was an update or a new record.
 */
using Admin.DTO;
using Admin.Repository.AdditionalServiceMarkup;
using Microsoft.Extensions.Logging;

namespace Admin.Services.AdditionalServiceMarkup;

public class AdditionalServiceMarkupService : IAdditionalServiceMarkupService
{
    private readonly IAdditionalServiceMarkupRepository _repo;
    private readonly ILogger<AdditionalServiceMarkupService> _logger;

    public AdditionalServiceMarkupService(
        IAdditionalServiceMarkupRepository repository,
        ILogger<AdditionalServiceMarkupService> logger)
    {
        _repo = repository;
        _logger = logger;
    }

    public async Task<List<AdditionalServiceMarkupListRow>> GetList()
    {
        try
        {
            return await _repo.GetList();
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Additional service markup list failed");
            return new List<AdditionalServiceMarkupListRow>();
        }
    }

    public async Task<AdditionalServiceMarkupDetail?> GetById(long id)
    {
        try
        {
            return await _repo.GetById(id);
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "GetById failed for {Id}", id);
            return null;
        }
    }

    public async Task<MarkupSaveResult> Save(SaveAdditionalServiceMarkupRequest req, int? userIataBranchId, bool isSuperAdmin)
    {
        if (req.ApiID <= 0)
            return new MarkupSaveResult { Success = false, Message = "API is required" };
        // Non-super-admins with a positive branch id have the request's branch overwritten with
        // their own. This changes the caller's request object. Super admins keep the branch they
        // submitted.
        if (!isSuperAdmin && userIataBranchId.HasValue && userIataBranchId.Value > 0)
            req.IATABranchID = userIataBranchId.Value;
        // Checked after the override. A non-super-admin with no branch of their own must therefore
        // supply one.
        if (req.IATABranchID <= 0)
            return new MarkupSaveResult { Success = false, Message = "Branch is required" };

        try
        {
            var id = await _repo.Save(req);
            // A returned id of zero or less is treated as a failed save.
            if (id <= 0)
                return new MarkupSaveResult { Success = false, Message = "Save failed" };
            return new MarkupSaveResult
            {
                Success = true,
                DiscountId = (int)id,
                Message = req.AdditionalServiceMarkupID > 0 ? "Updated successfully" : "Saved successfully"
            };
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Save additional service markup failed");
            return new MarkupSaveResult { Success = false, Message = "Error occurred while saving" };
        }
    }

    public async Task<bool> ToggleActive(long id)
    {
        // The repository works out the new active state itself. Any positive row count counts as
        // success.
        try { return await _repo.ToggleActive(id) > 0; }
        catch (Exception ex) { _logger.LogError(ex, "Toggle failed for {Id}", id); return false; }
    }

    public async Task<bool> Delete(long id)
    {
        try { return await _repo.Delete(id) > 0; }
        catch (Exception ex) { _logger.LogError(ex, "Delete failed for {Id}", id); return false; }
    }
}
