/*
 * Keeps cache settings for each branch and agency: a header row with L1 and L2 cache switches and
 * an active flag, plus supplier timeouts in minutes for each layer. One stored procedure reads
 * headers, with a flag that selects either all headers (0) or one by id (1). A second procedure
 * reads supplier timeouts for one layer. GetById chains the two, loading the header first and then
 * its L1 and L2 lists. Writes are split the same way, with SaveHeader storing the header and
 * InsertSupplierTimeout storing one supplier timeout keyed by a CacheManagementId. Errors are
 * logged as warnings and returned as empty lists, null or 0.
 */
using System.Data;
using Admin.DTO;
using Admin.Repository.Connection;
using Dapper;
using Microsoft.Extensions.Logging;

namespace Admin.Repository.CacheManagement;

public class CacheManagementRepository : ICacheManagementRepository
{
    /// <summary>
    /// Every method, the private supplier lookup included, creates and disposes its own connection,
    /// so one GetById call uses three connections in sequence.
    /// </summary>
    private readonly IDbConnectionFactory _cf;
    private readonly ILogger<CacheManagementRepository> _logger;

    public CacheManagementRepository(IDbConnectionFactory cf, ILogger<CacheManagementRepository> logger) { _cf = cf; _logger = logger; }

    public async Task<List<CacheManagementDTO>> List()
    {
        try
        {
            using var conn = _cf.Create();
            var p = new DynamicParameters();
            p.Add("@Flag", 0, DbType.Int32);            // Get all
            p.Add("@CacheManagementId", 0L, DbType.Int64);
            var rows = await conn.QueryAsync("SelectCacheManagementSettings", p, commandType: CommandType.StoredProcedure);
            // Only header columns are mapped here; supplier timeout lists are loaded only by
            // GetById.
            return rows.Cast<IDictionary<string, object?>>().Select(MapHeader).ToList();
        }
        catch (Exception ex) { _logger.LogWarning(ex, "SelectCacheManagementSettings (list) failed"); return new List<CacheManagementDTO>(); }
    }

    public async Task<CacheManagementDTO?> GetById(long cacheManagementId)
    {
        // Ids of 0 or below return null without any database call, e.g. GetById(0) or GetById(-5).
        if (cacheManagementId <= 0) return null;
        try
        {
            using var conn = _cf.Create();
            var p = new DynamicParameters();
            p.Add("@Flag", 1, DbType.Int32);            // Get By ID
            p.Add("@CacheManagementId", cacheManagementId, DbType.Int64);
            var rows = await conn.QueryAsync("SelectCacheManagementSettings", p, commandType: CommandType.StoredProcedure);
            // Only the first header row is used; when there is none, null is returned and neither
            // supplier lookup runs.
            var header = rows.Cast<IDictionary<string, object?>>().Select(MapHeader).FirstOrDefault();
            if (header == null) return null;

            // The two supplier loads run one after the other once the header is found.
            // GetSuppliers catches its own errors, so a failed L1 or L2 lookup leaves that list
            // empty while the header is still returned.
            header.L1CacheSuppliers = await GetSuppliers(header.CacheManagementId, 1);   // flag 1 = L1
            header.L2CacheSuppliers = await GetSuppliers(header.CacheManagementId, 2);   // flag 2 = L2
            return header;
        }
        catch (Exception ex) { _logger.LogWarning(ex, "SelectCacheManagementSettings (byId) failed for Id={Id}", cacheManagementId); return null; }
    }

    /// <summary>
    /// The layer value does two jobs: it is sent to the procedure as its flag, and it is passed on
    /// to MapSupplier to pick the timeout column.
    /// </summary>
    private async Task<List<CacheSupplierTimeoutDTO>> GetSuppliers(long cacheManagementId, int layer)
    {
        try
        {
            using var conn = _cf.Create();
            var p = new DynamicParameters();
            p.Add("@Flag", layer, DbType.Int32);        // 1 = L1, 2 = L2
            p.Add("@CacheManagementId", cacheManagementId, DbType.Int64);
            var rows = await conn.QueryAsync("SelectCacheManagementSuppliersSettings", p, commandType: CommandType.StoredProcedure);
            return rows.Cast<IDictionary<string, object?>>().Select(d => MapSupplier(d, layer)).ToList();
        }
        catch (Exception ex) { _logger.LogWarning(ex, "SelectCacheManagementSuppliersSettings failed for Id={Id} Layer={Layer}", cacheManagementId, layer); return new List<CacheSupplierTimeoutDTO>(); }
    }

