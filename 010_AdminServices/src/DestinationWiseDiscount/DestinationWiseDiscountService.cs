/*
 * Service for destination-wise discounts that follows the same pattern as the markup services.
 * Repository failures are logged and returned as an empty list, null, false or a failed
 * DiscountSaveResult. GetList scopes the branch for travel agents, queries the repository, then
 * filters in memory by currency first and by agency second. Save checks name, property, API and
 * branch in that order and pins the branch for non-super-admins. Delete uses the repository's soft
 * delete.
 */
using Admin.DTO;
using Admin.Repository.DestinationWiseDiscount;
using Microsoft.Extensions.Logging;

namespace Admin.Services.DestinationWiseDiscount;

public class DestinationWiseDiscountService(
    IDestinationWiseDiscountRepository repository,
    ILogger<DestinationWiseDiscountService> logger) : IDestinationWiseDiscountService
{
    public async Task<List<DestinationWiseDiscountListRow>> GetList(
        int mode, int iataBranchId, int agencyId, int apiId, int transactionTypeId,
        string? filterName, int? userIataBranchId, bool isTravelAgent,
        string? currencyFilter = null,
        IReadOnlyList<int>? agencyFilter = null)
    {
        try
        {
            if (isTravelAgent && userIataBranchId is > 0)
                iataBranchId = userIataBranchId.Value;

            var list = await repository.GetList(mode, agencyId, iataBranchId, apiId, transactionTypeId, filterName);

            // Currency matching ignores case, so a filter of "usd" keeps rows coded "USD". A null,
            // empty or whitespace filter keeps every currency.
            if (!string.IsNullOrWhiteSpace(currencyFilter))
                list = list.Where(r => string.Equals(r.CurrencyCode, currencyFilter, StringComparison.OrdinalIgnoreCase)).ToList();

            if (agencyFilter is { Count: > 0 })
            {
                // Keep agency-specific rows the caller can see, plus admin-level
                // rows (AgencyID = 0) which apply to every agency.
                var allowed = new HashSet<int>(agencyFilter);
                list = list.Where(r => r.AgencyId == 0 || allowed.Contains(r.AgencyId)).ToList();
            }

            return list;
        }
        catch (Exception ex)
        {
            logger.LogError(ex, "Destination discount list failed");
            return new List<DestinationWiseDiscountListRow>();
        }
    }

    public async Task<DestinationWiseDiscountDetail?> GetById(int discountId)
    {
        try { return await repository.GetById(discountId); }
        catch (Exception ex) { logger.LogError(ex, "GetById failed for {Id}", discountId); return null; }
    }

    public async Task<DiscountSaveResult> Save(
        SaveDestinationWiseDiscountRequest req, string? userName, int? userIataBranchId, bool isSuperAdmin,
        bool nameOptional = false)
    {
        // Callers can pass nameOptional to allow a blank name. By default, a null, empty or
        // whitespace name is rejected before any other check runs.
        if (!nameOptional && string.IsNullOrWhiteSpace(req.Name))
            return new DiscountSaveResult { Success = false, Message = "Name is required" };

        if (req.TransactionTypeId <= 0)
            return new DiscountSaveResult { Success = false, Message = "Property is required" };
        if (req.APIId <= 0)
            return new DiscountSaveResult { Success = false, Message = "API is required" };

        // A positive user branch overrides the request for anyone who is not a super admin, and
        // the branch check below then sees the overridden value.
        if (!isSuperAdmin && userIataBranchId is > 0)
            req.IATABranchId = userIataBranchId.Value;

        if (req.IATABranchId <= 0)
            return new DiscountSaveResult { Success = false, Message = "Branch is required" };

        try
        {
            var id = await repository.Save(req, userName);
            if (id <= 0) return new DiscountSaveResult { Success = false, Message = "Save failed" };
            // The message depends on the incoming DiscountId: 0 means a new record and gives
            // "Saved successfully", while a positive id means an update.
            return new DiscountSaveResult
            {
                Success = true,
                DiscountId = id,
                Message = req.DiscountId > 0 ? "Updated successfully" : "Saved successfully"
            };
        }
        catch (Exception ex)
        {
            logger.LogError(ex, "Save destination discount failed");
            return new DiscountSaveResult { Success = false, Message = "Error occurred while saving" };
        }
    }

    public async Task<bool> ToggleActive(int discountId)
    {
        try { return await repository.ToggleActive(discountId) > 0; }
        catch (Exception ex)
        {
            logger.LogError(ex, "Toggle discount {Id} failed", discountId);
            return false;
        }
    }

    public async Task<bool> Delete(int discountId)
    {
        try { return await repository.SoftDelete(discountId) > 0; }
        catch (Exception ex)
        {
            logger.LogError(ex, "Delete discount {Id} failed", discountId);
            return false;
        }
    }
}

/// <summary>
/// Outcome of Save. DiscountId holds the repository's id on success and stays 0 on every failure
/// path, while Message always carries the text for the outcome.
/// </summary>
public class DiscountSaveResult
{
    public bool Success { get; set; }
    public int DiscountId { get; set; }
    public string Message { get; set; } = "";
}
