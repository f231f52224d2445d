/*
 * Reads and writes per-branch supplier settings for destination partners through four stored
 * procedures. Each call creates its own connection from the injected factory and disposes it
 * before returning. Reads come back as untyped Dapper rows and are mapped by column name: a
 * lighter mapping is used for the list and a fuller one for a single record. Every failure is
 * logged as a warning and turned into an empty list, null, 0 or false, so callers never see an
 * exception but cannot tell a failure from an empty result.
 */
using System.Data;
using Admin.DTO;
using Admin.Repository.Connection;
using Dapper;
using Microsoft.Extensions.Logging;

namespace Admin.Repository.DMCSupplierConfiguration;

public class DMCSupplierConfigurationRepository : IDMCSupplierConfigurationRepository
{
    private readonly IDbConnectionFactory _cf;
    private readonly ILogger<DMCSupplierConfigurationRepository> _logger;

    public DMCSupplierConfigurationRepository(IDbConnectionFactory cf, ILogger<DMCSupplierConfigurationRepository> logger) { _cf = cf; _logger = logger; }

    public async Task<List<DMCSupplierConfigurationItemDTO>> List()
    {
        try
        {
            using var conn = _cf.Create();
            var rows = await conn.QueryAsync("SelectAllDMCSettings", commandType: CommandType.StoredProcedure);
            // Dapper's untyped rows implement IDictionary<string, object>, so this cast lets the
            // shared mappers read columns by name; a procedure that returns no rows gives an empty
            // list.
            return rows.Cast<IDictionary<string, object?>>().Select(MapList).ToList();
        }
        catch (Exception ex) { _logger.LogWarning(ex, "SelectAllDMCSettings failed"); return new List<DMCSupplierConfigurationItemDTO>(); }
    }

    public async Task<DMCSupplierConfigurationItemDTO?> GetById(int dmcId)
    {
        try
        {
            using var conn = _cf.Create();
            var p = new DynamicParameters();
            p.Add("@DMCId", dmcId, DbType.Int32);
            var rows = await conn.QueryAsync("SelectDMCSettingsById", p, commandType: CommandType.StoredProcedure);
            // Only the first row is mapped and any further rows are ignored; no row and a failed
            // call both give null.
            return rows.Cast<IDictionary<string, object?>>().Select(MapById).FirstOrDefault();
        }
        catch (Exception ex) { _logger.LogWarning(ex, "SelectDMCSettingsById failed for Id={Id}", dmcId); return null; }
    }

    public async Task<int> Save(DMCSupplierConfigurationSaveRequest req)
    {
        try
        {
            using var conn = _cf.Create();
            var p = new DynamicParameters();
            p.Add("@IATABranchId", req.IATABranchId, DbType.Int32);
            p.Add("@TransactionTypeId", req.TransactionTypeId, DbType.Int32);
            p.Add("@DMCAgencyIds", req.DMCAgencyId, DbType.Int32);
            // A null HapIds is sent as an empty string, not as a database NULL.
            p.Add("@DMCHapIds", req.HapIds ?? string.Empty, DbType.String);
            // Returns the affected-row count the procedure reports, and 0 when the call throws, so
            // 0 alone does not show whether the save failed or simply changed nothing.
            return await conn.ExecuteAsync("UpdateDMCAPISettings", p, commandType: CommandType.StoredProcedure);
        }
        catch (Exception ex) { _logger.LogWarning(ex, "UpdateDMCAPISettings failed"); return 0; }
    }

    public async Task<bool> Delete(int dmcId)
    {
        try
        {
            using var conn = _cf.Create();
            var p = new DynamicParameters();
            p.Add("@DMCId", dmcId, DbType.Int32);
            var rows = await conn.ExecuteAsync("DeleteDMCSettings", p, commandType: CommandType.StoredProcedure);
            // True only when at least one row is reported deleted; an unknown id and a failed call
            // both give false.
            return rows > 0;
        }
        catch (Exception ex) { _logger.LogWarning(ex, "DeleteDMCSettings failed for Id={Id}", dmcId); return false; }
    }

    /// <summary>
    /// List rows keep the DMCAgencyId column as text in AgencyIds and read no transaction type id.
    /// </summary>
    private static DMCSupplierConfigurationItemDTO MapList(IDictionary<string, object?> d) => new()
    {
        DMCId = RowAccess.GetInt(d, "DMCId"),
        IATABranchId = RowAccess.GetInt(d, "IATABranchId"),
        TransactionTypeName = RowAccess.GetString(d, "PropertyType"),
        AgencyIds = RowAccess.GetString(d, "DMCAgencyId"),
        HapIds = RowAccess.GetString(d, "HapIds"),
    };

    /// <summary>
    /// Single-record rows read the same DMCAgencyId column as a number into DMCAgencyId, and also
    /// fill TransactionTypeId and HapIdList.
    /// </summary>
    private static DMCSupplierConfigurationItemDTO MapById(IDictionary<string, object?> d) => new()
    {
        DMCId = RowAccess.GetInt(d, "DMCId"),
        IATABranchId = RowAccess.GetInt(d, "IATABranchId"),
        TransactionTypeName = RowAccess.GetString(d, "PropertyType"),
        TransactionTypeId = RowAccess.GetInt(d, "TransactionTypeId"),
        DMCAgencyId = RowAccess.GetInt(d, "DMCAgencyId"),
        HapIds = RowAccess.GetString(d, "HapIds"),
        HapIdList = RowAccess.GetString(d, "HapIdList"),
    };
}
