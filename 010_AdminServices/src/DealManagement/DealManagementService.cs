/*
 * Backs deal management for the admin area. It lists, reads, saves, toggles and deletes deal rows
 * through the deal repository, and adds only validation and branch scoping on top. Save first
 * checks the required airline and deal codes, then pins the branch of a user who is not a super
 * admin to their session branch, then checks branch, agency and API before writing. Failures are
 * logged and turned into empty lists, null, false or an unsuccessful DealSaveResult rather than
 * thrown.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Admin.DTO;
using Admin.Repository.DealManagement;
using Microsoft.Extensions.Logging;

namespace Admin.Services.DealManagement
{
    public class DealManagementService : IDealManagementService
    {
        private readonly IDealManagementRepository     _repository;
        private readonly ILogger<DealManagementService> _logger;

        public DealManagementService(
            IDealManagementRepository repository,
            ILogger<DealManagementService> logger)
        {
            _repository = repository;
            _logger     = logger;
        }

        public async Task<List<DealManagementRow>> GetAll(int? userIataBranchId, bool isTravelAgent)
        {
            try
            {
                // The repository returns every deal. Travel-agent scoping is applied below, in
                // memory.
                var list = await _repository.GetAll();

                // Travel agents: scope the listing to their own branch.
                // Super-admin / distributor: no further filtering.
                if (isTravelAgent && userIataBranchId.HasValue && userIataBranchId.Value > 0)
                {
                    list = list.Where(r => r.IATABranchId == userIataBranchId.Value).ToList();
                }

                return list;
            }
            catch (System.Exception ex)
            {
                _logger.LogError(ex, "Deal list failed");
                return new List<DealManagementRow>();
            }
        }

        /// <summary>
        /// Returns null after logging when the repository throws.
        /// </summary>
        public async Task<DealManagementRow> GetById(long id)
        {
            try
            {
                return await _repository.GetById(id);
            }
            catch (System.Exception ex)
            {
                _logger.LogError(ex, "Deal GetById {Id} failed", id);
                return null;
            }
        }

        public async Task<DealSaveResult> Save(SaveDealManagementRequest req, string userName, int? userIataBranchId, bool isSuperAdmin)
        {
            if (string.IsNullOrWhiteSpace(req.AirlineCode))
                return new DealSaveResult { Success = false, Message = "Airline Code is required" };
            if (string.IsNullOrWhiteSpace(req.DealCode))
                return new DealSaveResult { Success = false, Message = "Deal Code is required" };

            // Non-superadmin user: force-override branch from session, ignore any posted
            // IATABranchId so a direct POST can't escape branch scope.
            if (!isSuperAdmin && userIataBranchId.HasValue && userIataBranchId.Value > 0)
                req.IATABranchId = userIataBranchId.Value;

            // The session branch was copied in just above, so this check fails only for super
            // admins who chose no branch and for users whose session has no positive branch id.
            if (req.IATABranchId <= 0)
                return new DealSaveResult { Success = false, Message = "Branch is required" };
            if (req.AgencyId <= 0)
                return new DealSaveResult { Success = false, Message = "Agency is required" };
            if (req.APIID <= 0)
                return new DealSaveResult { Success = false, Message = "API is required" };

            try
            {
                // The repository returns the deal id. An id of zero or less is treated as a failed
                // write.
                var id = await _repository.Save(req, userName);
                if (id <= 0)
                    return new DealSaveResult { Success = false, Message = "Save failed" };

                // DealId on the request decides the message: a positive id means an existing deal
                // was updated. Id carries the id the repository returned.
                return new DealSaveResult
                {
                    Success = true,
                    Id      = id,
                    Message = req.DealId > 0 ? "Updated successfully" : "Saved successfully"
                };
            }
            catch (System.Exception ex)
            {
                _logger.LogError(ex, "Save deal failed");
                return new DealSaveResult { Success = false, Message = "Error occurred while saving" };
            }
        }

        public async Task<bool> ToggleActive(long id)
        {
            try
            {
                // Success means the repository reported at least one affected row. Delete below
                // follows the same rule.
                return await _repository.ToggleActive(id) > 0;
            }
            catch (System.Exception ex)
            {
                _logger.LogError(ex, "Toggle deal {Id} failed", id);
                return false;
            }
        }

        public async Task<bool> Delete(long id)
        {
            try
            {
                return await _repository.Delete(id) > 0;
            }
            catch (System.Exception ex)
            {
                _logger.LogError(ex, "Delete deal {Id} failed", id);
                return false;
            }
        }
    }

    /// <summary>
    /// Result envelope returned to the controller.
    /// </summary>
    public class DealSaveResult
    {
        public bool   Success   { get; set; }
        /// <summary>
        /// Holds the repository's deal id when Success is true, and stays 0 on any failure.
        /// </summary>
        public long   Id        { get; set; }
        public string Message   { get; set; }
    }
}
