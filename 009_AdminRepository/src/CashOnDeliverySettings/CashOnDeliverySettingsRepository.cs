/*
 * Reads and writes cash-on-delivery settings through stored procedures: airline choices per
 * supplier, delivery time slots, service charges by city and area, and the city and area lookups
 * that feed them. Every method opens its own connection from the factory, fills a
 * DynamicParameters set, runs one procedure and disposes the connection before returning. Reads
 * turn Dapper's dynamic rows into dictionaries and build DTOs by column name through RowAccess.
 * The shared mappers keep list and single-item reads of time slots and service charges in the same
 * shape. Writes return ExecuteAsync's affected-row count, so on a caught failure callers get 0 (or
 * null or an empty list for reads).
 */
using Admin.DataTypes.DataKinds;
using Admin.DTO;
using Admin.Repository.Connection;
using Dapper;
using Microsoft.Extensions.Logging;
using System.Data;

namespace Admin.Repository.CashOnDeliverySettings;

/// <summary>
/// Cash On Delivery stored-procedure access for the settings screens. Operations fail soft: on a
/// database error they log a warning and return an empty result instead of throwing.
/// </summary>
public class CashOnDeliverySettingsRepository : ICashOnDeliverySettingsRepository
{
    /// <summary>
    /// Only connection source for the class: no connection is held between calls, so methods can
    /// run in any order.
    /// </summary>
    private readonly IDbConnectionFactory _dbFactory;
    private readonly ILogger<CashOnDeliverySettingsRepository> _logger;

    public CashOnDeliverySettingsRepository(IDbConnectionFactory dbFactory, ILogger<CashOnDeliverySettingsRepository> logger)
    {
        _dbFactory = dbFactory;
        _logger = logger;
    }

    /// <summary>
    /// Each dynamic row is cast to a dictionary so columns can be read by name through RowAccess
    /// rather than through typed Dapper mapping.
    /// </summary>
    public async Task<List<CODAirlineRowDTO>> GetAllAirlineDetails()
    {
        try
        {
            using var conn = _dbFactory.Create();
            var p = new DynamicParameters();
            // Always sent as 1, the same constant InsertAirlineRow passes for this parameter.
            p.Add("@IsList", 1, DbType.Int32);
            var rows = await conn.QueryAsync("SelectAllCODAirlineDetails", p, commandType: CommandType.StoredProcedure);
            return rows.Cast<IDictionary<string, object?>>().Select(d => new CODAirlineRowDTO
            {
                APIId = RowAccess.GetInt(d, "APIId"),
                APIName = RowAccess.GetString(d, "APIName"),
                AirlineCode = RowAccess.GetString(d, "AirlineCode"),
                AirlineName = RowAccess.GetString(d, "AirlineName"),
                AirlineExCode = RowAccess.GetString(d, "AirlineExCode"),
                ExAirlineName = RowAccess.GetString(d, "ExAirlineName"),
                IsActive = RowAccess.GetBool(d, "IsActive"),
            }).ToList();
        }
        catch (Exception ex) { _logger.LogWarning(ex, "SelectAllCODAirlineDetails failed"); return new List<CODAirlineRowDTO>(); }
    }

    /// <summary>
    /// Keeps only rows with a positive APIId and then the first row per APIId, in first-seen order.
    /// For example, rows (3,A), (0,X), (3,B), (5,C) become (3,A), (5,C).
    /// </summary>
    public async Task<List<ApiOptionDTO>> GetActiveSuppliers()
    {
        try
        {
            using var conn = _dbFactory.Create();
            var p = new DynamicParameters();
            // The transaction type is fixed at Flight here and is not a caller choice.
            p.Add("@TransactionType", (int)TransactionType.Flight, DbType.Int32);
            var rows = await conn.QueryAsync("SelectAPINameByType", p, commandType: CommandType.StoredProcedure);
            return rows.Cast<IDictionary<string, object?>>()
                .Select(d => new ApiOptionDTO { APIId = RowAccess.GetInt(d, "APIId"), APIName = RowAccess.GetString(d, "APIName") })
                .Where(x => x.APIId > 0).GroupBy(x => x.APIId).Select(g => g.First()).ToList();
        }
        catch (Exception ex) { _logger.LogWarning(ex, "SelectAPINameByType (CashOnDelivery suppliers) failed"); return new List<ApiOptionDTO>(); }
    }

    /// <summary>
    /// Returns the affected-row count from ExecuteAsync, so a result of 0 covers both a caught
    /// failure and a call that changed no rows. The apiId comes in as a string, not the int the
    /// reads return.
    /// </summary>
    public async Task<int> InsertAirlineRow(string apiId, string airlineCode, string airlineExCode, bool isActive, int isFirstTime)
    {
        try
        {
            using var conn = _dbFactory.Create();
            var p = new DynamicParameters();
            // Null text arguments are replaced with empty strings so the procedure never gets a
            // null for these three.
            p.Add("@APIId", apiId ?? string.Empty, DbType.String);
            p.Add("@AirlineCode", airlineCode ?? string.Empty, DbType.String);
            p.Add("@AirlineExCode", airlineExCode ?? string.Empty, DbType.String);
            p.Add("@IsList", 1, DbType.Int32);
            // isFirstTime is passed through unchanged; no check is made on its value here.
            p.Add("@IsFirstTime", isFirstTime, DbType.Int32);
            p.Add("@IsActive", isActive, DbType.Boolean);
            return await conn.ExecuteAsync("InsertCODAirlineListDetails", p, commandType: CommandType.StoredProcedure);
        }
        catch (Exception ex) { _logger.LogWarning(ex, "InsertCODAirlineListDetails failed for API={Api}", apiId); return 0; }
    }

