/*
 * Manages supplier markups, where one markup can cover several suppliers. It is stored as one row
 * per supplier code, and the rows are tied together by a shared UniqueId. Save splits the comma
 * list of suppliers and writes each code with that UniqueId. GetByUniqueId reads the rows back and
 * merges their supplier codes into the first row. Lists for travel agents and saves for users who
 * are not super admins are pinned to the user's own branch. Toggle and Delete act on a batch of
 * markup ids at once.
 */
using Admin.DTO;
using Admin.Repository.SupplierMarkup;
using Microsoft.Extensions.Logging;

namespace Admin.Services.SupplierMarkup;

/// <summary>
/// List/get/save/toggle/delete for supplier markups. Save results use the shared
/// <see cref="MarkupSaveResult"/> shape.
/// </summary>
public class SupplierMarkupService : ISupplierMarkupService
{
    private readonly ISupplierMarkupRepository _repository;
    private readonly ILogger<SupplierMarkupService> _logger;

    public SupplierMarkupService(ISupplierMarkupRepository repository, ILogger<SupplierMarkupService> logger)
    {
        _repository = repository;
        _logger = logger;
    }

    /// <summary>
    /// mode, agencyId, apiId, transactionTypeId and filterName go to the repository as given; only
    /// the branch can be overridden.
    /// </summary>
    public async Task<List<SupplierMarkupListRow>> GetList(int mode, long agencyId, int iataBranchId, int apiId, int transactionTypeId, string filterName, int? userIataBranchId, bool isTravelAgent)
    {
        try
        {
            // Travel agents can only ever see their own branch's markups.
            if (isTravelAgent && userIataBranchId.HasValue && userIataBranchId.Value > 0)
            {
                // A travel agent whose branch is null or 0 keeps the requested iataBranchId.
                iataBranchId = userIataBranchId.Value;
            }
            return await _repository.GetList(mode, agencyId, iataBranchId, apiId, transactionTypeId, filterName);
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Supplier markup list failed");
            return new List<SupplierMarkupListRow>();
        }
    }

    public async Task<SupplierMarkupDetail> GetByUniqueId(long markupId, string uniqueId)
    {
        try
        {
            // Both the markup id and the unique id go to the repository; an empty result is
            // reported as null.
            var rows = await _repository.GetByUniqueId(markupId, uniqueId);
            if (rows.Count == 0)
            {
                return null;
            }

            // The first row carries the scalars; its SupplierIncluded becomes the
            // de-duplicated comma-list of the suppliers of all returned rows.
            var first = rows[0];
            // A null SupplierIncluded counts as empty. Codes are trimmed, blanks dropped and exact
            // duplicates removed, so rows with "A,B" and "B, C" give A, B and C.
            var suppliers = rows
                .Select(r => r.SupplierIncluded ?? string.Empty)
                .SelectMany(s => s.Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries))
                .Distinct()
                .ToList();
            // The merged list is written into the first row, which is returned; the other rows are
            // dropped.
            first.SupplierIncluded = string.Join(",", suppliers);
            return first;
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Supplier markup GetByUniqueId failed");
            return null;
        }
    }

    public async Task<MarkupSaveResult> Save(SaveSupplierMarkupRequest req, string userName, int? userIataBranchId, bool isSuperAdmin)
    {
        // The checks stop at the first failure: property, then API, then supplier list, then
        // branch.
        if (req.TransactionTypeId <= 0)
        {
            return new MarkupSaveResult { Success = false, Message = "Property is required" };
        }
        if (req.APIID <= 0)
        {
            return new MarkupSaveResult { Success = false, Message = "API is required" };
        }
        // This catches only a blank string. A value such as " , ," passes here but splits into no
        // codes, and the later count check catches it.
        if (string.IsNullOrWhiteSpace(req.SupplierIncluded))
        {
            return new MarkupSaveResult { Success = false, Message = "At least one supplier is required" };
        }
        if (!isSuperAdmin && userIataBranchId.HasValue && userIataBranchId.Value > 0)
        {
            // Non-super-admin can only create markups for their own branch.
            req.IATABranchId = userIataBranchId.Value;
        }
        // The branch is checked after any override, so a super admin must supply a positive
        // IATABranchId.
        if (req.IATABranchId <= 0)
        {
            return new MarkupSaveResult { Success = false, Message = "Branch is required" };
        }

        try
        {
            // For example, "A, B,A" becomes [A, B], so each supplier is saved once.
            var supplierCodes = req.SupplierIncluded.Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries).Distinct().ToList();
            if (supplierCodes.Count == 0)
            {
                return new MarkupSaveResult { Success = false, Message = "At least one supplier is required" };
            }

            // A blank UniqueId gets a new GUID; a given one is trimmed. All rows of this save
            // share it, and GetByUniqueId uses it to group them again.
            string uniqueId = string.IsNullOrWhiteSpace(req.UniqueId) ? Guid.NewGuid().ToString() : req.UniqueId.Trim();

            // The existing MarkupID is only passed on when exactly one supplier is saved;
            // otherwise every row is saved with MarkupID 0 under the shared UniqueId.
            long lastId = 0;
            foreach (var supplierCode in supplierCodes)
            {
                // For example, MarkupID 12 with suppliers [A] updates 12, while MarkupID 12 with
                // [A, B] sends 0 for both A and B.
                long perRowMarkupId = (req.MarkupID > 0 && supplierCodes.Count == 1) ? req.MarkupID : 0;
                // Rows are written one call at a time in list order. A return of 0 or less for one
                // supplier is ignored as long as a later or earlier supplier returns a positive
                // id.
                long id = await _repository.SaveOne(req, supplierCode, uniqueId, perRowMarkupId, userName);
                if (id > 0)
                {
                    lastId = id;
                }
            }

            // lastId is the id of the last supplier row that saved, cast to int for DiscountId.
            // The message depends on the request's MarkupID, not on how many rows were written.
            return lastId > 0
                ? new MarkupSaveResult { Success = true, DiscountId = (int)lastId, Message = req.MarkupID > 0 ? "Updated successfully" : "Saved successfully" }
                : new MarkupSaveResult { Success = false, Message = "Save failed" };
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Save supplier markup failed");
            return new MarkupSaveResult { Success = false, Message = "Error occurred while saving" };
        }
    }

    public async Task<bool> Toggle(IEnumerable<long> markupIds)
    {
        try
        {
            // The ids go to the repository as one batch; any positive affected-row count counts as
            // success.
            int rows = await _repository.Toggle(markupIds);
            return rows > 0;
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Supplier markup toggle failed");
            return false;
        }
    }

    public async Task<bool> Delete(IEnumerable<long> markupIds)
    {
        try
        {
            // As with Toggle, one positive affected-row count for the whole batch counts as
            // success.
            int rows = await _repository.Delete(markupIds);
            return rows > 0;
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Supplier markup delete failed");
            return false;
        }
    }
}
