/*
 * Wraps the loyalty-points scheme repository with branch scoping, defaults and error handling.
 * Lists for travel agents are pinned to their branch and show current schemes when neither current
 * nor previous is asked for. Saves by users who are not super admins are forced onto their own
 * branch before the required fields are checked. Disable and Delete both call the repository's
 * DeleteOrDisable and differ only in its flag. No user name or id reaches the repository or the
 * logs.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Admin.DTO;
using Admin.Repository.LoyaltyPoints;
using Microsoft.Extensions.Logging;

namespace Admin.Services.LoyaltyPoints
{
    /// <summary>
    /// List/get/save(create or update)/disable/delete for Loyalty Points schemes.
    /// Repository failures are logged and turned into empty or failed results.
    /// </summary>
    public class LoyaltyPointsService : ILoyaltyPointsService
    {
        private readonly ILoyaltyPointsRepository _repository;
        private readonly ILogger<LoyaltyPointsService> _logger;

        public LoyaltyPointsService(ILoyaltyPointsRepository repository, ILogger<LoyaltyPointsService> logger)
        {
            _repository = repository;
            _logger = logger;
        }

        public async Task<List<LoyaltyPointsRow>> GetList(int iataBranchId, int agencyId, int transactionTypeId, bool showCurrent, bool showPrevious, int loyaltyType, int? userIataBranchId, bool isTravelAgent)
        {
            try
            {
                // Travel agents only ever see their own branch's scheme list.
                if (isTravelAgent && userIataBranchId.HasValue && userIataBranchId.Value > 0)
                {
                    // This happens only for a positive user branch; otherwise the requested
                    // iataBranchId stands.
                    iataBranchId = userIataBranchId.Value;
                }
                // Default to current when neither is requested.
                if (!showCurrent && !showPrevious)
                {
                    // For example, false and false become current only, while true and true go
                    // through unchanged and ask for both.
                    showCurrent = true;
                }
                return await _repository.GetList(iataBranchId, agencyId, transactionTypeId, showCurrent, showPrevious, loyaltyType);
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Loyalty points list failed");
                return new List<LoyaltyPointsRow>();
            }
        }

        public async Task<LoyaltyPointsRow> GetById(long id)
        {
            try
            {
                return await _repository.GetById(id);
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Loyalty GetById {Id} failed", id);
                return null;
            }
        }

        /// <summary>
        /// Unlike the other services here, the branch is checked before the property, so a request
        /// missing both reports the branch.
        /// </summary>
        public async Task<LoyaltySaveResult> Save(SaveLoyaltyPointsRequest req, int? userIataBranchId, bool isSuperAdmin)
        {
            // Non-super-admin cannot override their branch.
            if (!isSuperAdmin && userIataBranchId.HasValue && userIataBranchId.Value > 0)
            {
                // The override writes into the caller's request, so the forced branch is still set
                // after Save returns.
                req.IATABranchId = userIataBranchId.Value;
            }
            if (req.IATABranchId <= 0)
            {
                return new LoyaltySaveResult { Success = false, Message = "Branch is required" };
            }
            if (req.TransactionTypeId <= 0)
            {
                return new LoyaltySaveResult { Success = false, Message = "Property is required" };
            }

            try
            {
                // The repository receives only the request and returns the saved id; a positive
                // value is success and becomes Id.
                long id = await _repository.Save(req);
                return id > 0
                    ? new LoyaltySaveResult
                    {
                        Success = true,
                        Id      = id,
                        Message = req.LoyaltyId > 0 ? "Updated successfully" : "Saved successfully",
                    }
                    : new LoyaltySaveResult { Success = false, Message = "Save failed" };
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Save loyalty failed");
                return new LoyaltySaveResult { Success = false, Message = "Error occurred while saving" };
            }
        }

        public async Task<bool> Disable(long id)
        {
            try
            {
                // disable true asks the shared repository method to disable the scheme rather than
                // remove it; success needs at least one affected row.
                int rows = await _repository.DeleteOrDisable(id, disable: true);
                return rows > 0;
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Disable loyalty {Id} failed", id);
                return false;
            }
        }

        public async Task<bool> Delete(long id)
        {
            try
            {
                // disable false selects deletion in the same repository call that Disable uses.
                int rows = await _repository.DeleteOrDisable(id, disable: false);
                return rows > 0;
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Delete loyalty {Id} failed", id);
                return false;
            }
        }
    }
}
