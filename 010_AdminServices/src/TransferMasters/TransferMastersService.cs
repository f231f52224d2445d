/*
 * Wraps a transfer reference-data repository for cities, vehicles, vehicle types, service types
 * and product types, and gives each kind the same four operations: list, save, disable and delete.
 * Every repository call sits in a try/catch that logs the exception and turns it into an empty
 * list, false, or a failed save result, so callers never receive repository exceptions from these
 * methods. Saves first check required fields, mark records with a zero id as active, then map the
 * id the repository returns to a result through the shared Ok and Fail helpers.
 */
using Microsoft.Extensions.Logging;
using Admin.DTO;
using Admin.Repository.TransferMasters;

namespace Admin.Services.TransferMasters;

public class TransferMastersService : ITransferMastersService
{
    /// <summary>
    /// Data access for all five record kinds, set once in the constructor and shared by every
    /// method.
    /// </summary>
    private readonly ITransferMastersRepository _repository;
    private readonly ILogger<TransferMastersService> _logger;

    public TransferMastersService(ITransferMastersRepository repository, ILogger<TransferMastersService> logger)
    {
        _repository = repository;
        _logger = logger;
    }

    // ----- City -----
    public async Task<List<TransfersCityMasterDTO>> GetCities(bool onlyActive, string? countryCode = null, string? cityCode = null, string? cityName = null)
    {
        // Optional filters are passed through as null when omitted; on failure an empty list is
        // returned, so an error looks the same as no matches to the caller.
        try { return await _repository.GetCities(onlyActive, countryCode, cityCode, cityName); }
        catch (Exception ex) { _logger.LogError(ex, "City list"); return new List<TransfersCityMasterDTO>(); }
    }

    /// <summary>
    /// Checks run in order and the first blank field wins, e.g. a blank country and a blank name
    /// yield only "Country is required"; whitespace-only counts as blank.
    /// </summary>
    public async Task<TransferMasterSaveResult> SaveCity(TransfersCityMasterDTO dto)
    {
        if (string.IsNullOrWhiteSpace(dto.CountryCode))   return Fail("Country is required");
        if (string.IsNullOrWhiteSpace(dto.CityCode))      return Fail("City code is required");
        if (string.IsNullOrWhiteSpace(dto.CityName))      return Fail("City name is required");
        // An id of zero marks a new record, which is forced active before saving; an existing
        // record keeps whatever IsActive the caller sent.
        if (dto.Id == 0) dto.IsActive = true;

        try
        {
            long newId = await _repository.SaveCity(dto);
            // A returned id above zero means success, and the message comes from the id the caller
            // sent, e.g. dto.Id 0 with newId 42 gives Saved and Id 42, while dto.Id 7 gives
            // Updated.
            return newId > 0 ? Ok(newId, dto.Id > 0 ? "Updated" : "Saved") : Fail("Save failed");
        }
        catch (Exception ex) { _logger.LogError(ex, "Save city"); return Fail("Error saving"); }
    }

    /// <summary>
    /// Calls the repository's DeleteCity in disable-only mode, the same call DeleteCity makes with
    /// disableOnly false; true means the repository returned more than zero, false covers both no
    /// match and a logged exception.
    /// </summary>
    public async Task<bool> ToggleCity(long id)
    {
        try { return await _repository.DeleteCity(id, disableOnly: true) > 0; }
        catch (Exception ex) { _logger.LogError(ex, "Toggle"); return false; }
    }

    public async Task<bool> DeleteCity(long id)
    {
        try { return await _repository.DeleteCity(id, disableOnly: false) > 0; }
        catch (Exception ex) { _logger.LogError(ex, "Delete"); return false; }
    }

    // ----- Vehicle -----
    public async Task<List<TransfersVehicleMasterDTO>> GetVehicles(bool onlyActive)
    {
        try { return await _repository.GetVehicles(onlyActive); }
        catch (Exception ex) { _logger.LogError(ex, "Vehicle list"); return new List<TransfersVehicleMasterDTO>(); }
    }

    /// <summary>
    /// Numeric fields must be positive, so PaxNumber 0 fails as missing seat capacity, and
    /// ProductType and VehicleType must also be above zero; both name fields must be non-blank.
    /// </summary>
    public async Task<TransferMasterSaveResult> SaveVehicle(TransfersVehicleMasterDTO dto)
    {
        if (string.IsNullOrWhiteSpace(dto.TransferVehicleName))     return Fail("Name is required");
        if (string.IsNullOrWhiteSpace(dto.TransferVehicleNameAr))   return Fail("Arabic name is required");
        if (dto.PaxNumber <= 0)                                     return Fail("Seat capacity is required");
        if (dto.ProductType <= 0)                                   return Fail("Product type is required");
        if (dto.VehicleType <= 0)                                   return Fail("Vehicle type is required");
        if (dto.TransferVehicleMasterId == 0) dto.IsActive = true;

        try
        {
            long newId = await _repository.SaveVehicle(dto);
            return newId > 0 ? Ok(newId, dto.TransferVehicleMasterId > 0 ? "Updated" : "Saved") : Fail("Save failed");
        }
        catch (Exception ex) { _logger.LogError(ex, "Save vehicle"); return Fail("Error saving"); }
    }

    /// <summary>
    /// Same disable-only pattern as ToggleCity, against vehicle records.
    /// </summary>
    public async Task<bool> ToggleVehicle(long id)
    {
        try { return await _repository.DeleteVehicle(id, disableOnly: true) > 0; }
        catch (Exception ex) { _logger.LogError(ex, "Toggle"); return false; }
    }

