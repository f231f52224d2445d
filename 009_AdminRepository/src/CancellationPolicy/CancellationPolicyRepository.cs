/*
 * Lists, loads, saves and toggles hotel cancellation and expiry policies through one stored
 * procedure, whose action is chosen by the flag value. Every call starts from the full parameter
 * set built by BaseParams and overrides only what it needs. Rows come back as dictionaries and are
 * turned into DTOs by Map.
 */
using Admin.DTO;
using Admin.Repository.Connection;
using Dapper;
using Microsoft.Extensions.Logging;
using System.Data;

namespace Admin.Repository.CancellationPolicy;

// Cancellation/expiry policies via ManagetHotelPolicy (Flag 1=list, 2=by id,
// 3=save, 4=toggle). Reads swallow SQL errors to "no rows"; the writes report
// false on failure.
public class CancellationPolicyRepository : ICancellationPolicyRepository
{
    private readonly IDbConnectionFactory _cf;
    private readonly ILogger<CancellationPolicyRepository> _logger;

    public CancellationPolicyRepository(IDbConnectionFactory cf, ILogger<CancellationPolicyRepository> logger)
    { _cf = cf; _logger = logger; }

    public async Task<List<CancellationPolicyDTO>> List()
    {
        try
        {
            using var c = _cf.Create();
            var rows = (await c.QueryAsync("ManagetHotelPolicy", BaseParams(flag: 1),
                commandType: CommandType.StoredProcedure)).Cast<IDictionary<string, object?>>().ToList();
            // Every returned row becomes a DTO, and an exception yields an empty list.
            return rows.Select(Map).ToList();
        }
        catch (Exception ex) { _logger.LogWarning(ex, "ManagetHotelPolicy (list) failed"); return new List<CancellationPolicyDTO>(); }
    }

    public async Task<CancellationPolicyDTO?> GetById(long policyId)
    {
        // Non-positive ids return null without touching the database.
        if (policyId <= 0) return null;
        try
        {
            using var c = _cf.Create();
            var rows = (await c.QueryAsync("ManagetHotelPolicy",
                BaseParams(flag: 2, policyId: policyId), commandType: CommandType.StoredProcedure)).Cast<IDictionary<string, object?>>().ToList();
            // Only the first row is used when the procedure returns several.
            return rows.Count > 0 ? Map(rows[0]) : null;
        }
        catch (Exception ex) { _logger.LogWarning(ex, "ManagetHotelPolicy (by id) failed for {PolicyId}", policyId); return null; }
    }

    public async Task<bool> Save(CancellationPolicySaveRequest req)
    {
        try
        {
            using var c = _cf.Create();
            // The sign of the stored day count encodes direction: Days 3 with IsAfter false is
            // sent as -3, and with IsAfter true as 3.
            var signedDays = req.IsAfter ? req.Days : -1 * req.Days; // +after / -prior
            var p = BaseParams(flag: 3, policyId: req.PolicyId, api: req.Api, days: signedDays,
                transactionTypeId: req.TransactionTypeId);
            var n = await c.ExecuteAsync("ManagetHotelPolicy", p, commandType: CommandType.StoredProcedure);
            // Any non-negative affected-row count, zero included, counts as success, so only a
            // negative count or an exception gives false.
            return n >= 0;
        }
        catch (Exception ex) { _logger.LogWarning(ex, "ManagetHotelPolicy (save) failed"); return false; }
    }

    public async Task<bool> Toggle(long policyId, int api, bool newStatus)
    {
        // Non-positive ids are refused before any connection is opened.
        if (policyId <= 0) return false;
        try
        {
            using var c = _cf.Create();
            var p = BaseParams(flag: 4, policyId: policyId, api: api, status: newStatus);
            var n = await c.ExecuteAsync("ManagetHotelPolicy", p, commandType: CommandType.StoredProcedure);
            return n >= 0;
        }
        catch (Exception ex) { _logger.LogWarning(ex, "ManagetHotelPolicy (toggle) failed for {PolicyId}", policyId); return false; }
    }

    /// <summary>
    /// Every parameter is always sent; callers override only some, and Status defaults to true, so
    /// list, get and save calls all pass Status true.
    /// </summary>
    private static DynamicParameters BaseParams(int flag = 0, long policyId = 0L, int api = 0, int days = 0, bool status = true, int transactionTypeId = 0)
    {
        var p = new DynamicParameters();
        p.Add("@PolicyId", policyId, DbType.Int64);
        p.Add("@API", api, DbType.Byte);
        p.Add("@Days", days, DbType.Int32);
        p.Add("@Flag", flag, DbType.Byte);
        p.Add("@Status", status, DbType.Boolean);
        // The timestamp comes from the application server's local clock at the moment the
        // parameters are built.
        p.Add("@paramGetDate", DateTime.Now, DbType.DateTime);
        // Only the write (flag 3) passes a type; reads (1/2) and toggle keep the
        // default 0.
        p.Add("@TransactionTypeId", transactionTypeId, DbType.Int32);
        return p;
    }

    /// <summary>
    /// Column "Id" fills PolicyId, and Days keeps the signed value stored by Save, so a negative
    /// number here means days before.
    /// </summary>
    private static CancellationPolicyDTO Map(IDictionary<string, object?> d) =>
        new()
        {
            PolicyId = RowAccess.GetLong(d, "Id"),
            Api = RowAccess.GetInt(d, "API"),
            Days = RowAccess.GetInt(d, "Days"),
            UpdatedDate = RowAccess.GetDateTime(d, "UpdatedDate"),
            IsActive = RowAccess.GetBool(d, "IsActive"),
            TransactionTypeId = RowAccess.GetInt(d, "TransactionTypeId"),
            TransactionType = RowAccess.GetString(d, "TransactionType"),
        };
}
