/*
 * Reads and writes the two app-download reward settings, loyalty points and discount codes,
 * through stored procedures on a fresh connection per call. List and single-item reads share one
 * select procedure per setting and differ only in the Id they pass. Rows are mapped through
 * MapLoyalty or MapDiscount. Each method catches its own exceptions, logs a warning and returns an
 * empty list, null or 0 instead of throwing.
 */
using Admin.DTO;
using Admin.Repository.Connection;
using Dapper;
using Microsoft.Extensions.Logging;
using System.Data;

namespace Admin.Repository.ApplicationDownloadManagement;

/// <summary>
/// CRUD for the application-download loyalty and discount settings through stored procedures.
/// </summary>
public class ApplicationDownloadManagementRepository : IApplicationDownloadManagementRepository
{
    /// <summary>
    /// Every method creates its own connection from this factory and disposes it at the end of its
    /// using scope, so calls never share a connection.
    /// </summary>
    private readonly IDbConnectionFactory _cf;
    private readonly ILogger<ApplicationDownloadManagementRepository> _logger;

    public ApplicationDownloadManagementRepository(IDbConnectionFactory cf, ILogger<ApplicationDownloadManagementRepository> logger)
    {
        _cf = cf;
        _logger = logger;
    }

    /// <summary>
    /// Calls the same procedure as GetLoyaltyById, but with Id 0 rather than a real key, and maps
    /// every returned row.
    /// </summary>
    public async Task<List<AppDownloadLoyaltyDTO>> ListLoyalty()
    {
        try
        {
            using var conn = _cf.Create();
            var rows = await conn.QueryAsync("SelectLoyaltyPointsSettings", new { Id = 0L }, commandType: CommandType.StoredProcedure);
            // Dapper's untyped rows can be viewed as string-keyed dictionaries, which is the shape
            // MapLoyalty reads columns from.
            return rows.Cast<IDictionary<string, object>>().Select(MapLoyalty).ToList();
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "SelectLoyaltyPointsSettings list failed");
            return new List<AppDownloadLoyaltyDTO>();
        }
    }

    public async Task<AppDownloadLoyaltyDTO?> GetLoyaltyById(long id)
    {
        try
        {
            using var conn = _cf.Create();
            var rows = await conn.QueryAsync("SelectLoyaltyPointsSettings", new { Id = id }, commandType: CommandType.StoredProcedure);
            // Only the first mapped row is returned, and no rows gives null. A logged failure also
            // gives null, so callers cannot tell a missing record from a database error.
            return rows.Cast<IDictionary<string, object>>().Select(MapLoyalty).FirstOrDefault();
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "SelectLoyaltyPointsSettings by Id={Id} failed", id);
            return null;
        }
    }

    public async Task<int> SaveLoyalty(AppDownloadLoyaltyDTO dto)
    {
        try
        {
            using var conn = _cf.Create();
            var p = new DynamicParameters();
            p.Add("@LoyaltyId", dto.AppDownloadLoyaltyId);
            // A null date is sent as DBNull with an explicit DateTime type, so the procedure
            // receives a database null.
            p.Add("@FromDate", dto.FromDate ?? (object)DBNull.Value, DbType.DateTime);
            p.Add("@ToDate", dto.ToDate ?? (object)DBNull.Value, DbType.DateTime);
            p.Add("@LoyaltyPoint", dto.LoyaltyPoint);
            p.Add("@IsActive", dto.IsActive);
            // Returns the affected row count. A caught failure also returns 0, so 0 covers both
            // "no change" and an error.
            return await conn.ExecuteAsync("SaveAppDownloadLoyalty", p, commandType: CommandType.StoredProcedure);
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "SaveAppDownloadLoyalty failed");
            return 0;
        }
    }

    public async Task<int> DeleteLoyalty(long id)
    {
        try
        {
            using var conn = _cf.Create();
            return await conn.ExecuteAsync("DeleteLoyaltyPointsSettingById", new { Id = id }, commandType: CommandType.StoredProcedure);
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "DeleteLoyaltyPointsSettingById failed for Id={Id}", id);
            return 0;
        }
    }

    public async Task<List<AppDownloadDiscountDTO>> ListDiscount()
    {
        try
        {
            using var conn = _cf.Create();
            // Uses the same Id 0 call as ListLoyalty, against the discount procedure.
            var rows = await conn.QueryAsync("SelectAppDownloadDiscounts", new { Id = 0L }, commandType: CommandType.StoredProcedure);
            return rows.Cast<IDictionary<string, object>>().Select(MapDiscount).ToList();
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "SelectAppDownloadDiscounts list failed");
            return new List<AppDownloadDiscountDTO>();
        }
    }

    public async Task<AppDownloadDiscountDTO?> GetDiscountById(long id)
    {
        try
        {
            using var conn = _cf.Create();
            var rows = await conn.QueryAsync("SelectAppDownloadDiscounts", new { Id = id }, commandType: CommandType.StoredProcedure);
            // The first row wins, and null means either no match or a logged failure.
            return rows.Cast<IDictionary<string, object>>().Select(MapDiscount).FirstOrDefault();
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "SelectAppDownloadDiscounts by Id={Id} failed", id);
            return null;
        }
    }

    public async Task<int> SaveDiscount(AppDownloadDiscountDTO dto)
    {
        try
        {
            using var conn = _cf.Create();
            var p = new DynamicParameters();
            p.Add("@DiscountId", dto.AppCoponDiscountId);
            p.Add("@FromDate", dto.FromDate ?? (object)DBNull.Value, DbType.DateTime);
            p.Add("@ToDate", dto.ToDate ?? (object)DBNull.Value, DbType.DateTime);
            // A null code is sent as an empty string, not a database null, unlike the dates above.
            p.Add("@Code", dto.Code ?? string.Empty);
            p.Add("@NoOfBookings", dto.NoOfBookings);
            p.Add("@Discount", dto.Discount);
            p.Add("@IsActive", dto.IsActive);
            return await conn.ExecuteAsync("SaveAppDownloadDiscount", p, commandType: CommandType.StoredProcedure);
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "SaveAppDownloadDiscount failed");
            return 0;
        }
    }

    public async Task<int> DeleteDiscount(long id)
    {
        try
        {
            using var conn = _cf.Create();
            // As in DeleteLoyalty, 0 means either nothing was deleted or a failure was logged.
            return await conn.ExecuteAsync("DeleteAppDownloadDiscountById", new { Id = id }, commandType: CommandType.StoredProcedure);
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "DeleteAppDownloadDiscountById failed for Id={Id}", id);
            return 0;
        }
    }

    /// <summary>
    /// Builds a loyalty DTO from one row by column name, so these names must match the columns
    /// SelectLoyaltyPointsSettings returns.
    /// </summary>
    private static AppDownloadLoyaltyDTO MapLoyalty(IDictionary<string, object?> d) => new()
    {
        AppDownloadLoyaltyId = RowAccess.GetLong(d, "AppDownloadLoyaltyId"),
        LoyaltyPoint = RowAccess.GetInt(d, "LoyaltyPoint"),
        FromDate = RowAccess.GetDateTime(d, "FromDate"),
        ToDate = RowAccess.GetDateTime(d, "ToDate"),
        IsActive = RowAccess.GetBool(d, "IsActive")
    };

    /// <summary>
    /// Reads the id from the AppCoponDiscountId column and Discount as a double. As in MapLoyalty,
    /// the names must match the columns SelectAppDownloadDiscounts returns.
    /// </summary>
    private static AppDownloadDiscountDTO MapDiscount(IDictionary<string, object?> d) => new()
    {
        AppCoponDiscountId = RowAccess.GetLong(d, "AppCoponDiscountId"),
        Code = RowAccess.GetString(d, "Code"),
        Discount = RowAccess.GetDouble(d, "Discount"),
        NoOfBookings = RowAccess.GetInt(d, "NoOfBookings"),
        FromDate = RowAccess.GetDateTime(d, "FromDate"),
        ToDate = RowAccess.GetDateTime(d, "ToDate"),
        IsActive = RowAccess.GetBool(d, "IsActive")
    };
}
