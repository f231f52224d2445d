/*
 * Runs the tax-configuration master through its repository and applies branch rules. Travel
 * agents' lists are pinned to their own branch, and saves by users who are not super admins are
 * forced onto their branch. A normal save and a toggle use the same repository Save. The
 * isToggleOnly flag tells them apart, and the toggle first reads the full row so it can send every
 * field back with only IsActive flipped. Errors are logged and returned as empty or failed
 * results.
 */
using Admin.DTO;
using Admin.Repository.TaxConfiguration;
using Microsoft.Extensions.Logging;

namespace Admin.Services.TaxConfiguration;

/// <summary>
/// List/get/save(create or update)/toggle/delete for the Tax Master. Repository failures
/// are logged and turned into empty or failed results.
/// </summary>
public class TaxConfigurationService : ITaxConfigurationService
{
    private readonly ITaxConfigurationRepository _repository;
    private readonly ILogger<TaxConfigurationService> _logger;

    public TaxConfigurationService(ITaxConfigurationRepository repository, ILogger<TaxConfigurationService> logger)
    {
        _repository = repository;
        _logger = logger;
    }

    /// <summary>
    /// All filters except the branch go to the repository as given; currentUserId is only logged.
    /// </summary>
    public async Task<List<TaxConfigurationRow>> GetList(int iataBranchId, int agencyId, int transactionTypeId, int subPropertyId, string country, long currentUserId, int? userIataBranchId, bool isTravelAgent)
    {
        try
        {
            // Travel agents can only see their own branch's configurations regardless of
            // what the caller asked for.
            if (isTravelAgent)
            {
                // A travel agent whose branch is null or 0 gets an empty list.
                if (!userIataBranchId.HasValue || userIataBranchId.Value <= 0)
                {
                    return new List<TaxConfigurationRow>();
                }
                iataBranchId = userIataBranchId.Value;
            }
            return await _repository.GetList(iataBranchId, agencyId, transactionTypeId, subPropertyId, country);
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Tax config list failed for user {Uid}", currentUserId);
            return new List<TaxConfigurationRow>();
        }
    }

    public async Task<TaxConfigurationRow> GetById(int taxId)
    {
        try
        {
            return await _repository.GetById(taxId);
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Tax config GetById {Id} failed", taxId);
            return null;
        }
    }

    public async Task<TaxSaveResult> Save(SaveTaxConfigurationRequest req, long currentUserId, string userName, int? userIataBranchId, bool isSuperAdmin)
    {
        // The property check runs before the branch override, so a missing property is reported
        // even for users whose branch would be filled in.
        if (req.TransactionTypeId <= 0)
        {
            return new TaxSaveResult { Success = false, Message = "Property is required" };
        }
        // The override writes into the caller's request. For example, a user on branch 7 who sends
        // IATABranchId 3 saves under 7, while a super admin keeps 3.
        if (!isSuperAdmin && userIataBranchId.HasValue && userIataBranchId.Value > 0)
        {
            req.IATABranchId = userIataBranchId.Value;
        }
        // After any override the branch must be positive, so a super admin, or a user with no
        // branch, has to supply one.
        if (req.IATABranchId <= 0)
        {
            return new TaxSaveResult { Success = false, Message = "Branch is required" };
        }
        // NetTax is a string and is only checked for being blank here, not parsed as a number.
        if (string.IsNullOrWhiteSpace(req.NetTax))
        {
            return new TaxSaveResult { Success = false, Message = "Tax rate is required" };
        }

        try
        {
            int rows = await _repository.Save(req, userName, isToggleOnly: false);
            // Id is the larger of the request's TaxId and the return value. An update with TaxId
            // 15 and a return of 1 gives 15; a create with TaxId 0 and a return of 42 gives 42.
            return rows > 0
                ? new TaxSaveResult { Success = true, Id = Math.Max(req.TaxId, rows), Message = req.TaxId > 0 ? "Updated successfully" : "Saved successfully" }
                : new TaxSaveResult { Success = false, Message = "Save failed" };
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Save tax config failed for user {Uid}", currentUserId);
            return new TaxSaveResult { Success = false, Message = "Error occurred while saving" };
        }
    }

    public async Task<bool> ToggleActive(int taxId, long currentUserId, string userName)
    {
        try
        {
            var current = await _repository.GetById(taxId);
            if (current == null)
            {
                return false;
            }
            // Every stored field is copied so the full save writes the row back unchanged except
            // for IsActive; a null NetTax is sent as "0".
            var req = new SaveTaxConfigurationRequest
            {
                TaxId = current.TaxId,
                IATABranchId = current.IATABranchId,
                AgencyId = current.AgencyId,
                TransactionTypeId = current.TransactionTypeId,
                SubPropertyId = current.SubPropertyId,
                Country = current.Country,
                NetTax = current.NetTax ?? "0",
                NetTaxIsPercentage = current.NetTaxIsPercentage,
                IsActive = !current.IsActive,
                IsGST = current.IsGST,
                IsVAT = current.IsVAT,
                StateId = current.StateId,
                IGST = current.IGST,
                IsIGSTType = current.IsIGSTType,
                CGST = current.CGST,
                IsCGSTType = current.IsCGSTType,
                SGST = current.SGST,
                IsSGSTType = current.IsSGSTType,
                ExtraTaxDesc = current.ExtraTaxDesc,
                ExtraTax = current.ExtraTax,
                IsExtraTaxType = current.IsExtraTaxType,
                BookingType = current.BookingType
            };
            // isToggleOnly is true here, telling the shared repository Save that this write came
            // from the toggle rather than a full edit.
            int rows = await _repository.Save(req, userName, isToggleOnly: true);
            return rows > 0;
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Toggle tax config {Id} failed", taxId);
            return false;
        }
    }

    /// <summary>
    /// Delete takes no user id or name, so the log entry records only the tax id.
    /// </summary>
    public async Task<bool> Delete(int taxId)
    {
        try
        {
            int rows = await _repository.Delete(taxId);
            return rows > 0;
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Delete tax config {Id} failed", taxId);
            return false;
        }
    }
}
