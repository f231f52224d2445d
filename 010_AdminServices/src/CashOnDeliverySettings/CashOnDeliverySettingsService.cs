/*
 * Manages cash-on-delivery settings: airline and API rows, delivery time slots, and service
 * charges by city and area. Airline saves expand one comma-separated list of API ids into one
 * repository call per id. Time-slot and charge writes check their inputs first and report success
 * only when rows change. City and area lookups supply the options for the charge screens.
 */
using Admin.DTO;
using Admin.Repository.CashOnDeliverySettings;

namespace Admin.Services.CashOnDeliverySettings;

public class CashOnDeliverySettingsService : ICashOnDeliverySettingsService
{
    private readonly ICashOnDeliverySettingsRepository _repo;

    public CashOnDeliverySettingsService(ICashOnDeliverySettingsRepository repository)
        => _repo = repository;

    public async Task<List<CODAirlineRowDTO>> GetAirlineRows()
        => await _repo.GetAllAirlineDetails();

    public async Task<List<ApiOptionDTO>> GetSupplierOptions()
        => await _repo.GetActiveSuppliers();

    public async Task<bool> SaveAirlineSettings(CODAirlineSaveItemDTO body, long currentUserId)
    {
        if (body == null) return false;

        // Trailing commas are stripped and empty entries dropped. For example, "4,,7," becomes
        // ["4","7"].
        var rawApiIds = (body.APIIds ?? string.Empty).TrimEnd(',');
        var apiIds = rawApiIds.Split(',', StringSplitOptions.RemoveEmptyEntries);
        // With no API ids, one call is made with empty strings and flag 0. Here a result of zero
        // rows still counts as success.
        if (apiIds.Length == 0)
        {
            var deleted = await _repo.InsertAirlineRow(string.Empty, string.Empty, string.Empty, body.IsActive, 0);
            return deleted >= 0;
        }

        var airlineCode = (body.AirlineCode ?? string.Empty).TrimEnd(',');
        var excludeAirlineCode = (body.ExcludeAirlineCode ?? string.Empty).TrimEnd(',');
        var ok = true;
        // The first id is sent with flag 0 and every later id with flag 1. For example, three ids
        // send 0, 1, 1. The airline and exclude codes are the same on every call.
        for (var i = 0; i < apiIds.Length; i++)
        {
            var affected = await _repo.InsertAirlineRow(
                apiIds[i],
                airlineCode,
                excludeAirlineCode,
                body.IsActive,
                i != 0 ? 1 : 0);
            // A negative result marks the whole save as failed, but the loop still goes on through
            // the remaining ids.
            if (affected < 0) ok = false;
        }
        return ok;
    }

    public async Task<List<CODTimeSlotDTO>> GetTimeSlots()
        => await _repo.GetAllTimeSlots();

    public async Task<CODTimeSlotDTO?> GetTimeSlot(long id)
        => id > 0 ? await _repo.GetTimeSlotById(id) : null;

    public async Task<bool> SaveTimeSlot(long timeId, string fromTime, string toTime, int capacity, long currentUserId)
    {
        // Both times must be non-blank and capacity must be positive. The times are trimmed before
        // saving.
        if (string.IsNullOrWhiteSpace(fromTime) || string.IsNullOrWhiteSpace(toTime) || capacity <= 0)
            return false;
        var affected = await _repo.SaveTimeSlot(timeId, fromTime.Trim(), toTime.Trim(), capacity);
        return affected > 0;
    }

    public async Task<bool> DeleteTimeSlot(long timeId, long currentUserId)
    {
        if (timeId <= 0) return false;
        var affected = await _repo.DeleteTimeSlot(timeId);
        return affected > 0;
    }

    public async Task<List<CODServiceChargeDTO>> GetServiceCharges(bool previousOnly)
    {
        // previousOnly true sends mode 0, and false sends mode 1.
        var modeId = previousOnly ? 0 : 1;
        return await _repo.GetServiceCharges(modeId);
    }

    public async Task<CODServiceChargeDTO?> GetServiceCharge(int id)
        => id > 0 ? await _repo.GetServiceChargeById(id) : null;

    public async Task<bool> SaveServiceCharge(int cityId, int areaId, decimal charge, long currentUserId)
    {
        // areaId is not checked, so 0 passes. Only the city and a positive charge are required.
        if (cityId <= 0 || charge <= 0) return false;
        // Every charge is saved with currency "KWD" and a null final argument.
        var affected = await _repo.SaveServiceCharge(cityId, areaId, charge, "KWD", null);
        return affected > 0;
    }

    public async Task<bool> DeleteServiceCharge(long id, long currentUserId)
    {
        if (id <= 0) return false;
        var affected = await _repo.DeleteServiceCharge(id);
        return affected > 0;
    }

    public async Task<List<CODLookupOptionDTO>> GetCities() => await _repo.GetCities();
    /// <summary>
    /// A non-positive city id returns an empty list without a repository call.
    /// </summary>
    public async Task<List<CODLookupOptionDTO>> GetAreas(int cityId) =>
        cityId > 0 ? await _repo.GetAreas(cityId) : new List<CODLookupOptionDTO>();
}
