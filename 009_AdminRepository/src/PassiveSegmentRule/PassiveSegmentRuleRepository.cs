/*
 * Reads and writes passive segment rules through stored procedures, opening a fresh connection
 * from the factory for each call and disposing it when the call ends. List runs the read procedure
 * for one id and maps each row through Map, and GetById reuses List. Save sends the whole request
 * in one call, and Delete reports whether any row was touched. Every method catches all
 * exceptions, logs a warning and returns an empty list, null, zero or false, so callers see a
 * failure as an empty result.
 */
using System.Data;
using Admin.DTO;
using Admin.Repository.Connection;
using Dapper;
using Microsoft.Extensions.Logging;

namespace Admin.Repository.PassiveSegmentRule;

public class PassiveSegmentRuleRepository : IPassiveSegmentRuleRepository
{
    private readonly IDbConnectionFactory _cf;
    private readonly ILogger<PassiveSegmentRuleRepository> _logger;

    public PassiveSegmentRuleRepository(IDbConnectionFactory cf, ILogger<PassiveSegmentRuleRepository> logger)
    {
        _cf = cf; _logger = logger;
    }

    public async Task<List<PassiveSegmentRuleItemDTO>> List(long id)
    {
        try
        {
            using var conn = _cf.Create();
            var p = new DynamicParameters();
            p.Add("@ID", id, DbType.Int64);
            // Dapper's untyped QueryAsync yields dynamic rows that implement IDictionary<string,
            // object>, which lets Map look columns up by name.
            var rows = await conn.QueryAsync("GetPassiveSegmentRule",
                p, commandType: CommandType.StoredProcedure);
            return rows.Cast<IDictionary<string, object>>().Select(Map).ToList();
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "GetPassiveSegmentRule failed for Id={Id}", id);
            return new List<PassiveSegmentRuleItemDTO>();
        }
    }

    /// <summary>
    /// Ids of zero or below return null without touching the database. Otherwise the first mapped
    /// row wins, and null comes back when the procedure yields no rows or List failed.
    /// </summary>
    public async Task<PassiveSegmentRuleItemDTO?> GetById(long id)
        => id > 0 ? (await List(id)).FirstOrDefault() : null;

    public async Task<int> Save(PassiveSegmentRuleSaveRequest req)
    {
        try
        {
            using var conn = _cf.Create();
            var p = new DynamicParameters();
            p.Add("@PassiveSegmentRuleId", req.PassiveSegmentRuleId, DbType.Int64);
            // Null text fields are sent as empty strings, so the procedure never gets a database
            // null for the title, airlines or sales channel list.
            p.Add("@Tittle", req.Tittle ?? string.Empty, DbType.String, size: 50);
            p.Add("@TransactionTypeId", req.TransactionTypeId, DbType.Int32);
            p.Add("@Supplier", req.Supplier, DbType.Int32);
            p.Add("@PassiveSegmentGDS", req.PassiveSegmentGDS, DbType.Int32);
            p.Add("@Airlines", req.Airlines ?? string.Empty, DbType.String, size: 100);
            p.Add("@SalesChanelIDs", req.SalesChanelIDs ?? string.Empty, DbType.String, size: 100);
            // Returns the row count reported by ExecuteAsync, so zero can mean either no rows
            // changed or the call threw.
            return await conn.ExecuteAsync("SaveUpdatePassiveSegmentRule", p, commandType: CommandType.StoredProcedure);
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "SaveUpdatePassiveSegmentRule failed");
            return 0;
        }
    }

    public async Task<bool> Delete(long id)
    {
        try
        {
            using var conn = _cf.Create();
            var p = new DynamicParameters();
            p.Add("@ID", id, DbType.Int64);
            // A reported count of 1 gives true, while 0 or a thrown error gives false.
            return await conn.ExecuteAsync("DeletePassiveSegmentRule", p, commandType: CommandType.StoredProcedure) > 0;
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "DeletePassiveSegmentRule failed for Id={Id}", id);
            return false;
        }
    }

    private static PassiveSegmentRuleItemDTO Map(IDictionary<string, object> d) => new()
    {
        PassiveSegmentRuleId     = RowAccess.GetLong(d, "PassiveSegmentRuleId"),
        Tittle                   = RowAccess.GetString(d, "Tittle"),
        TransactionTypeId        = RowAccess.GetInt(d, "TransactionTypeId"),
        TransactionType          = RowAccess.GetString(d, "TransactionType"),
        Supplier                 = RowAccess.GetInt(d, "Supplier"),
        SupplierApi              = RowAccess.GetString(d, "SupplierApi") ?? RowAccess.GetString(d, "SupplierName"),
        PassiveSegmentGDS        = RowAccess.GetInt(d, "PassiveSegmentGDS"),
        PassiveSegmentGDSApi     = RowAccess.GetString(d, "PassiveSegmentGDSApi"),
        Airlines                 = RowAccess.GetString(d, "Airlines"),
        SalesChanelIDs           = RowAccess.GetString(d, "SalesChanelIDs"),
    };
}
