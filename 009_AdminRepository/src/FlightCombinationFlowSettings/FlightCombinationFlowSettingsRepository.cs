/*
 * Reads, saves and disables flight combination settings through three stored procedures called
 * with Dapper. Each call opens its own connection from the injected factory. Read rows come back
 * loosely typed and are mapped column by column into item DTOs, and GetById reuses List with the
 * active filter turned off. Every public method catches any exception, logs it as a warning, and
 * returns an empty list, null or false, so callers see failure only through those values.
 */
using System.Data;
using System.Data.Common;
using Admin.DTO;
using Dapper;
using Microsoft.Extensions.Logging;
using Admin.Repository.Connection;

namespace Admin.Repository.FlightCombinationFlowSettings;

public class FlightCombinationFlowSettingsRepository : IFlightCombinationFlowSettingsRepository
{
    private readonly IDbConnectionFactory _cf;
    private readonly ILogger<FlightCombinationFlowSettingsRepository> _logger;
    public FlightCombinationFlowSettingsRepository(IDbConnectionFactory cf, ILogger<FlightCombinationFlowSettingsRepository> logger) { _cf = cf; _logger = logger; }

    public async Task<List<FlightCombinationFlowSettingsItemDTO>> List(long idCombination, bool onlyActive)
    {
        try
        {
            using var conn = _cf.Create();
            // Dapper binds the anonymous object's property names as procedure parameters, so these
            // names must match the procedure exactly; onlyActive is passed as isOnlyActive.
            var rows = await conn.QueryAsync("GetFlightCombinationSettings", new
            {
                IDCombination = idCombination,
                isOnlyActive = onlyActive
            }, commandType: CommandType.StoredProcedure);
            // The non-generic QueryAsync yields dynamic rows that implement IDictionary<string,
            // object>, so each row is cast and handed to Map, which reads the columns by name.
            return rows.Cast<IDictionary<string, object>>().Select(Map).ToList();
        }
        catch (Exception ex) { _logger.LogWarning(ex, "GetFlightCombinationSettings failed for Id={Id}", idCombination); return new(); }
    }

    /// <summary>
    /// Returns the first row for the id, with inactive rows included, or null when nothing matches;
    /// a failed query also gives null because List returns an empty list on error.
    /// </summary>
    public async Task<FlightCombinationFlowSettingsItemDTO?> GetById(long idCombination)
        => (await List(idCombination, false)).FirstOrDefault();

    public async Task<bool> Save(FlightCombinationFlowSettingsSaveRequest req, long currentUserId)
    {
        try
        {
            using var conn = _cf.Create();
            // CreatedBy and CreatedOn come from the caller's user id and the current UTC time, not
            // from the request; a null SalesChannel is sent as an empty string.
            var rows = await conn.ExecuteAsync("SaveFlightCombinationSettings", new
            {
                IDCombination              = req.IDCombination,
                IsGDSGDSEnabled            = req.IsGDSGDSEnabled,
                IsLCCLCCEnabled            = req.IsLCCLCCEnabled,
                IsGDSLCCEnabled             = req.IsGDSLCCEnabled,
                IsLCCGDSEnabled            = req.IsLCCGDSEnabled,
                IsNDCGDSEnabled            = req.IsNDCGDSEnabled,
                IsGDSNDCEnabled            = req.IsGDSNDCEnabled,
                IsLCCNDCEnabled            = req.IsLCCNDCEnabled,
                IsNDCLCCEnabled             = req.IsNDCLCCEnabled,
                ResultCountPerGroup         = req.ResultCountPerGroup,
                CreatedBy                  = currentUserId,
                CreatedOn                  = DateTime.UtcNow,
                SalesChannel                = req.SalesChannel ?? string.Empty
            }, commandType: CommandType.StoredProcedure);
            // Any non-negative affected count counts as success, so a call that touches zero rows
            // still returns true; only a negative count or an exception gives false.
            return rows >= 0;
        }
        catch (Exception ex) { _logger.LogWarning(ex, "SaveFlightCombinationSettings failed"); return false; }
    }

    public async Task<bool> Disable(long idCombination, bool onlyDisable)
    {
        try
        {
            using var conn = _cf.Create();
            var rows = await conn.ExecuteAsync("DisableflightCombinationSettings", new
            {
                IDCombination  = idCombination,
                isOnlyDisable  = onlyDisable
            }, commandType: CommandType.StoredProcedure);
            // Unlike Save, this needs at least one affected row, so an id with no matching record
            // returns false; onlyDisable is passed through unchanged as isOnlyDisable.
            return rows > 0;
        }
        catch (Exception ex) { _logger.LogWarning(ex, "DisableflightCombinationSettings failed for Id={Id}", idCombination); return false; }
    }

    // ---- Mapping ----
    private static FlightCombinationFlowSettingsItemDTO Map(IDictionary<string, object> d) => new()
    {
        IDCombination              = RowAccess.GetLong(d, "IDCombination"),
        SalesChannel               = RowAccess.GetString(d, "SalesChannel"),
        IsGDSGDSEnabled             = RowAccess.GetBool(d, "IsGDSGDSEnabled"),
        IsLCCLCCEnabled             = RowAccess.GetBool(d, "IsLCCLCCEnabled"),
        IsGDSLCCEnabled              = RowAccess.GetBool(d, "IsGDSLCCEnabled"),
        IsLCCGDSEnabled             = RowAccess.GetBool(d, "IsLCCGDSEnabled"),
        IsNDCGDSEnabled             = RowAccess.GetBool(d, "IsNDCGDSEnabled"),
        IsGDSNDCEnabled             = RowAccess.GetBool(d, "IsGDSNDCEnabled"),
        IsLCCNDCEnabled             = RowAccess.GetBool(d, "IsLCCNDCEnabled"),
        IsNDCLCCEnabled              = RowAccess.GetBool(d, "IsNDCLCCEnabled"),
        ResultCountPerGroup          = RowAccess.GetInt(d, "ResultCountPerGroup"),
        IsActive                    = RowAccess.GetBool(d, "IsActive"),
    };
}
