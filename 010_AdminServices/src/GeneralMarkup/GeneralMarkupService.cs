/*
 * Lists, fetches, saves, toggles and deletes general markups. Every repository failure is logged
 * and returned as an empty list, null, false or a failed MarkupSaveResult instead of an exception.
 * GetList narrows the branch for travel agents before querying and can then trim rows to a
 * caller-supplied agency set. Save validates the request and scopes the branch in the same way as
 * the other markup services.
 */
using Admin.DTO;
using Admin.Repository.GeneralMarkup;
using Microsoft.Extensions.Logging;

namespace Admin.Services.GeneralMarkup;

public class GeneralMarkupService(
    IGeneralMarkupRepository repository,
    ILogger<GeneralMarkupService> logger) : IGeneralMarkupService
{
    public async Task<List<GeneralMarkupListRow>> GetList(
        int mode, int iataBranchId, int agencyId, int apiId, int transactionTypeId,
        string? filterName, int? userIataBranchId, bool isTravelAgent, int companyId,
        IReadOnlyList<int>? agencyFilter = null)
    {
        try
        {
            // Travel agents with a positive branch id are forced onto their own branch, regardless
            // of the requested iataBranchId. Other roles keep the requested value.
            if (isTravelAgent && userIataBranchId is > 0)
                iataBranchId = userIataBranchId.Value;

            // The repository takes agencyId before iataBranchId, which is the reverse of this
            // method's own parameter order.
            var list = await repository.GetList(
                mode, agencyId, iataBranchId, apiId, transactionTypeId, filterName, companyId);

            // Admin-level global rows (AgencyID=0) always pass through.
            if (agencyFilter is { Count: > 0 })
            {
                // A null or empty agency filter skips this step and returns every row the
                // repository gave. For example, a filter of {5, 9} keeps rows with AgencyId 0, 5
                // or 9 and drops AgencyId 7.
                var allowed = new HashSet<int>(agencyFilter);
                list = list
                    .Where(r => r.AgencyId == 0 || allowed.Contains((int)r.AgencyId))
                    .ToList();
            }

            return list;
        }
        catch (Exception ex)
        {
            logger.LogError(ex, "General markup list failed");
            return new List<GeneralMarkupListRow>();
        }
    }

    public async Task<GeneralMarkupDetail?> GetById(long markupId)
    {
        try { return await repository.GetById(markupId); }
        catch (Exception ex) { logger.LogError(ex, "GetById failed for {Id}", markupId); return null; }
    }

    public async Task<MarkupSaveResult> Save(
        SaveGeneralMarkupRequest req, string? userName, int? userIataBranchId, bool isSuperAdmin)
    {
        // The checks run in a fixed order, so a request missing both property and API reports only
        // "Property is required".
        if (req.TransactionTypeId <= 0)
            return new MarkupSaveResult { Success = false, Message = "Property is required" };
        if (req.APIId <= 0)
            return new MarkupSaveResult { Success = false, Message = "API is required" };

        if (!isSuperAdmin && userIataBranchId is > 0)
            req.IATABranchId = userIataBranchId.Value;

        if (req.IATABranchId <= 0)
            return new MarkupSaveResult { Success = false, Message = "Branch is required" };

        try
        {
            var id = await repository.Save(req, userName);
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
            logger.LogError(ex, "Save general markup failed");
            return new MarkupSaveResult { Success = false, Message = "Error occurred while saving" };
        }
    }

    public async Task<bool> ToggleActive(long markupId)
    {
        try
        {
            // Read current state, then flip — repository's ToggleActive takes
            // the target state, not a toggle verb.
            var row = await repository.GetById(markupId);
            if (row is null) return false;
            // A missing row returns false before any write. Otherwise the opposite of the stored
            // IsActive is sent, so an active markup becomes inactive.
            var rows = await repository.ToggleActive(markupId, !row.IsActive);
            return rows > 0;
        }
        catch (Exception ex) { logger.LogError(ex, "Toggle failed for {Id}", markupId); return false; }
    }

    public async Task<bool> Delete(long markupId)
    {
        try { return await repository.Delete(markupId) > 0; }
        catch (Exception ex) { logger.LogError(ex, "Delete failed for {Id}", markupId); return false; }
    }
}