    /// <summary>
    /// Sends the local clock time from DateTime.Now, not UTC, so the result can vary with the
    /// server's time zone.
    /// </summary>
    public async Task<List<CODTimeSlotDTO>> GetAllTimeSlots()
    {
        try
        {
            using var conn = _dbFactory.Create();
            var p = new DynamicParameters();
            p.Add("@paramGetDate", DateTime.Now, DbType.DateTime);
            var rows = await conn.QueryAsync("SelectAllCODTimeTableDetails", p, commandType: CommandType.StoredProcedure);
            return rows.Cast<IDictionary<string, object?>>().Select(MapTimeSlot).ToList();
        }
        catch (Exception ex) { _logger.LogWarning(ex, "SelectAllCODTimeTableDetails failed"); return new List<CODTimeSlotDTO>(); }
    }

    /// <summary>
    /// Takes only the first mapped row. It returns null both when no row matches and when the query
    /// fails.
    /// </summary>
    public async Task<CODTimeSlotDTO?> GetTimeSlotById(long timeId)
    {
        try
        {
            using var conn = _dbFactory.Create();
            var p = new DynamicParameters();
            p.Add("@TimeId", timeId, DbType.Int64);
            var rows = await conn.QueryAsync("SelectAllCODTimeTableDetailsByID", p, commandType: CommandType.StoredProcedure);
            return rows.Cast<IDictionary<string, object?>>().Select(MapTimeSlot).FirstOrDefault();
        }
        catch (Exception ex) { _logger.LogWarning(ex, "SelectAllCODTimeTableDetailsByID failed for Id={Id}", timeId); return null; }
    }

    public async Task<int> SaveTimeSlot(long timeId, string fromTime, string toTime, int capacity)
    {
        try
        {
            using var conn = _dbFactory.Create();
            var p = new DynamicParameters();
            p.Add("@TimeId", timeId, DbType.Int64);
            p.Add("@FromTime", fromTime, DbType.String);
            p.Add("@ToTime", toTime, DbType.String);
            p.Add("@Capacity", capacity, DbType.Int32);
            p.Add("@Flag", timeId != 0 ? 1 : 0, DbType.Int32);
            return await conn.ExecuteAsync("UpdateCODTimeTableDetails", p, commandType: CommandType.StoredProcedure);
        }
        catch (Exception ex) { _logger.LogWarning(ex, "UpdateCODTimeTableDetails failed"); return 0; }
    }

    /// <summary>
    /// Returns the affected-row count, or 0 if the call fails.
    /// </summary>
    public async Task<int> DeleteTimeSlot(long timeId)
    {
        try
        {
            using var conn = _dbFactory.Create();
            var p = new DynamicParameters();
            p.Add("@TimeId", timeId, DbType.Int64);
            return await conn.ExecuteAsync("DeleteCODTimeTableDetailsById", p, commandType: CommandType.StoredProcedure);
        }
        catch (Exception ex) { _logger.LogWarning(ex, "DeleteCODTimeTableDetailsById failed for Id={Id}", timeId); return 0; }
    }

    // ---------------- Service charge ----------------

    public async Task<List<CODServiceChargeDTO>> GetServiceCharges(int flag)
    {
        // The flag is passed straight to the procedure, and every returned row is mapped with
        // MapServiceCharge.
        try
        {
            using var conn = _dbFactory.Create();
            var p = new DynamicParameters();
            p.Add("@Flag", flag, DbType.Int32);
            var rows = await conn.QueryAsync("SelectAllServiceChargeForCOD", p, commandType: CommandType.StoredProcedure);
            return rows.Cast<IDictionary<string, object?>>().Select(MapServiceCharge).ToList();
        }
        catch (Exception ex) { _logger.LogWarning(ex, "SelectAllServiceChargeForCOD failed"); return new List<CODServiceChargeDTO>(); }
    }

    /// <summary>
    /// The id is sent as Int32 here, while DeleteServiceCharge sends its id as a long and Int64.
    /// </summary>
    public async Task<CODServiceChargeDTO?> GetServiceChargeById(int serviceId)
    {
        try
        {
            using var conn = _dbFactory.Create();
            var p = new DynamicParameters();
            p.Add("@ServiceID", serviceId, DbType.Int32);
            var rows = await conn.QueryAsync("SelectAllCODServiceChargeById", p, commandType: CommandType.StoredProcedure);
            return rows.Cast<IDictionary<string, object?>>().Select(MapServiceCharge).FirstOrDefault();
        }
        catch (Exception ex) { _logger.LogWarning(ex, "SelectAllCODServiceChargeById failed for Id={Id}", serviceId); return null; }
    }

