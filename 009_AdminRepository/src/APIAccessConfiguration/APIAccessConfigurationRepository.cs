/*
 * Reads and writes users' API access settings (key, allowed IP list, login type and active state)
 * through two stored procedures. List and GetById call the same select procedure with different
 * flags and share Map to turn untyped Dapper rows into DTOs. Save sends the whole DTO in one call.
 * Failures are logged and turned into an empty list, null or 0.
 */
using Admin.DTO;
using Admin.Repository.Connection;
using Dapper;
using Microsoft.Extensions.Logging;
using System.Data;

namespace Admin.Repository.APIAccessConfiguration;

/// <summary>
/// API access settings. Flag=0 lists all, Flag=1 loads a single entry; Save passes
/// the update flag as @Flag.
/// </summary>
public class APIAccessConfigurationRepository : IAPIAccessConfigurationRepository
{
    private readonly IDbConnectionFactory _cf;
    private readonly ILogger<APIAccessConfigurationRepository> _logger;

    public APIAccessConfigurationRepository(IDbConnectionFactory cf, ILogger<APIAccessConfigurationRepository> logger)
    { _cf = cf; _logger = logger; }

    public async Task<List<APIAccessConfigurationDTO>> List()
    {
        try
        {
            using var conn = _cf.Create();
            var p = new DynamicParameters();
            p.Add("@Flag", 0, DbType.Int32);
            // The list call still sends an id, using 0, so the procedure always receives both
            // parameters.
            p.Add("@ApiAccessId", 0L, DbType.Int64);
            var rows = await conn.QueryAsync("SelectAPIAccessUserDetails", p, commandType: CommandType.StoredProcedure);
            return rows.Cast<IDictionary<string, object?>>().Select(Map).ToList();
        }
        catch (Exception ex) { _logger.LogWarning(ex, "SelectAPIAccessUserDetails (list) failed"); return new List<APIAccessConfigurationDTO>(); }
    }

    public async Task<APIAccessConfigurationDTO?> GetById(long apiAccessId)
    {
        // A zero or negative id returns null without touching the database.
        if (apiAccessId <= 0) return null;
        try
        {
            using var conn = _cf.Create();
            var p = new DynamicParameters();
            p.Add("@Flag", 1, DbType.Int32);
            p.Add("@ApiAccessId", apiAccessId, DbType.Int64);
            var rows = await conn.QueryAsync("SelectAPIAccessUserDetails", p, commandType: CommandType.StoredProcedure);
            // If no row comes back, FirstOrDefault yields null.
            return rows.Cast<IDictionary<string, object?>>().Select(Map).FirstOrDefault();
        }
        catch (Exception ex) { _logger.LogWarning(ex, "SelectAPIAccessUserDetails (byId) failed for Id={Id}", apiAccessId); return null; }
    }

    public async Task<int> Save(APIAccessConfigurationDTO dto, bool isUpdate)
    {
        try
        {
            using var conn = _cf.Create();
            var p = new DynamicParameters();
            p.Add("@APIAccessId", dto.APIAccessId, DbType.Int64);
            p.Add("@BranchId", dto.BranchId, DbType.Int32);
            p.Add("@AgencyId", dto.AgencyId, DbType.Int32);
            p.Add("@UserId", dto.UserId, DbType.Int32);
            // A null key or IP list is sent as an empty string.
            p.Add("@APIKey", dto.APIKey ?? string.Empty, DbType.String);
            p.Add("@IPList", dto.IPList ?? string.Empty, DbType.String);
            p.Add("@LoginType", dto.LoginType, DbType.Int32);
            // The boolean isUpdate is sent as @Flag, so the same procedure handles both insert and
            // update.
            p.Add("@Flag", isUpdate, DbType.Boolean);
            p.Add("@IsActive", dto.IsActive, DbType.Boolean);
            // Returns the number of affected rows the procedure reports, and 0 on failure.
            return await conn.ExecuteAsync("UpdateAPIAccessDetails", p, commandType: CommandType.StoredProcedure);
        }
        catch (Exception ex) { _logger.LogWarning(ex, "UpdateAPIAccessDetails failed for Id={Id}", dto.APIAccessId); return 0; }
    }

    /// <summary>
    /// Reads each column by name from the row dictionary; APIAccessId is read as a long to match
    /// the Int64 parameter used for it.
    /// </summary>
    private static APIAccessConfigurationDTO Map(IDictionary<string, object?> d) => new()
    {
        APIAccessId = RowAccess.GetLong(d, "APIAccessId"),
        BranchId    = RowAccess.GetInt(d, "BranchId"),
        AgencyId    = RowAccess.GetInt(d, "AgencyId"),
        UserId      = RowAccess.GetInt(d, "UserId"),
        UserName    = RowAccess.GetString(d, "UserName"),
        BranchName  = RowAccess.GetString(d, "BranchName"),
        AgencyName  = RowAccess.GetString(d, "AgencyName"),
        APIKey      = RowAccess.GetString(d, "APIKey"),
        IPList      = RowAccess.GetString(d, "IPList"),
        LoginType   = RowAccess.GetInt(d, "LoginType"),
        IsActive    = RowAccess.GetBool(d, "IsActive"),
    };
}
