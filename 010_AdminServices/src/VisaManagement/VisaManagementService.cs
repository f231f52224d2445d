/*
 * Wraps the visa fee repository with input checks and error handling, so callers never see its
 * exceptions. Reads log any failure and return an empty list or null. Save validates the request
 * before handing it to the repository. Toggle and delete both go through the repository's Delete,
 * with a flag that selects an active-state toggle or removal.
 */
using Admin.DTO;
using Admin.Repository.VisaManagement;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Admin.Services.VisaManagement
{
    public class VisaManagementService : IVisaManagementService
    {
        private readonly IVisaManagementRepository _repository;
        private readonly ILogger<VisaManagementService> _logger;

        public VisaManagementService(IVisaManagementRepository repository, ILogger<VisaManagementService> logger)
        {
            _repository = repository;
            _logger = logger;
        }

        public async Task<List<VisaManagementDTO>> GetList(bool onlyActive, long currentUserId)
        {
            try
            {
                // onlyActive is passed straight through; a failure returns an empty list, which
                // looks the same as having no records.
                return await _repository.GetList(onlyActive);
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Visa list failed");
                return new List<VisaManagementDTO>();
            }
        }

        public async Task<VisaManagementDTO?> GetById(long id, long currentUserId)
        {
            // Null means either that no record exists for the id or that a failure was logged.
            try { return await _repository.GetById(id); }
            catch (Exception ex) { _logger.LogError(ex, "Visa getById failed for {Id}", id); return null; }
        }

        public async Task<VisaManagementSaveResult> Save(SaveVisaManagementRequest req, long currentUserId)
        {
            // Checks run in order and the first failure is returned; an amount of exactly zero is
            // accepted.
            if (req == null) return new VisaManagementSaveResult { Success = false, Message = "Request is required." };
            if (string.IsNullOrWhiteSpace(req.VisaCountryName)) return new VisaManagementSaveResult { Success = false, Message = "Country is required." };
            if (string.IsNullOrWhiteSpace(req.VisaCurrency)) return new VisaManagementSaveResult { Success = false, Message = "Currency is required." };
            if (req.VisaAmount < 0m) return new VisaManagementSaveResult { Success = false, Message = "Amount must be non-negative." };
            // A zero id marks a new record, which is forced active by changing the caller's
            // request object before it is saved.
            if (req.IVisaMasterId == 0) req.IsActive = true;

            try
            {
                var id = await _repository.Save(req);
                // The message is chosen from the incoming id, so an existing record reports
                // "Updated" and a new one "Saved", while the returned id is whatever the
                // repository gave back.
                return id > 0
                    ? new VisaManagementSaveResult { Success = true, IVisaMasterId = id, Message = req.IVisaMasterId > 0 ? "Updated" : "Saved" }
                    : new VisaManagementSaveResult { Success = false, Message = "Save failed" };
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Save visa failed");
                return new VisaManagementSaveResult { Success = false, Message = "Error occurred while saving" };
            }
        }

        public async Task<bool> Toggle(long id, long currentUserId)
        {
            // True only when the repository reports at least one affected row; exceptions are
            // logged and also give false.
            try { return await _repository.Delete(id, isActivateOnly: true) > 0; }
            catch (Exception ex) { _logger.LogError(ex, "Toggle visa failed for {Id}", id); return false; }
        }

        public async Task<bool> Delete(long id, long currentUserId)
        {
            try { return await _repository.Delete(id, isActivateOnly: false) > 0; }
            catch (Exception ex) { _logger.LogError(ex, "Delete visa failed for {Id}", id); return false; }
        }
    }
}