    /// <summary>
    /// No service id is sent, so each call passes only the city, area, charge and currency for the
    /// procedure to store. The row is stamped with the local DateTime.Now. A null userName becomes
    /// an empty string, but baseCurrency is passed as given.
    /// </summary>
    public async Task<int> SaveServiceCharge(int cityId, int areaId, decimal charge, string baseCurrency, string userName)
    {
        try
        {
            using var conn = _dbFactory.Create();
            var p = new DynamicParameters();
            p.Add("@CityID", cityId, DbType.Int32);
            p.Add("@AreaID", areaId, DbType.Int32);
            p.Add("@ServiceCharge", charge, DbType.Decimal);
            p.Add("@BaseCurrency", baseCurrency, DbType.String);
            p.Add("@paramGetDate", DateTime.Now, DbType.DateTime);
            p.Add("@UserName", userName ?? string.Empty, DbType.String);
            return await conn.ExecuteAsync("InsertCashonDeliveryServiceCharge", p, commandType: CommandType.StoredProcedure);
        }
        catch (Exception ex) { _logger.LogWarning(ex, "InsertCashonDeliveryServiceCharge failed"); return 0; }
    }

    /// <summary>
    /// Returns the affected-row count, or 0 if the call fails.
    /// </summary>
    public async Task<int> DeleteServiceCharge(long serviceId)
    {
        try
        {
            using var conn = _dbFactory.Create();
            var p = new DynamicParameters();
            p.Add("@ServiceID", serviceId, DbType.Int64);
            return await conn.ExecuteAsync("DeleteCashonDeliveryServiceCharge", p, commandType: CommandType.StoredProcedure);
        }
        catch (Exception ex) { _logger.LogWarning(ex, "DeleteCashonDeliveryServiceCharge failed for Id={Id}", serviceId); return 0; }
    }

    /// <summary>
    /// The procedure takes no parameters, so null is passed as the parameter object.
    /// </summary>
    public async Task<List<CODLookupOptionDTO>> GetCities()
    {
        try
        {
            using var conn = _dbFactory.Create();
            var rows = await conn.QueryAsync("SelectAllCitiesForCOD", null, commandType: CommandType.StoredProcedure);
            return rows.Cast<IDictionary<string, object?>>()
                .Select(d => new CODLookupOptionDTO { Id = RowAccess.GetInt(d, "CityID"), Name = RowAccess.GetString(d, "CityName") })
                .ToList();
        }
        catch (Exception ex) { _logger.LogWarning(ex, "SelectAllCitiesForCOD failed"); return new List<CODLookupOptionDTO>(); }
    }

    /// <summary>
    /// The areas are filtered by the given city inside the procedure, and the rows are mapped to
    /// the same Id/Name option shape as cities.
    /// </summary>
    public async Task<List<CODLookupOptionDTO>> GetAreas(int cityId)
    {
        try
        {
            using var conn = _dbFactory.Create();
            var p = new DynamicParameters();
            p.Add("@CityID", cityId, DbType.Int32);
            var rows = await conn.QueryAsync("SelectAllAreasForCOD", p, commandType: CommandType.StoredProcedure);
            return rows.Cast<IDictionary<string, object?>>()
                .Select(d => new CODLookupOptionDTO { Id = RowAccess.GetInt(d, "AreaID"), Name = RowAccess.GetString(d, "AreaName") })
                .ToList();
        }
        catch (Exception ex) { _logger.LogWarning(ex, "SelectAllAreasForCOD failed for City={City}", cityId); return new List<CODLookupOptionDTO>(); }
    }

    /// <summary>
    /// Used by both time-slot reads so the list and the single-slot result are built the same way.
    /// Availability is read from the row, not computed from Capacity here.
    /// </summary>
    private static CODTimeSlotDTO MapTimeSlot(IDictionary<string, object?> d) => new()
    {
        TimeId = RowAccess.GetLong(d, "TimeId"),
        FromTime = RowAccess.GetString(d, "FromTime"),
        ToTime = RowAccess.GetString(d, "ToTime"),
        Capacity = RowAccess.GetInt(d, "Capacity"),
        Availability = RowAccess.GetInt(d, "Availability"),
        CreatedDate = RowAccess.GetDateTime(d, "CreatedDate"),
    };

    /// <summary>
    /// Used by both service-charge reads. The city and area names come back with the ids, so no
    /// separate lookup is needed to display them.
    /// </summary>
    private static CODServiceChargeDTO MapServiceCharge(IDictionary<string, object?> d) => new()
    {
        ServiceID = RowAccess.GetInt(d, "ServiceID"),
        CityID = RowAccess.GetInt(d, "CityID"),
        CityName = RowAccess.GetString(d, "CityName"),
        AreaID = RowAccess.GetInt(d, "AreaID"),
        AreaName = RowAccess.GetString(d, "AreaName"),
        ServiceCharge = RowAccess.GetDecimal(d, "ServiceCharge"),
        UserName = RowAccess.GetString(d, "UserName"),
        CreatedDate = RowAccess.GetDateTime(d, "CreatedDate"),
    };
}
