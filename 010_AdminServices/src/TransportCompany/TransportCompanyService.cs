/*
 * Validates, saves, lists, fetches, toggles and deletes transport companies through a single
 * repository. Each call catches exceptions, logs them and returns a neutral value: an empty list,
 * null, false or a failed save result. Toggle and Delete share one repository method and differ
 * only in a boolean flag.
 */
using Admin.DTO;
using Admin.Repository.TransportCompany;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Admin.Services.TransportCompany
{
    public class TransportCompanyService : ITransportCompanyService
    {
        private readonly ITransportCompanyRepository _repo;
        private readonly ILogger<TransportCompanyService> _logger;

        public TransportCompanyService(ITransportCompanyRepository repository, ILogger<TransportCompanyService> logger)
        {
            _repo = repository;
            _logger = logger;
        }

        /// <summary>
        /// The onlyActive flag is passed through unchanged, and an exception yields an empty list,
        /// the same as no rows.
        /// </summary>
        public async Task<List<TransportCompanyDTO>> GetList(bool onlyActive)
        {
            try { return await _repo.GetList(onlyActive); }
            catch (Exception ex) { _logger.LogError(ex, "Transport company list failed"); return new List<TransportCompanyDTO>(); }
        }

        /// <summary>
        /// An exception gives null, which callers cannot tell apart from a missing company.
        /// </summary>
        public async Task<TransportCompanyDTO?> GetById(long id)
        {
            try { return await _repo.GetById(id); }
            catch (Exception ex) { _logger.LogError(ex, "GetById failed for {Id}", id); return null; }
        }

        /// <summary>
        /// The name is checked before the code, so a request missing both reports only "Name is
        /// required".
        /// </summary>
        public async Task<TransportCompanySaveResult> Save(SaveTransportCompanyRequest req)
        {
            if (string.IsNullOrWhiteSpace(req.ITransportCompanyName))
                return new TransportCompanySaveResult { Success = false, Message = "Name is required" };
            if (string.IsNullOrWhiteSpace(req.ITransportCompanyCode))
                return new TransportCompanySaveResult { Success = false, Message = "Code is required" };

            // A zero id marks a new company, which is always created active; an update keeps the
            // IsActive the caller sent.
            if (req.ITransportCompanyId == 0) req.IsActive = true;

            try
            {
                var newId = await _repo.Save(req);
                // Any result of zero or below counts as failure. Unlike the contract save, no
                // return value is singled out as a duplicate.
                if (newId <= 0) return new TransportCompanySaveResult { Success = false, Message = "Save failed" };
                return new TransportCompanySaveResult
                {
                    Success = true,
                    ITransportCompanyId = req.ITransportCompanyId,
                    Message = req.ITransportCompanyId > 0 ? "Updated" : "Saved"
                };
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Save transport company failed");
                return new TransportCompanySaveResult { Success = false, Message = "Error occurred while saving" };
            }
        }

        /// <summary>
        /// Passes true to the shared repository Delete, while Delete below passes false. Success
        /// means a return value above zero.
        /// </summary>
        public async Task<bool> Toggle(long id)
        {
            try { return await _repo.Delete(id, true) > 0; }
            catch (Exception ex) { _logger.LogError(ex, "Toggle failed for {Id}", id); return false; }
        }

        public async Task<bool> Delete(long id)
        {
            try { return await _repo.Delete(id, false) > 0; }
            catch (Exception ex) { _logger.LogError(ex, "Delete failed for {Id}", id); return false; }
        }
    }
}
