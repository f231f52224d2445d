/*
 * Backs the cash-on-delivery settings screen in three tabs: airline rows with supplier options,
 * credit card time slots, and service charges by city and area. City and area dropdowns feed the
 * service-charge tab. Ids differ in type across methods, for example int for GetServiceChargeById
 * and long for DeleteServiceCharge, so callers convert at that boundary.
 */
using Admin.DTO;

namespace Admin.Repository.CashOnDeliverySettings;

public interface ICashOnDeliverySettingsRepository
{
    // Tab A — Airline master
    Task<List<CODAirlineRowDTO>> GetAllAirlineDetails();
    Task<List<ApiOptionDTO>> GetActiveSuppliers();
    /// <summary>
    /// Takes apiId as a string and isFirstTime as an int, and there is no update or delete for
    /// airline rows.
    /// </summary>
    Task<int> InsertAirlineRow(string apiId, string airlineCode, string airlineExCode, bool isActive, int isFirstTime);

    // Tab B — Credit card time slot
    Task<List<CODTimeSlotDTO>> GetAllTimeSlots();
    Task<CODTimeSlotDTO?> GetTimeSlotById(long timeId);
    /// <summary>
    /// Times are passed as strings together with a capacity, and the row is identified by timeId.
    /// </summary>
    Task<int> SaveTimeSlot(long timeId, string fromTime, string toTime, int capacity);
    Task<int> DeleteTimeSlot(long timeId);

    // Tab C — Service charge
    Task<List<CODServiceChargeDTO>> GetServiceCharges(int flag);
    Task<CODServiceChargeDTO?> GetServiceChargeById(int serviceId);
    /// <summary>
    /// Has no service id parameter and is addressed by city id and area id, with the user's name
    /// and base currency.
    /// </summary>
    Task<int> SaveServiceCharge(int cityId, int areaId, decimal charge, string baseCurrency, string userName);
    Task<int> DeleteServiceCharge(long serviceId);

    // City/Area dropdowns (reuses existing master tables)
    Task<List<CODLookupOptionDTO>> GetCities();
    /// <summary>
    /// Areas are loaded for a single city, so a city must be chosen before this is called.
    /// </summary>
    Task<List<CODLookupOptionDTO>> GetAreas(int cityId);
}