    public async Task<bool> DeleteVehicle(long id)
    {
        try { return await _repository.DeleteVehicle(id, disableOnly: false) > 0; }
        catch (Exception ex) { _logger.LogError(ex, "Delete"); return false; }
    }

    // ----- VehicleType -----
    public async Task<List<TransfersVehicleTypeMasterDTO>> GetVehicleTypes(bool onlyActive)
    {
        try { return await _repository.GetVehicleTypes(onlyActive); }
        catch (Exception ex) { _logger.LogError(ex, "VehicleType list"); return new List<TransfersVehicleTypeMasterDTO>(); }
    }

    public async Task<TransferMasterSaveResult> SaveVehicleType(TransfersVehicleTypeMasterDTO dto)
    {
        // Only the name is required for a vehicle type.
        if (string.IsNullOrWhiteSpace(dto.VehicleTypeName)) return Fail("Name is required");

        if (dto.VehicleTypeMasterId == 0) dto.IsActive = true;

        try
        {
            long newId = await _repository.SaveVehicleType(dto);
            return newId > 0 ? Ok(newId, dto.VehicleTypeMasterId > 0 ? "Updated" : "Saved") : Fail("Save failed");
        }
        catch (Exception ex) { _logger.LogError(ex, "Save vehicle type"); return Fail("Error saving"); }
    }

    public async Task<bool> ToggleVehicleType(long id)
    {
        try { return await _repository.DeleteVehicleType(id, disableOnly: true) > 0; }
        catch (Exception ex) { _logger.LogError(ex, "Toggle"); return false; }
    }

    public async Task<bool> DeleteVehicleType(long id)
    {
        try { return await _repository.DeleteVehicleType(id, disableOnly: false) > 0; }
        catch (Exception ex) { _logger.LogError(ex, "Delete"); return false; }
    }

    // ----- ServiceType -----
    public async Task<List<TransfersServiceTypeMasterDTO>> GetServiceTypes(bool onlyActive)
    {
        try { return await _repository.GetServiceTypes(onlyActive); }
        catch (Exception ex) { _logger.LogError(ex, "ServiceType list"); return new List<TransfersServiceTypeMasterDTO>(); }
    }

    public async Task<TransferMasterSaveResult> SaveServiceType(TransfersServiceTypeMasterDTO dto)
    {
        // Only IServiceTypeName is checked; IServiceTypeId of zero marks a new, active record.
        if (string.IsNullOrWhiteSpace(dto.IServiceTypeName)) return Fail("Name is required");
        if (dto.IServiceTypeId == 0) dto.IsActive = true;

        try
        {
            long newId = await _repository.SaveServiceType(dto);
            return newId > 0 ? Ok(newId, dto.IServiceTypeId > 0 ? "Updated" : "Saved") : Fail("Save failed");
        }
        catch (Exception ex) { _logger.LogError(ex, "Save service type"); return Fail("Error saving"); }
    }

    public async Task<bool> ToggleServiceType(long id)
    {
        try { return await _repository.DeleteServiceType(id, disableOnly: true) > 0; }
        catch (Exception ex) { _logger.LogError(ex, "Toggle"); return false; }
    }

    public async Task<bool> DeleteServiceType(long id)
    {
        try { return await _repository.DeleteServiceType(id, disableOnly: false) > 0; }
        catch (Exception ex) { _logger.LogError(ex, "Delete"); return false; }
    }

    // ----- Product Type -----
    public async Task<List<TransfersProductTypeMasterDTO>> GetProductTypes(bool onlyActive)
    {
        try { return await _repository.GetProductTypes(onlyActive); }
        catch (Exception ex) { _logger.LogError(ex, "ProductType list"); return new List<TransfersProductTypeMasterDTO>(); }
    }

    public async Task<TransferMasterSaveResult> SaveProductType(TransfersProductTypeMasterDTO dto)
    {
        // Only IProductTypeName is checked; IProductTypeId of zero marks a new, active record.
        if (string.IsNullOrWhiteSpace(dto.IProductTypeName)) return Fail("Name is required");
        if (dto.IProductTypeId == 0) dto.IsActive = true;

        try
        {
            long newId = await _repository.SaveProductType(dto);
            return newId > 0 ? Ok(newId, dto.IProductTypeId > 0 ? "Updated" : "Saved") : Fail("Save failed");
        }
        catch (Exception ex) { _logger.LogError(ex, "Save product type"); return Fail("Error saving"); }
    }

    public async Task<bool> ToggleProductType(long id)
    {
        try { return await _repository.DeleteProductType(id, disableOnly: true) > 0; }
        catch (Exception ex) { _logger.LogError(ex, "Toggle"); return false; }
    }

    public async Task<bool> DeleteProductType(long id)
    {
        try { return await _repository.DeleteProductType(id, disableOnly: false) > 0; }
        catch (Exception ex) { _logger.LogError(ex, "Delete"); return false; }
    }

    // ----- shared -----
    private static TransferMasterSaveResult Ok(long id, string msg) =>
        new() { Success = true, Id = id, Message = msg };

    /// <summary>
    /// Builds a failed result carrying only the message; Ok, just above, fills Success, Id and
    /// Message for the success path.
    /// </summary>
    private static TransferMasterSaveResult Fail(string msg) =>
        new() { Success = false, Message = msg };
}
