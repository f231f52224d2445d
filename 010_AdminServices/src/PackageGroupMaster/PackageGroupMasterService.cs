/*
 * Wraps package group repository calls so that every exception is logged and turned into an empty
 * list, null, false or a failed result instead of reaching the caller. Save validates the request,
 * marks new groups active, then turns the repository's count into a PackageGroupMasterSaveResult
 * with a message. Toggle and Delete both go through the repository's Delete and are told apart
 * only by its boolean flag.
 */
using Admin.DTO;
using Admin.Repository.PackageGroupMaster;
using Microsoft.Extensions.Logging;

namespace Admin.Services.PackageGroupMaster
{
    public class PackageGroupMasterService : IPackageGroupMasterService
    {
        private readonly IPackageGroupMasterRepository _repository;
        private readonly ILogger<PackageGroupMasterService> _logger;

        public PackageGroupMasterService(IPackageGroupMasterRepository repository, ILogger<PackageGroupMasterService> logger)
        {
            _repository = repository;
            _logger = logger;
        }

        public async Task<List<PackageGroupMasterDTO>> GetList(bool onlyActive, long currentUserId)
        {
            try
            {
                return await _repository.GetList(onlyActive);
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Package group list failed");
                // Because failures come back as an empty list, a caller cannot tell an error from
                // a list with no groups; only the log shows the difference.
                return new List<PackageGroupMasterDTO>();
            }
        }

        public async Task<PackageGroupMasterDTO?> GetById(long id, long currentUserId)
        {
            try
            {
                return await _repository.GetById(id);
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Package group getById failed for {Id}", id);
                // Null here means either that no group came back or that the lookup threw.
                return null;
            }
        }

        public async Task<PackageGroupMasterSaveResult> Save(SavePackageGroupMasterRequest req, long currentUserId)
        {
            if (req == null)
            {
                return new PackageGroupMasterSaveResult { Success = false, Message = "Request is required." };
            }

            if (string.IsNullOrWhiteSpace(req.PackageGroupName))
            {
                return new PackageGroupMasterSaveResult { Success = false, Message = "Package group name is required." };
            }

            // An id of 0 marks a new group, which is always saved as active whatever the request
            // said; existing groups keep the IsActive value that was sent.
            if (req.IPackageGroupMasterId == 0)
            {
                req.IsActive = true;
            }

            try
            {
                var result = await _repository.Save(req);
                // A count of zero or below from the repository is treated as failure.
                if (result <= 0)
                {
                    return new PackageGroupMasterSaveResult { Success = false, Message = "Save failed" };
                }

                // The message comes from the request id: 0 gives "Saved" and any positive id gives
                // "Updated".
                return new PackageGroupMasterSaveResult
                {
                    Success = true,
                    IPackageGroupMasterId = req.IPackageGroupMasterId,
                    Message = req.IPackageGroupMasterId > 0 ? "Updated" : "Saved",
                };
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Save package group failed");
                return new PackageGroupMasterSaveResult { Success = false, Message = "Error occurred while saving" };
            }
        }

        public async Task<bool> Toggle(long id, long currentUserId)
        {
            try
            {
                var rows = await _repository.Delete(id, true);
                // Success needs at least one affected row; 0 rows returns false, the same as an
                // exception does.
                return rows > 0;
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Toggle package group failed for {Id}", id);
                return false;
            }
        }

        public async Task<bool> Delete(long id, long currentUserId)
        {
            try
            {
                var rows = await _repository.Delete(id, false);
                return rows > 0;
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Delete package group failed for {Id}", id);
                return false;
            }
        }
    }
}
