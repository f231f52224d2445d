/*
 * Puts required-field checks and error handling around a tax-region repository, so callers get an
 * empty list, null, false or a failed save result instead of an exception. Every write goes
 * through the repository's Save, along with the user name and an action word (Created, Updated,
 * Enabled or Disabled). ToggleActive reuses that write: it reads the current row and sends it back
 * with IsActive flipped. No state is kept between calls, and each method makes one or two
 * repository round trips.
 */
using Admin.DTO;
using Admin.Repository.TaxRegion;
using Microsoft.Extensions.Logging;

namespace Admin.Services.TaxRegion;

/// <summary>
/// List/get/save(create or update)/toggle/delete for the Tax Region master. Repository
/// failures are logged and turned into empty or failed results.
/// </summary>
public class TaxRegionService : ITaxRegionService
{
    private readonly ITaxRegionRepository _repository;
    private readonly ILogger<TaxRegionService> _logger;

    public TaxRegionService(ITaxRegionRepository repository, ILogger<TaxRegionService> logger)
    {
        _repository = repository;
        _logger = logger;
    }

    /// <summary>
    /// currentUserId is used only in the log message; the repository list is not filtered by user.
    /// </summary>
    public async Task<List<TaxRegionRow>> GetAll(long currentUserId)
    {
        try
        {
            return await _repository.GetAll();
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Tax region list failed for user {Uid}", currentUserId);
            // An empty list here looks the same to the caller as a table with no rows; only the
            // log shows the failure.
            return new List<TaxRegionRow>();
        }
    }

    public async Task<TaxRegionRow> GetById(int regionId)
    {
        try
        {
            return await _repository.GetById(regionId);
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Tax region GetById {Id} failed", regionId);
            // A missing region and a failed read both come back as null.
            return null;
        }
    }

    public async Task<TaxRegionSaveResult> Save(SaveTaxRegionRequest req, long currentUserId, string userName)
    {
        // The checks run in order and stop at the first failure, so a request missing both code
        // and name reports only the code.
        if (string.IsNullOrWhiteSpace(req.RegionCode))
        {
            return new TaxRegionSaveResult { Success = false, Message = "Region Code is required" };
        }
        if (string.IsNullOrWhiteSpace(req.RegionName))
        {
            return new TaxRegionSaveResult { Success = false, Message = "Region Name is required" };
        }
        if (string.IsNullOrWhiteSpace(req.Countries))
        {
            return new TaxRegionSaveResult { Success = false, Message = "Please add country" };
        }

        try
        {
            // A positive RegionId makes this an update. For example, RegionId 0 is sent with the
            // action word "Created" and RegionId 9 with "Updated".
            int rows = await _repository.Save(req, userName, req.RegionId > 0 ? "Updated" : "Created");
            // Id is copied from the request, not from the repository's return value, so a create
            // reports the RegionId that was sent, which is 0.
            return rows > 0
                ? new TaxRegionSaveResult { Success = true, Id = req.RegionId, Message = req.RegionId > 0 ? "Updated successfully" : "Saved successfully" }
                : new TaxRegionSaveResult { Success = false, Message = "Save failed" };
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Save tax region failed for user {Uid}", currentUserId);
            return new TaxRegionSaveResult { Success = false, Message = "Error occurred while saving" };
        }
    }

    /// <remarks>
    /// Toggles IsActive as a get-current-then-save round trip through the same repository
    /// Save that regular saves use.
    /// </remarks>
    public async Task<bool> ToggleActive(int regionId, long currentUserId, string userName)
    {
        try
        {
            var current = await _repository.GetById(regionId);
            if (current == null)
            {
                return false;
            }
            // Only code, name, countries and the flipped IsActive are carried over from the stored
            // row into the request that is saved.
            var req = new SaveTaxRegionRequest
            {
                RegionId = current.RegionId,
                RegionCode = current.RegionCode,
                RegionName = current.RegionName,
                Countries = current.Countries,
                IsActive = !current.IsActive
            };
            // The action word follows the new state. A region that is active now is saved with
            // IsActive false and the word "Disabled".
            int rows = await _repository.Save(req, userName, req.IsActive ? "Enabled" : "Disabled");
            return rows > 0;
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Toggle tax region {Id} failed", regionId);
            return false;
        }
    }

    public async Task<bool> Delete(int regionId, long currentUserId, string userName)
    {
        try
        {
            // Success means the repository reported at least one affected row; an id that is not
            // found gives 0 and so false.
            int rows = await _repository.Delete(regionId, userName);
            return rows > 0;
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Delete tax region {Id} failed for user {Uid}", regionId, currentUserId);
            return false;
        }
    }
}
