/*
 * Reads and updates corporate accounts and their users through stored procedures, opening a new
 * connection from the factory on each call and disposing it when the method ends. Blank or
 * non-positive input is turned into a -1 filter or rejected before any query runs. Every method
 * catches any exception, logs a warning and returns an empty list, 0 or false, so callers cannot
 * tell a failure from an empty result.
 */
using System.Data;
using Admin.DTO;
using Admin.Repository.Connection;
using Dapper;
using Microsoft.Extensions.Logging;

namespace Admin.Repository.CorporateUsers;

public class CorporateUsersRepository : ICorporateUsersRepository
{
    private readonly IDbConnectionFactory _cf;
    private readonly ILogger<CorporateUsersRepository> _logger;

    public CorporateUsersRepository(IDbConnectionFactory cf, ILogger<CorporateUsersRepository> logger)
    { _cf = cf; _logger = logger; }

    public async Task<List<CorporateUserListItemDTO>> ListUsers(string? corporateId, int? userId)
    {
        try
        {
            using var c = _cf.Create();
            var p = new DynamicParameters();
            p.Add("@BranchId", 0, DbType.Int32);
            p.Add("@AgencyId", 0, DbType.Int32);
            // A null or zero userId is sent as -1, so 0 becomes -1 while 42 stays 42.
            p.Add("@UserId", (userId is null or 0) ? -1 : userId.Value, DbType.Int32);
            // A null, empty or whitespace corporateId is sent as the string "-1". The parameter
            // name is spelled as it stands here.
            p.Add("@CoporateId", string.IsNullOrWhiteSpace(corporateId) ? "-1" : corporateId, DbType.String);
            var rows = await c.QueryAsync("SelectAllCorporateUsersDetails", p, commandType: CommandType.StoredProcedure);
            // Dapper's untyped rows also act as column-name dictionaries, which lets Map look up
            // each column by name.
            return rows.Cast<IDictionary<string, object?>>().Select(Map).ToList();
        }
        catch (Exception ex) { _logger.LogWarning(ex, "SelectAllCorporateUsersDetails failed"); return new(); }
    }

    public async Task<List<CorporateOptionDTO>> ListCorporates()
    {
        try
        {
            using var c = _cf.Create();
            return (await c.QueryAsync<CorporateOptionDTO>("SelectAllCorporates", commandType: CommandType.StoredProcedure)).ToList();
        }
        catch (Exception ex) { _logger.LogWarning(ex, "SelectAllCorporates failed"); return new(); }
    }

    public async Task<int> SaveCorporate(string corporateId)
    {
        // Blank ids return 0 without opening a connection.
        if (string.IsNullOrWhiteSpace(corporateId)) return 0;
        try
        {
            using var c = _cf.Create();
            var p = new DynamicParameters();
            // Trimming means " AB1 " is sent as "AB1".
            p.Add("@CorporateId", corporateId.Trim(), DbType.String);
            // Returns the affected-row count reported by the procedure.
            return await c.ExecuteAsync("UpdateCorporateDetails", p, commandType: CommandType.StoredProcedure);
        }
        catch (Exception ex) { _logger.LogWarning(ex, "UpdateCorporateDetails failed for {CorporateId}", corporateId); return 0; }
    }

    public async Task<bool> ToggleUser(int userId, bool nextIsActive)
    {
        // Zero or negative ids return false without touching the database.
        if (userId <= 0) return false;
        try
        {
            using var c = _cf.Create();
            var p = new DynamicParameters();
            p.Add("@UserId", userId, DbType.Int32);
            p.Add("@IsActive", nextIsActive, DbType.Boolean);
            var n = await c.ExecuteAsync("UpdateCorporateUserForDisable", p, commandType: CommandType.StoredProcedure);
            // Returns true only when at least one row was affected.
            return n > 0;
        }
        catch (Exception ex) { _logger.LogWarning(ex, "UpdateCorporateUserForDisable failed for {UserId}", userId); return false; }
    }

    /// <summary>
    /// UserName comes from the Uname column and falls back to UserName only when the Uname lookup
    /// gives null.
    /// </summary>
    private static CorporateUserListItemDTO Map(IDictionary<string, object?> d) => new()
    {
        UserId = RowAccess.GetInt(d, "UserId"),
        UserName = RowAccess.GetString(d, "Uname") ?? RowAccess.GetString(d, "UserName"),
        UserType = RowAccess.GetInt(d, "UserType"),
        Name = RowAccess.GetString(d, "Name"),
        CorporateId = RowAccess.GetString(d, "CorporateId"),
        IsActive = RowAccess.GetBool(d, "IsActive"),
    };
}