    public async Task<long> SaveHeader(CacheManagementDTO dto, bool isDisable)
    {
        try
        {
            using var conn = _cf.Create();
            var p = new DynamicParameters();
            p.Add("@CacheManagementId", dto.CacheManagementId, DbType.Int32);
            p.Add("@IATABranchId", dto.IATABranchId, DbType.Int32);
            p.Add("@AgencyId", dto.AgencyId, DbType.Int32);
            p.Add("@IsL1CacheEnabled", dto.IsL1CacheEnabled, DbType.Boolean);
            p.Add("@IsL2CacheEnabled", dto.IsL2CacheEnabled, DbType.Boolean);
            p.Add("@IsActive", dto.IsActive, DbType.Boolean);
            p.Add("@CreatedBy", dto.CreatedBy ?? string.Empty, DbType.String);
            // When CreatedOn is null, the server's current local time is sent in its place.
            p.Add("@CreatedOn", dto.CreatedOn ?? DateTime.Now, DbType.DateTime);
            p.Add("@IsDisable", isDisable, DbType.Boolean);

            // The result is the first column of the first row the procedure yields, read as a
            // nullable long; no row, a NULL value or an exception all give 0.
            return await conn.ExecuteScalarAsync<long?>("UpdateCacheManagementSettings", p, commandType: CommandType.StoredProcedure) ?? 0;
        }
        catch (Exception ex) { _logger.LogWarning(ex, "UpdateCacheManagementSettings failed for Id={Id}", dto.CacheManagementId); return 0; }
    }

    /// <summary>
    /// Writes one supplier timeout row for a header. Here the layer is chosen by the isL1Cache
    /// boolean, while the reads use layer numbers 1 and 2; editFlag is passed through unchanged.
    /// </summary>
    public async Task<int> InsertSupplierTimeout(CacheSupplierTimeoutDTO dto, bool editFlag, bool isL1Cache)
    {
        try
        {
            using var conn = _cf.Create();
            var p = new DynamicParameters();
            p.Add("@CacheManagementId", dto.CacheManagementId, DbType.Int32);
            p.Add("@SupplierId", dto.SupplierId, DbType.Int32);
            p.Add("@CacheTimeOut", dto.CacheTimeOut, DbType.Int32);
            p.Add("@EditFlag", editFlag, DbType.Boolean);
            p.Add("@IsL1Cache", isL1Cache, DbType.Boolean);
            // Returns the affected-row count, or 0 when the call throws.
            return await conn.ExecuteAsync("InsertTimeOutSettings", p, commandType: CommandType.StoredProcedure);
        }
        catch (Exception ex) { _logger.LogWarning(ex, "InsertTimeOutSettings failed for CacheId={Id} Supplier={SupplierId}", dto.CacheManagementId, dto.SupplierId); return 0; }
    }

    // Flag 0 (list) and Flag 1 (header row) both return the same header column shape.
    private static CacheManagementDTO MapHeader(IDictionary<string, object?> d) => new()
    {
        CacheManagementId = RowAccess.GetInt(d, "IDCacheManagement"),
        IsActive = RowAccess.GetBool(d, "IsActive"),
        IATABranchId = RowAccess.GetInt(d, "IDIataBranch"),
        BranchName = RowAccess.GetString(d, "BranchName"),
        AgencyId = RowAccess.GetInt(d, "IDAgency"),
        AgencyName = RowAccess.GetString(d, "AgencyName"),
        IsL1CacheEnabled = RowAccess.GetBool(d, "L1CacheEnabled"),
        IsL2CacheEnabled = RowAccess.GetBool(d, "L2CacheEnabled"),
        CreatedBy = RowAccess.GetString(d, "CreatedBy"),
        CreatedOn = RowAccess.GetDateTime(d, "CreatedOn"),
    };

    // L1 and L2 supplier rows come back with different timeout column names
    // (L1CacheTimeoutInMinutes / L2CacheTimeoutInMinutes).
    private static CacheSupplierTimeoutDTO MapSupplier(IDictionary<string, object?> d, int layer) => new()
    {
        CacheManagementId = RowAccess.GetInt(d, "IDCacheManagement"),
        SupplierId = RowAccess.GetInt(d, "Supplier"),
        CacheTimeOut = layer == 1 ? RowAccess.GetInt(d, "L1CacheTimeoutInMinutes") : RowAccess.GetInt(d, "L2CacheTimeoutInMinutes"),
    };
}
