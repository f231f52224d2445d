/*
 * Wraps the hotel cancellation-policy markup repository so that failures are logged and returned
 * as neutral results rather than thrown. Listing returns an empty list on error, and fetching
 * returns null. Save validates the request, pins the branch for non-super-admins, and maps the
 * repository's id to a MarkupSaveResult. Toggle and delete succeed only when the repository
 * reports at least one affected row.
 */
using Admin.DTO;
using Admin.Repository.HotelCancellationPolicyMarkup;
using Microsoft.Extensions.Logging;

namespace Admin.Services.HotelCancellationPolicyMarkup;

public class HotelCancellationPolicyMarkupService(
    IHotelCancellationPolicyMarkupRepository repository,
    ILogger<HotelCancellationPolicyMarkupService> logger) : IHotelCancellationPolicyMarkupService
{
    public async Task<List<HotelCancellationPolicyMarkupListRow>> GetList()
    {
        try { return await repository.GetList(); }
        catch (Exception ex)
        {
            logger.LogError(ex, "Hotel cancellation policy markup list failed");
            return new List<HotelCancellationPolicyMarkupListRow>();
        }
    }

    public async Task<HotelCancellationPolicyMarkupDetail?> GetById(long markupId)
    {
        try { return await repository.GetById(markupId); }
        catch (Exception ex) { logger.LogError(ex, "GetById failed for {Id}", markupId); return null; }
    }

    public async Task<MarkupSaveResult> Save(
        SaveHotelCancellationPolicyMarkupRequest req, string? userName, int? userIataBranchId, bool isSuperAdmin)
    {
        if (req.ApiId <= 0)
            return new MarkupSaveResult { Success = false, Message = "API is required" };

        // A non-super-admin with a positive branch id always saves under their own branch,
        // whatever the request carried. A null or zero user branch leaves the request value as it
        // is, so the next check can still reject it.
        if (!isSuperAdmin && userIataBranchId is > 0)
            req.BranchId = userIataBranchId.Value;

        if (req.BranchId <= 0)
            return new MarkupSaveResult { Success = false, Message = "Branch is required" };

        try
        {
            var id = await repository.Save(req, userName);
            // The repository returns the row id, and zero or negative means nothing was written.
            // The success message depends on the incoming MarkupId, so MarkupId 15 gives "Updated
            // successfully" and 0 gives "Saved successfully".
            if (id <= 0) return new MarkupSaveResult { Success = false, Message = "Save failed" };
            return new MarkupSaveResult
            {
                Success = true,
                DiscountId = (int)id,
                Message = req.MarkupId > 0 ? "Updated successfully" : "Saved successfully"
            };
        }
        catch (Exception ex)
        {
            logger.LogError(ex, "Save hotel cancellation policy markup failed");
            return new MarkupSaveResult { Success = false, Message = "Error occurred while saving" };
        }
    }

    public async Task<bool> ToggleActive(long markupId)
    {
        try { return await repository.ToggleActive(markupId) > 0; }
        catch (Exception ex) { logger.LogError(ex, "Toggle failed for {Id}", markupId); return false; }
    }

    public async Task<bool> Delete(long markupId)
    {
        try { return await repository.Delete(markupId) > 0; }
        catch (Exception ex) { logger.LogError(ex, "Delete failed for {Id}", markupId); return false; }
    }
}
