/*
 * Reads, inserts and deletes SMS charge settings by calling stored procedures through Dapper, with
 * a new connection opened for each call and disposed when the call ends. Query results arrive as
 * Dapper dynamic rows, which are cast to dictionaries keyed by column name and turned into DTOs by
 * Map, so List and GetById share one column mapping. Every public method catches any exception,
 * logs it as a warning and returns an empty list, null or 0, so callers never see database errors.
 */
using System.Data;
using Admin.DTO;
using Admin.Repository.Connection;
using Dapper;
using Microsoft.Extensions.Logging;

namespace Admin.Repository.SMSManagement;

/// <summary>
/// SMSManagement repository. Bound to the <c>GetAllSMSSettings</c>, <c>GetSMSSettingsById</c>,
/// <c>uspInsertSMSSettings</c> and <c>DeleteSMSSettingsById</c> stored procedures.
/// Returns safe empty/zero results when the procs aren't reachable.
/// </summary>
public class SMSManagementRepository : ISMSManagementRepository
{
    private readonly IDbConnectionFactory _cf;
    private readonly ILogger<SMSManagementRepository> _logger;

    public SMSManagementRepository(IDbConnectionFactory cf, ILogger<SMSManagementRepository> logger)
    {
        _cf = cf;
        _logger = logger;
    }

    /// <summary>
    /// Maps every row the procedure returns, and gives a new empty list rather than null when the
    /// call fails.
    /// </summary>
    public async Task<List<SMSSettingItemDTO>> List()
    {
        try
        {
            using var conn = _cf.Create();
            var rows = await conn.QueryAsync("GetAllSMSSettings", commandType: CommandType.StoredProcedure);
            return rows.Cast<IDictionary<string, object?>>().Select(Map).ToList();
        }
        catch (Exception ex) { _logger.LogWarning(ex, "GetAllSMSSettings failed"); return new(); }
    }

    /// <summary>
    /// The id is not checked here, so 0 or a negative value still goes to the procedure; when no
    /// row comes back FirstOrDefault yields null, which is also what a failure returns.
    /// </summary>
    public async Task<SMSSettingItemDTO?> GetById(int id)
    {
        try
        {
            using var conn = _cf.Create();
            var p = new DynamicParameters();
            p.Add("@Id", id, DbType.Int32);
            var rows = await conn.QueryAsync("GetSMSSettingsById", p, commandType: CommandType.StoredProcedure);
            return rows.Cast<IDictionary<string, object?>>().Select(Map).FirstOrDefault();
        }
        catch (Exception ex) { _logger.LogWarning(ex, "GetSMSSettingsById failed for Id={Id}", id); return null; }
    }

    public async Task<int> Save(SMSSettingItemDTO dto, string? createdBy)
    {
        try
        {
            using var conn = _cf.Create();
            var p = new DynamicParameters();
            p.Add("@SMSCharge", dto.SMSCharge, DbType.Double);
            p.Add("@ReminderSMSChrage", dto.ReminderSMSChrage, DbType.Double);
            p.Add("@Currency", dto.Currency ?? string.Empty, DbType.String);
            p.Add("@SchedulerHours", dto.SchedulerHours, DbType.Int32);
            p.Add("@IsMultiCity", dto.IsMultiCity, DbType.Boolean);
            p.Add("@CreatedBy", createdBy ?? string.Empty, DbType.String);
            p.Add("@CreatedTime", DateTime.Now, DbType.DateTime);
            p.Add("@Id", 0, DbType.Int32);
            return await conn.ExecuteAsync("uspInsertSMSSettings", p, commandType: CommandType.StoredProcedure);
        }
        catch (Exception ex) { _logger.LogWarning(ex, "uspInsertSMSSettings failed"); return 0; }
    }

    public async Task<int> Delete(int id)
    {
        try
        {
            using var conn = _cf.Create();
            var p = new DynamicParameters();
            p.Add("@Id", id, DbType.Int32);
            return await conn.ExecuteAsync("DeleteSMSSettingsById", p, commandType: CommandType.StoredProcedure);
        }
        catch (Exception ex) { _logger.LogWarning(ex, "DeleteSMSSettingsById failed for Id={Id}", id); return 0; }
    }

    /// <summary>
    /// These column names, including ReminderSMSChrage, must match the columns that both select
    /// procedures return.
    /// </summary>
    private static SMSSettingItemDTO Map(IDictionary<string, object?> d) => new()
    {
        Id = RowAccess.GetInt(d, "Id"),
        SMSCharge = RowAccess.GetDouble(d, "SMSCharge"),
        ReminderSMSChrage = RowAccess.GetDouble(d, "ReminderSMSChrage"),
        Currency = RowAccess.GetString(d, "Currency"),
        SchedulerHours = RowAccess.GetInt(d, "SchedulerHours"),
        IsMultiCity = RowAccess.GetBool(d, "IsMultiCity"),
    };
}
