/*
 * Reads and writes staff target and incentive rows through stored procedures, using one connection
 * per call from the injected factory. The three list methods share one shape: build parameters,
 * run the procedure, and project every dynamic row through Map into a new list. Every method
 * catches all exceptions, logs a warning and returns an empty list or 0. To callers, a database
 * failure therefore looks the same as having no data. Two methods return early on invalid input
 * without touching the database.
 */
using Admin.DTO;
using Admin.Repository.Connection;
using Dapper;
using Microsoft.Extensions.Logging;
using System.Data;
using System.Data.Common;

namespace Admin.Repository.TargetIncentives;

public class TargetIncentivesRepository : ITargetIncentivesRepository
{
    private readonly IDbConnectionFactory _cf;
    private readonly ILogger<TargetIncentivesRepository> _logger;

    public TargetIncentivesRepository(IDbConnectionFactory cf, ILogger<TargetIncentivesRepository> logger)
    {
        _cf = cf; _logger = logger;
    }

    public async Task<List<TargetIncentiveDTO>> ListByAgency(int agencyId)
    {
        try
        {
            using DbConnection c = _cf.Create();
            var p = new DynamicParameters();
            p.Add("@AgencyId", agencyId, DbType.Int32);
            var rows = await c.QueryAsync("GetTargetIncentives", p, commandType: CommandType.StoredProcedure);
            // Each dynamic row is treated as a column dictionary so Map can read fields by name.
            // An empty result set gives an empty list.
            return rows.Cast<IDictionary<string, object?>>().ToList().Select(Map).ToList();
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "GetTargetIncentives failed");
            return new List<TargetIncentiveDTO>();
        }
    }

    public async Task<List<TargetIncentiveDTO>> ListByUser(string userName, string month)
    {
        // A null or whitespace user name returns an empty list without opening a connection.
        if (string.IsNullOrWhiteSpace(userName))
            return new List<TargetIncentiveDTO>();
        try
        {
            using DbConnection c = _cf.Create();
            var p = new DynamicParameters();
            // The user name goes into the procedure's @UserId parameter. A null or whitespace
            // month is sent as an empty string.
            p.Add("@UserId", userName, DbType.String);
            p.Add("@Month", string.IsNullOrWhiteSpace(month) ? string.Empty : month, DbType.String);
            var rows = await c.QueryAsync("GetTargetIncentivesByUserId", p, commandType: CommandType.StoredProcedure);
            return rows.Cast<IDictionary<string, object?>>().ToList().Select(Map).ToList();
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "GetTargetIncentivesByUserId failed");
            return new List<TargetIncentiveDTO>();
        }
    }

    public async Task<List<TargetIncentiveDTO>> EditByKeyId(int keyId)
    {
        // A key of zero or less returns an empty list without a database call.
        if (keyId <= 0) return new List<TargetIncentiveDTO>();
        try
        {
            using DbConnection c = _cf.Create();
            var p = new DynamicParameters();
            // The numeric key travels as text, so 42 becomes "42", and it is paired with an empty
            // month.
            p.Add("@UserId", keyId.ToString(), DbType.String);
            p.Add("@Month", string.Empty, DbType.String);
            var rows = await c.QueryAsync("EditTargetIncentivesByUserId", p, commandType: CommandType.StoredProcedure);
            return rows.Cast<IDictionary<string, object?>>().ToList().Select(Map).ToList();
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "EditTargetIncentivesByUserId failed for {KeyId}", keyId);
            return new List<TargetIncentiveDTO>();
        }
    }

    public async Task<int> Save(TargetIncentivesKeyValue row, int agencyId, string? userId, string? userName, int keyId, int active)
    {
        try
        {
            using DbConnection c = _cf.Create();
            var p = new DynamicParameters();
            // @Id is always 0, and @Date is taken from the local clock of the running process at
            // the moment of the call.
            p.Add("@Id", 0L, DbType.Int64);
            p.Add("@Target", row.Target ?? string.Empty, DbType.String);
            p.Add("@Incentives", row.Incentives ?? string.Empty, DbType.String);
            p.Add("@Agency", agencyId, DbType.Int32);
            p.Add("@UserId", userId ?? string.Empty, DbType.String);
            p.Add("@Date", DateTime.Now, DbType.DateTime);
            p.Add("@Month", row.Month ?? string.Empty, DbType.String);
            p.Add("@Year", row.Year ?? string.Empty, DbType.String);
            p.Add("@KeyId", keyId, DbType.Int32);
            p.Add("@Active", active, DbType.Int32);
            p.Add("@UserName", userName ?? string.Empty, DbType.String);
            // The result is the affected-row count that ExecuteAsync reports. A 0 can mean either
            // that nothing changed or that the call failed and was logged.
            return await c.ExecuteAsync("InsertTarget", p, commandType: CommandType.StoredProcedure);
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "InsertTarget failed");
            return 0;
        }
    }

    /// <summary>
    /// Columns are read by name through RowAccess, with one helper per target type.
    /// </summary>
    private static TargetIncentiveDTO Map(IDictionary<string, object?> d) => new()
    {
        Id = RowAccess.GetInt(d, "Id"),
        AgencyId = RowAccess.GetInt(d, "AgencyId"),
        Agency = RowAccess.GetString(d, "Agency"),
        UserId = RowAccess.GetString(d, "UserId"),
        Month = RowAccess.GetString(d, "Month"),
        Year = RowAccess.GetString(d, "Year"),
        Target = RowAccess.GetString(d, "Target"),
        Incentives = RowAccess.GetString(d, "Incentives"),
        SalesCount = RowAccess.GetDecimal(d, "SalesCount"),
        Date = RowAccess.GetDateTime(d, "Date")
    };
}
