/*
 * Wraps the repository for tax rules that apply to customers or suppliers (TaxType 1 or 2) with
 * input checks and error handling. Listing is filtered by tax type. Save checks four required ids
 * and the tax type before it reaches the repository, then reads the repository's return value as
 * both the success test and the saved id. Failures are logged with the user id, and the caller
 * gets an empty list, null, false or a failed result instead of an exception.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Admin.DTO;
using Admin.Repository.TaxManagementCustomer;
using Microsoft.Extensions.Logging;

namespace Admin.Services.TaxManagementCustomer
{
    /// <summary>
    /// List/get/save(create or update)/delete for Tax Management Customer masters.
    /// Repository failures are logged and turned into empty or failed results.
    /// </summary>
    public class TaxManagementCustomerService : ITaxManagementCustomerService
    {
        private readonly ITaxManagementCustomerRepository _repository;
        private readonly ILogger<TaxManagementCustomerService> _logger;

        public TaxManagementCustomerService(ITaxManagementCustomerRepository repository, ILogger<TaxManagementCustomerService> logger)
        {
            _repository = repository;
            _logger = logger;
        }

        /// <summary>
        /// taxType is passed to the repository unchecked; Save is the only place that limits it to
        /// 1 or 2.
        /// </summary>
        public async Task<List<TaxManagementCustomerRow>> GetAll(int taxType, long currentUserId)
        {
            try
            {
                return await _repository.GetAll(taxType);
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Tax customer list (taxType={TaxType}) failed for user {Uid}", taxType, currentUserId);
                return new List<TaxManagementCustomerRow>();
            }
        }

        public async Task<TaxManagementCustomerRow> GetById(long id)
        {
            try
            {
                return await _repository.GetById(id);
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Tax customer GetById {Id} failed", id);
                return null;
            }
        }

        public async Task<TaxCustomerSaveResult> Save(SaveTaxManagementCustomerRequest req, long currentUserId, string userName)
        {
            // Every reference id must be positive; the checks stop at the first one that is 0 or
            // negative and return its message.
            if (req.PropertyId <= 0)
                return new TaxCustomerSaveResult { Success = false, Message = "Property Type is required" };

            if (req.PlaceOfSupply <= 0)
                return new TaxCustomerSaveResult { Success = false, Message = "Place of Supply is required" };

            if (req.ApplicableTax <= 0)
                return new TaxCustomerSaveResult { Success = false, Message = "Applicable Tax is required" };

            if (req.TaxAppliedOn <= 0)
                return new TaxCustomerSaveResult { Success = false, Message = "Tax Applied On is required" };

            // Any other value, including 0, is rejected before the repository is called.
            if (req.TaxType != 1 && req.TaxType != 2)
                return new TaxCustomerSaveResult { Success = false, Message = "TaxType must be 1 (Customer) or 2 (Supplier)" };

            try
            {
                // The repository's return value is used both as the test for success and as the
                // saved id.
                long savedId = await _repository.Save(req, userName);
                // For example, a return of 42 gives Success true and Id 42. The message depends
                // only on whether the request carried an Id, not on what the repository returned.
                return savedId > 0
                    ? new TaxCustomerSaveResult
                    {
                        Success = true,
                        Id      = savedId,
                        Message = req.Id > 0 ? "Updated successfully" : "Saved successfully",
                    }
                    : new TaxCustomerSaveResult { Success = false, Message = "Save failed" };
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Save tax customer failed for user {Uid}", currentUserId);
                return new TaxCustomerSaveResult { Success = false, Message = "Error occurred while saving" };
            }
        }

        public async Task<bool> Delete(long id, long currentUserId, string userName)
        {
            try
            {
                // Any positive affected-row count counts as a successful delete.
                int rows = await _repository.Delete(id, userName);
                return rows > 0;
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Delete tax customer {Id} failed for user {Uid}", id, currentUserId);
                return false;
            }
        }
    }
}
