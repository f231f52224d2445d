/*
 * Reads and writes messaging service-charge settings, each tied to an IATA branch, agency and
 * transaction type, through one stored procedure, UpdateWhatsappSettings, where the @Flag value
 * picks the operation: 0 save, 1 delete, 2 list, 3 read one, 4 set the active state. Every public
 * method opens its own connection from the injected factory and disposes it before returning, so
 * calls share no connection or other state. Read rows arrive as Dapper dynamic rows and Map turns
 * them into DTOs. Any exception is logged as a warning and replaced by an empty list, null or 0.
 */
using System.Data;
using Admin.DTO;
using Admin.Repository.Connection;
using Dapper;
using Microsoft.Extensions.Logging;

namespace Admin.Repository.WhatsappSettings;

public class WhatsappSettingsRepository : IWhatsappSettingsRepository
{
    private readonly IDbConnectionFactory _cf;
    private readonly ILogger<WhatsappSettingsRepository> _logger;

    public WhatsappSettingsRepository(IDbConnectionFactory cf, ILogger<WhatsappSettingsRepository> logger)
    {
        _cf = cf;
        _logger = logger;
    }

    /// <summary>
    /// Builds a DTO from one result row read as a column-name dictionary; the TransactionType
    /// column feeds TransactionTypeId and IATABName feeds IataBranchName, and the defaults passed
    /// for the two flags are false for IsActive and true for IsPercentage.
    /// </summary>
    private static WhatsappSettingsDTO Map(IDictionary<string, object?> d) => new()
    {
        WhatsappsettingsID = RowAccess.GetLong(d, "WhatsappSettingsID"),
        IATABranchId = RowAccess.GetInt(d, "IATABranchId"),
        AgencyId = RowAccess.GetInt(d, "AgencyId"),
        TransactionTypeId = RowAccess.GetInt(d, "TransactionType"),
        ServiceCharge = RowAccess.GetDecimal(d, "ServiceCharge"),
        IsActive = RowAccess.GetBoolOr(d, "IsActive", false),
        IsPercentage = RowAccess.GetBoolOr(d, "IsPercentage", true),
        ModifiedDate = RowAccess.GetDateTime(d, "ModifiedDate"),
        AgencyName = RowAccess.GetString(d, "AgencyName"),
        TransactionName = RowAccess.GetString(d, "TransactionName"),
        IataBranchName = RowAccess.GetString(d, "IATABName"),
    };

    public async Task<List<WhatsappSettingsDTO>> List()
    {
        try
        {
            using var c = _cf.Create();
            var p = new DynamicParameters();
            p.Add("@Flag", 2, DbType.Int32);
            var rows = await c.QueryAsync("UpdateWhatsappSettings", p, commandType: CommandType.StoredProcedure);
            // Dapper's non-generic query yields rows that can be cast to a dictionary keyed by
            // column name, which is the shape Map reads.
            return rows.Cast<IDictionary<string, object?>>().ToList().Select(Map).ToList();
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "UpdateWhatsappSettings (list) failed");
            return new List<WhatsappSettingsDTO>();
        }
    }

    public async Task<WhatsappSettingsDTO?> GetById(long id)
    {
        // Ids of zero or below never reach the database and give null, the same result as an
        // unknown id or a failed call.
        if (id <= 0) return null;
        try
        {
            using var c = _cf.Create();
            var p = new DynamicParameters();
            p.Add("@WhatsappSettingsID", id, DbType.Int64);
            p.Add("@Flag", 3, DbType.Int32);
            var rows = (await c.QueryAsync("UpdateWhatsappSettings", p, commandType: CommandType.StoredProcedure))
                .Cast<IDictionary<string, object?>>().ToList();
            // Only the first row is used if the procedure returns several.
            return rows.Count > 0 ? Map(rows[0]) : null;
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "UpdateWhatsappSettings (by id) failed for {Id}", id);
            return null;
        }
    }

    /// <summary>
    /// The request's id is always sent with flag 0, so whether this creates or updates a setting is
    /// left to the procedure.
    /// </summary>
    public async Task<int> Save(WhatsappSettingsSaveRequest req)
    {
        try
        {
            using var c = _cf.Create();
            var p = new DynamicParameters();
            p.Add("@WhatsappSettingsID", req.WhatsappsettingsID, DbType.Int64);
            p.Add("@IATABranchId", req.IATABranchId, DbType.Int32);
            p.Add("@AgencyId", req.AgencyId, DbType.Int32);
            p.Add("@TransactionType", req.TransactionTypeId, DbType.Int32);
            p.Add("@ServiceCharge", req.ServiceCharge, DbType.Decimal);
            p.Add("@IsPercentage", req.IsPercentage, DbType.Boolean);
            p.Add("@IsActive", req.IsActive, DbType.Boolean);
            p.Add("@Flag", 0, DbType.Int32);
            // The modification time comes from the server's local clock, not UTC.
            p.Add("@ModifiedDate", DateTime.Now, DbType.DateTime);
            // The result is the affected-row count ADO.NET reports for the command, or 0 after a
            // failure.
            return await c.ExecuteAsync("UpdateWhatsappSettings", p, commandType: CommandType.StoredProcedure);
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "UpdateWhatsappSettings (save) failed");
            return 0;
        }
    }

    /// <summary>
    /// Sends the active state to set with flag 4; the caller supplies the new value, so this method
    /// never reads the current one.
    /// </summary>
    public async Task<int> Toggle(long id, bool nextValue)
    {
        if (id <= 0) return 0;
        try
        {
            using var c = _cf.Create();
            var p = new DynamicParameters();
            p.Add("@WhatsappSettingsID", id, DbType.Int64);
            p.Add("@IsActive", nextValue, DbType.Boolean);
            p.Add("@Flag", 4, DbType.Int32);
            return await c.ExecuteAsync("UpdateWhatsappSettings", p, commandType: CommandType.StoredProcedure);
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "UpdateWhatsappSettings (toggle) failed for {Id}", id);
            return 0;
        }
    }

    public async Task<int> Delete(long id)
    {
        if (id <= 0) return 0;
        try
        {
            using var c = _cf.Create();
            var p = new DynamicParameters();
            p.Add("@WhatsappSettingsID", id, DbType.Int64);
            // Flag 1 with only the id selects deletion; 0 comes back for a non-positive id, a
            // failure or when no rows are reported.
            p.Add("@Flag", 1, DbType.Int32);
            return await c.ExecuteAsync("UpdateWhatsappSettings", p, commandType: CommandType.StoredProcedure);
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "UpdateWhatsappSettings (delete) failed for {Id}", id);
            return 0;
        }
    }
}
