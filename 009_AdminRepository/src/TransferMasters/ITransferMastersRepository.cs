/*
 * Maintains five transfer lookup masters: city, vehicle, vehicle type, service type and product
 * type. Each has the same get, save and delete trio. Only cities take optional filters (country
 * code, city code and city name), each defaulting to null.
 */
using Admin.DTO;

namespace Admin.Repository.TransferMasters;

public interface ITransferMastersRepository
{
    // ---- City ----
    Task<List<TransfersCityMasterDTO>> GetCities(bool onlyActive, string? countryCode = null, string? cityCode = null, string? cityName = null);
    /// <summary>
    /// Save takes the same DTO type that the list returns, so one type carries both the read fields
    /// and the write fields.
    /// </summary>
    Task<long> SaveCity(TransfersCityMasterDTO dto);
    /// <summary>
    /// disableOnly selects between the implementation's two delete modes, and every master below
    /// takes the same switch.
    /// </summary>
    Task<int> DeleteCity(long id, bool disableOnly);

    // ---- Vehicle ----
    Task<List<TransfersVehicleMasterDTO>> GetVehicles(bool onlyActive);
    Task<long> SaveVehicle(TransfersVehicleMasterDTO dto);
    Task<int> DeleteVehicle(long id, bool disableOnly);

    // ---- Vehicle Type ----
    Task<List<TransfersVehicleTypeMasterDTO>> GetVehicleTypes(bool onlyActive);
    Task<long> SaveVehicleType(TransfersVehicleTypeMasterDTO dto);
    Task<int> DeleteVehicleType(long id, bool disableOnly);

    // ---- Service Type ----
    Task<List<TransfersServiceTypeMasterDTO>> GetServiceTypes(bool onlyActive);
    Task<long> SaveServiceType(TransfersServiceTypeMasterDTO dto);
    Task<int> DeleteServiceType(long id, bool disableOnly);

    // ---- Product Type ----
    Task<List<TransfersProductTypeMasterDTO>> GetProductTypes(bool onlyActive);
    Task<long> SaveProductType(TransfersProductTypeMasterDTO dto);
    Task<int> DeleteProductType(long id, bool disableOnly);
}
