/*
 * Manages cash-on-delivery settings in three groups: per-airline supplier settings, delivery time
 * slots, and city or area service charges with their lookups. Writes take the acting user's id and
 * return a bool.
 */
using Admin.DTO;

namespace Admin.Services.CashOnDeliverySettings;

public interface ICashOnDeliverySettingsService
{
    // Airline Token COD Setting
    Task<List<CODAirlineRowDTO>> GetAirlineRows();
    Task<List<ApiOptionDTO>> GetSupplierOptions();
    Task<bool> SaveAirlineSettings(CODAirlineSaveItemDTO body, long currentUserId);

    // Airline Time Slot
    Task<List<CODTimeSlotDTO>> GetTimeSlots();
    Task<CODTimeSlotDTO?> GetTimeSlot(long id);
    Task<bool> SaveTimeSlot(long timeId, string fromTime, string toTime, int capacity, long currentUserId);
    Task<bool> DeleteTimeSlot(long timeId, long currentUserId);

    // Airline Service Charge
    Task<List<CODServiceChargeDTO>> GetServiceCharges(bool previousOnly);
    /// <summary>
    /// Takes an int id while DeleteServiceCharge takes a long, so callers converting between them
    /// must stay within int range.
    /// </summary>
    Task<CODServiceChargeDTO?> GetServiceCharge(int id);
    Task<bool> SaveServiceCharge(int cityId, int areaId, decimal charge, long currentUserId);
    Task<bool> DeleteServiceCharge(long id, long currentUserId);
    Task<List<CODLookupOptionDTO>> GetCities();
    Task<List<CODLookupOptionDTO>> GetAreas(int cityId);
}
