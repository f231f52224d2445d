/*
 * Reads sales channels, per-branch supplier options and existing channel-supplier activation
 * settings through stored procedures, and rewrites the activation set for one property type and
 * branch. Each read opens its own connection from the factory and turns Dapper's dynamic rows into
 * dictionaries read through RowAccess. On any exception a read logs a warning and returns an empty
 * list, so an empty result can mean either no data or a failed call. SaveConfig is the only
 * writer: it deletes and then inserts inside one transaction, so the delete only stays in place if
 * the insert also succeeds.
 */
using System.Data;
using Dapper;
using Admin.Repository.Connection;
using Admin.DTO;
using System.Linq;
using Microsoft.Extensions.Logging;
namespace Admin.Repository.SupplierActivation;

public class SupplierActivationRepository : ISupplierActivationRepository
{
    private readonly IDbConnectionFactory _cf;
    private readonly ILogger<SupplierActivationRepository> _logger;

    public SupplierActivationRepository(IDbConnectionFactory cf, ILogger<SupplierActivationRepository> logger)
    {
        _cf = cf;
        _logger = logger;
    }

    public async Task<List<SalesChannelDTO>> GetSalesChannels()
    {
        try
        {
            using var conn = _cf.Create();
            var rows = await conn.QueryAsync("GetSalesChanels", commandType: CommandType.StoredProcedure);
            // Only channels with a positive id are kept, and id 4 is always dropped even when the
            // procedure returns it.
            return rows.Cast<IDictionary<string, object>>()
                .Select(d => new SalesChannelDTO
                {
                    SalesChanelID = RowAccess.GetInt(d, "SalesChanelID"),
                    Chanel = RowAccess.GetString(d, "Chanel"),
                    IsActive = RowAccess.GetBool(d, "IsActive")
                })
                .Where(x => x.SalesChanelID > 0 && x.SalesChanelID != 4)
                .ToList();
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "GetSalesChanels failed");
            return [];
        }
    }

    public async Task<List<SupplierProductOption>> GetSuppliers(int transactionTypeId, int branchId)
    {
        // Non-positive ids return an empty list without touching the database.
        if (branchId <= 0 || transactionTypeId <= 0) return [];
        try
        {
            using var conn = _cf.Create();
            var ps = new DynamicParameters();
            // The api filter is always sent as 0, so only branchId varies between calls.
            ps.Add("@apiId", 0, DbType.Int32);
            ps.Add("@branchId", branchId, DbType.Int32);
            var rows = await conn.QueryAsync("SelectAllApiCredentialsByApiidFromHapBranchReln", ps,
                commandType: CommandType.StoredProcedure);
            // The transaction-type filter and the name ordering below run after grouping. A
            // supplier with no credential name sorts as an empty string, so it comes before named
            // ones.
            var list = rows.Cast<IDictionary<string, object>>().ToList();
            // Rows carry Key/Value columns and are grouped by HapId, giving one option per HapId,
            // and groups whose HapId is 0 or negative are discarded. Example: three rows with
            // HapId 7 and Keys "Credential Name", "User" and "Url" become one option for 7, whose
            // CredentialName is the Value from the "Credential Name" row.
            return list
                .GroupBy(d => RowAccess.GetInt(d, "HapId"))
                .Where(g => g.Key > 0)
                .Select(g =>
                {
                    // APIId and TransactionTypeID come only from the group's first row; different
                    // values in later rows of the same group are ignored.
                    var first = g.First();
                    // The key match is exact and case-sensitive, and a group without such a row
                    // gets a null CredentialName.
                    var credRow = g.FirstOrDefault(d => string.Equals(RowAccess.GetString(d, "Key"), "Credential Name", StringComparison.Ordinal));
                    return new SupplierProductOption
                    {
                        IntHapId = g.Key,
                        APIId = RowAccess.GetInt(first, "APIId"),
                        TransactionTypeID = RowAccess.GetInt(first, "TransactionTypeId"),
                        CredentialName = credRow is null ? null : RowAccess.GetString(credRow, "Value")
                    };
                })
                .Where(s => s.TransactionTypeID == transactionTypeId)
                .OrderBy(s => s.CredentialName ?? string.Empty)
                .ToList();
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex,
                "SelectAllApiCredentialsByApiidFromHapBranchReln failed for Tx={Tx} Branch={Br}",
                transactionTypeId, branchId);
            return [];
        }
    }

    public async Task<List<SupplierChannelConfigEntry>> GetConfigDetails(int propertyType, int branchId)
    {
        if (propertyType <= 0 || branchId <= 0) return [];
        try
        {
            using var conn = _cf.Create();
            var ps = new DynamicParameters();
            ps.Add("@PropertyType", propertyType, DbType.Int32);
            ps.Add("@BranchId", branchId, DbType.Int32);
            var rows = await conn.QueryAsync("GetSalesChanelConfigurationDetails", ps,
                commandType: CommandType.StoredProcedure);
            // Each result row maps to one entry, and the SalesChanelID column is stored in
            // ChanelID.
            return rows.Cast<IDictionary<string, object>>().Select(d => new SupplierChannelConfigEntry
            {
                ChanelID = RowAccess.GetInt(d, "SalesChanelID"),
                HapId = RowAccess.GetInt(d, "HapId"),
                IsActive = RowAccess.GetBool(d, "IsActive"),
                PropertyType = RowAccess.GetInt(d, "PropertyType"),
                BranchId = RowAccess.GetInt(d, "BranchId")
            }).ToList();
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex,
                "GetSalesChanelConfigurationDetails failed for Property={Pt} Branch={Br}",
                propertyType, branchId);
            return [];
        }
    }

    /// <summary>
    /// Returns 0 when either id is non-positive or when the transaction was rolled back. Any
    /// committed save returns at least 1: a delete-only save with no rows reports 1, and an insert
    /// that reports 5 affected rows returns 5.
    /// </summary>
    public async Task<int> SaveConfig(int propertyType, int branchId, IEnumerable<SupplierChannelMappingRow> activeRows)
    {
        if (propertyType <= 0 || branchId <= 0) return 0;
        // Opening the connection and beginning the transaction sit outside the try, so their
        // exceptions reach the caller instead of producing 0.
        using var conn = _cf.Create();
        await conn.OpenAsync();
        using var tx = conn.BeginTransaction();
        try
        {
            // Runs first and in the same transaction as the insert, so a failing insert also rolls
            // back this delete.
            var deleted = await conn.ExecuteAsync("DeleteSalesChanelMappingByScope",
                new { PropertyType = propertyType, BranchId = branchId }, transaction: tx, commandType: CommandType.StoredProcedure);

            // The column order and types must line up with the dbo.SalesChanelMappingList table
            // type it is passed as. Every row gets IsActive true.
            var dt = new DataTable();
            dt.Columns.Add("ChanelID", typeof(int));
            dt.Columns.Add("HapId", typeof(int));
            dt.Columns.Add("IsActive", typeof(bool));
            // activeRows is enumerated once, and duplicate pairs are passed through unchanged.
            foreach (var r in activeRows) dt.Rows.Add(r.ChanelID, r.HapId, true);

            var inserted = 0;
            // With no rows the insert call is skipped and only the delete is committed.
            if (dt.Rows.Count > 0)
            {
                var ps = new DynamicParameters();
                ps.Add("@PropertyType", propertyType, DbType.Int32);
                ps.Add("@BranchId", branchId, DbType.Int32);
                ps.Add("@rows", dt.AsTableValuedParameter("dbo.SalesChanelMappingList"));
                inserted = await conn.ExecuteAsync("InsertSalesChanelMappings", ps,
                    transaction: tx, commandType: CommandType.StoredProcedure);
            }

            tx.Commit();
            _logger.LogInformation(
                "SalesChanelMapping save for Property={Pt} Branch={Br}: deleted={Del}, inserted={Ins}",
                propertyType, branchId, deleted, inserted);
            return inserted > 0 ? inserted : 1;
        }
        catch (Exception ex)
        {
            tx.Rollback();
            _logger.LogWarning(ex,
                "SaveConfig failed for Property={Pt} Branch={Br}",
                propertyType, branchId);
            return 0;
        }
    }
}
