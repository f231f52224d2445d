/*
 * Declares five parallel sets of transfer master data: cities, vehicles, vehicle types, service
 * types and product types. Each set has the same four operations: list with an active-only filter,
 * save from the DTO itself, toggle by id and delete by id. Saves share TransferMasterSaveResult,
 * while toggles and deletes return only a bool.
 */
using Admin.DTO;

namespace Admin.Services.TransferMasters;

public interface ITransferMastersService
{
    /// <summary>
    /// Only cities accept extra filters; the country code, city code and city name default to null,
    /// so callers may omit them.
    /// </summary>
    Task<List<TransfersCityMasterDTO>>      GetCities(bool onlyActive, string? countryCode = null, string? cityCode = null, string? cityName = null);
    /// <summary>
    /// Save receives the whole DTO and no user id.
    /// </summary>
    Task<TransferMasterSaveResult>          SaveCity(TransfersCityMasterDTO dto);
    Task<bool>                              ToggleCity(long id);
    Task<bool>                              DeleteCity(long id);

    /// <summary>
    /// Vehicles, vehicle types, service types and product types are filtered only by onlyActive.
    /// </summary>
    Task<List<TransfersVehicleMasterDTO>>       GetVehicles(bool onlyActive);
    Task<TransferMasterSaveResult>              SaveVehicle(TransfersVehicleMasterDTO dto);
    Task<bool>                                  ToggleVehicle(long id);
    Task<bool>                                  DeleteVehicle(long id);

    Task<List<TransfersVehicleTypeMasterDTO>>   GetVehicleTypes(bool onlyActive);
    Task<TransferMasterSaveResult>              SaveVehicleType(TransfersVehicleTypeMasterDTO dto);
    Task<bool>                                  ToggleVehicleType(long id);
    Task<bool>                                  DeleteVehicleType(long id);

    Task<List<TransfersServiceTypeMasterDTO>>   GetServiceTypes(bool onlyActive);
    Task<TransferMasterSaveResult>              SaveServiceType(TransfersServiceTypeMasterDTO dto);
    Task<bool>                                  ToggleServiceType(long id);
    Task<bool>                                  DeleteServiceType(long id);

    Task<List<TransfersProductTypeMasterDTO>>   GetProductTypes(bool onlyActive);
    Task<TransferMasterSaveResult>              SaveProductType(TransfersProductTypeMasterDTO dto);
    Task<bool>                                  ToggleProductType(long id);
    Task<bool>                                  DeleteProductType(long id);
}
