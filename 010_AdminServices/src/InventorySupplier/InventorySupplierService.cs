/*
 * Serves the admin screens for supplier records. Each method forwards to the supplier repository,
 * logs any exception and returns an empty list, null, false or a failed result instead of
 * throwing. Save rejects a request missing any of ten required fields before storage is touched.
 * GetBootstrapLookups gathers countries and transport types for the form, each independently of
 * the other.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Admin.DTO;
using Admin.Repository.InventorySupplier;
using Admin.Repository.Lookup;
using Microsoft.Extensions.Logging;

namespace Admin.Services.InventorySupplier;

public class InventorySupplierService(
    IInventorySupplierRepository inventorySupplierRepository,
    ILookupRepository lookupRepository,
    ILogger<InventorySupplierService> logger) : IInventorySupplierService
{
    private readonly IInventorySupplierRepository _repo = inventorySupplierRepository;
    private readonly ILookupRepository _lookupRepo = lookupRepository;
    private readonly ILogger<InventorySupplierService> _logger = logger;

    public async Task<List<InventorySupplierDTO>> GetList(InventorySupplierFilter filter, int? contractCreatorFilter)
    {
        try
        {
            // Only a positive creator id is passed through; null, 0 and negative values all become
            // -1. For example, 5 stays 5 and 0 becomes -1.
            var cc = contractCreatorFilter is > 0 ? contractCreatorFilter.Value : -1;
            return await _repo.GetList(filter, cc);
        }
        catch (System.Exception ex)
        {
            _logger.LogError(ex, "Inventory supplier list failed");
            return [];
        }
    }
    public async Task<InventorySupplierDTO> GetById(long supplierManagementId, int currentUserId)
    {
        // The repository is always called with -1 as its second argument, whatever currentUserId
        // holds.
        try { return await _repo.GetById(supplierManagementId, -1); }
        catch (System.Exception ex) { _logger.LogError(ex, "Get by id failed for {Id}", supplierManagementId); return null; }
    }

    public async Task<InventorySupplierSaveResult> Save(SaveInventorySupplierRequest req, int currentUserId)
    {
        // Ten text fields are checked in order, and the first blank or whitespace-only one decides
        // the message; nothing is saved until all of them pass.
        if (string.IsNullOrWhiteSpace(req.SupplierCompanyName)) return Fail("Company name is required");
        if (string.IsNullOrWhiteSpace(req.SupplierUserId)) return Fail("User Id is required");
        if (string.IsNullOrWhiteSpace(req.SupplierAddress)) return Fail("Address is required");
        if (string.IsNullOrWhiteSpace(req.SupplierCity)) return Fail("City is required");
        if (string.IsNullOrWhiteSpace(req.SupplierCountryCode)) return Fail("Country is required");
        if (string.IsNullOrWhiteSpace(req.SupplierTelephone1)) return Fail("Telephone is required");
        if (string.IsNullOrWhiteSpace(req.SupplierMobile)) return Fail("Mobile is required");
        if (string.IsNullOrWhiteSpace(req.ContactName)) return Fail("Contact name is required");
        if (string.IsNullOrWhiteSpace(req.ContactMobileNo)) return Fail("Contact mobile is required");
        if (string.IsNullOrWhiteSpace(req.ContactEmailId)) return Fail("Contact email is required");

        // A new supplier (id 0) is always stored as active; edits keep the IsActive value the
        // caller sent.
        if (req.SupplierManagementId == 0) req.IsActive = true;

        try
        {
            var newId = await _repo.Save(req, currentUserId);
            // A non-positive id from the repository counts as failure even when no exception was
            // thrown.
            if (newId <= 0) return Fail("Save failed");
            // The message is decided from the request's id: 0 gives "Saved", 17 gives "Updated".
            return new InventorySupplierSaveResult
            {
                Success = true,
                SupplierManagementId = req.SupplierManagementId,
                Message = req.SupplierManagementId > 0 ? "Updated" : "Saved"
            };
        }
        catch (System.Exception ex)
        { _logger.LogError(ex, "Save inventory supplier failed"); return new InventorySupplierSaveResult { Success = false, Message = "Error occurred while saving" }; }
    }

    public async Task<bool> Toggle(long supplierManagementId)
    {
        // Toggle and Delete share the repository's Delete and are told apart by the true/false
        // flag; success means a positive result.
        try { return (await _repo.Delete(supplierManagementId, true)) > 0; }
        catch (System.Exception ex) { _logger.LogError(ex, "Toggle failed for {Id}", supplierManagementId); return false; }
    }

    public async Task<bool> Delete(long supplierManagementId)
    {
        try { return (await _repo.Delete(supplierManagementId, false)) > 0; }
        catch (System.Exception ex) { _logger.LogError(ex, "Delete failed for {Id}", supplierManagementId); return false; }
    }

    public async Task<InventorySupplierLookupsDTO> GetBootstrapLookups()
    {
        var dto = new InventorySupplierLookupsDTO();
        // Each lookup has its own try block, so a countries failure still leaves Products filled,
        // and the other way round.
        try { dto.Countries = await _lookupRepo.GetCountries(); }
        catch (System.Exception ex) { _logger.LogError(ex, "Countries lookup failed"); }
        try { dto.Products = await _repo.GetTransportTypes(); }
        catch (System.Exception ex) { _logger.LogError(ex, "Transport types lookup failed"); }
        return dto;
    }

    /// <summary>
    /// Builds a failed result carrying only the message; every other field keeps its default.
    /// </summary>
    private static InventorySupplierSaveResult Fail(string msg)
        => new() { Success = false, Message = msg };
}
