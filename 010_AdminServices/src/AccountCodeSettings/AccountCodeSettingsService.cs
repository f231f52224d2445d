/*
 * Validates and saves account-code settings, toggles and deletes them, and catches every
 * repository exception. On failure it logs and returns an empty list, null, false or a failed
 * result. Save checks the account code, then applies the same branch override for
 * non-super-admins, then requires a branch and an agency. ToggleActive reads the current row first
 * and writes the opposite state. AccountCodeSaveResult carries the outcome back to the caller.
 */
using Admin.DTO;
using Admin.Repository.AccountCodeSettings;
using Microsoft.Extensions.Logging;

namespace Admin.Services.AccountCodeSettings;

public class AccountCodeSettingsService : IAccountCodeSettingsService
{
    private readonly IAccountCodeSettingsRepository _repo;
    private readonly ILogger<AccountCodeSettingsService> _logger;

    public AccountCodeSettingsService(
        IAccountCodeSettingsRepository repository,
        ILogger<AccountCodeSettingsService> logger)
    {
        _repo = repository;
        _logger = logger;
    }

    public async Task<List<AccountCodeSettingsRow>> GetAll()
    {
        try
        {
            return await _repo.GetAll();
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "AccountCodeSettings list failed");
            return new List<AccountCodeSettingsRow>();
        }
    }

    public async Task<AccountCodeSettingsRow?> GetById(long id)
    {
        try
        {
            return await _repo.GetById(id);
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "AccountCodeSettings GetById {Id} failed", id);
            return null;
        }
    }

    public async Task<AccountCodeSaveResult> Save(SaveAccountCodeSettingsRequest req, string userName, int? userIataBranchId, bool isSuperAdmin)
    {
        // This check runs before the branch override, so a blank code fails first whatever the
        // user's role.
        if (string.IsNullOrWhiteSpace(req.AccountCode))
            return new AccountCodeSaveResult { Success = false, Message = "Account Code is required" };
        // For non-super-admins with a positive branch id, the request's branch is replaced with
        // their own. This changes the caller's object.
        if (!isSuperAdmin && userIataBranchId.HasValue && userIataBranchId.Value > 0)
            req.IATABranchId = userIataBranchId.Value;
        if (req.IATABranchId <= 0)
            return new AccountCodeSaveResult { Success = false, Message = "Branch is required" };
        if (req.AgencyId <= 0)
            return new AccountCodeSaveResult { Success = false, Message = "Agency is required" };

        try
        {
            var id = await _repo.Save(req, userName);
            // A returned id of zero or less is reported as a failed save.
            if (id <= 0)
                return new AccountCodeSaveResult { Success = false, Message = "Save failed" };
            return new AccountCodeSaveResult
            {
                Success = true,
                Id = id,
                Message = req.AccountcodesettingsID > 0 ? "Updated successfully" : "Saved successfully"
            };
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "AccountCodeSettings save failed");
            return new AccountCodeSaveResult { Success = false, Message = "Error occurred while saving" };
        }
    }

    public async Task<bool> ToggleActive(long id)
    {
        try
        {
            // The current row is read so its IsActive flag can be inverted. A missing row returns
            // false without any write.
            var row = await _repo.GetById(id);
            if (row == null) return false;
            var affected = await _repo.ToggleActive(id, !row.IsActive);
            return affected > 0;
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Toggle failed for {Id}", id);
            return false;
        }
    }

    public async Task<bool> Delete(long id)
    {
        try
        {
            var affected = await _repo.Delete(id);
            return affected > 0;
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Delete failed for {Id}", id);
            return false;
        }
    }
}

/// <summary>
/// Id stays 0 on every failure path and is set only on success. Message carries the text for the
/// user.
/// </summary>
public class AccountCodeSaveResult
{
    public bool Success { get; set; }
    public long Id { get; set; }
    public string? Message { get; set; }
}
