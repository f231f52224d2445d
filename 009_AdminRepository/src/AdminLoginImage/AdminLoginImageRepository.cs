/*
 * Reads, checks, inserts and deletes login-page images and login-page deals through stored
 * procedures. Each call opens its own connection from the injected factory and disposes it when
 * the method ends. Query results arrive as Dapper dynamic rows and are mapped by MapImage or
 * MapDeal. No call throws: every failure is logged as a warning and turned into an empty list,
 * false or 0, so callers cannot tell a database error from an empty or negative result.
 */
using System.Data;
using Admin.DTO;
using Admin.Repository.Connection;
using Dapper;
using Microsoft.Extensions.Logging;

namespace Admin.Repository.AdminLoginImage;

public class AdminLoginImageRepository : IAdminLoginImageRepository
{
    private readonly IDbConnectionFactory _cf;
    private readonly ILogger<AdminLoginImageRepository> _logger;
    public AdminLoginImageRepository(IDbConnectionFactory cf, ILogger<AdminLoginImageRepository> logger)
    { _cf = cf; _logger = logger; }

    public async Task<List<AdminLoginImageDTO>> GetImages()
    {
        try
        {
            using var cn = _cf.Create();
            var rows = await cn.QueryAsync("GetLoginPageImages", commandType: CommandType.StoredProcedure);
            // Dapper's untyped rows implement IDictionary<string, object>, so the cast lets the
            // mapper read columns by name; a procedure returning zero rows yields an empty list.
            return rows.Cast<IDictionary<string, object>>().Select(MapImage).ToList();
        }
        catch (Exception ex) { _logger.LogWarning(ex, "GetLoginPageImages failed"); return new List<AdminLoginImageDTO>(); }
    }

    public async Task<bool> ImageExists(string imageName)
    {
        // A null, empty or whitespace name returns false before any connection is opened.
        if (string.IsNullOrWhiteSpace(imageName)) return false;
        try
        {
            using var cn = _cf.Create();
            var p = new DynamicParameters();
            p.Add("@ImageName", imageName);
            var rows = await cn.QueryAsync("CheckLoginPageImage", p, commandType: CommandType.StoredProcedure);
            // Any returned row counts as a match, so two rows with the same name still give true.
            return rows.ToList().Count > 0;
        }
        catch (Exception ex) { _logger.LogWarning(ex, "CheckLoginPageImage failed for {ImageName}", imageName); return false; }
    }

    public async Task<bool> SaveImage(AdminLoginImageSaveRequest req)
    {
        try
        {
            using var cn = _cf.Create();
            var p = new DynamicParameters();
            p.Add("@ImageName", req.ImageName ?? string.Empty);
            // True means the reported affected-row count is zero or more, and an exception gives
            // false; a null ImageName is sent as an empty string rather than null.
            return await cn.ExecuteAsync("InsertLoginPageImages", p, commandType: CommandType.StoredProcedure) >= 0;
        }
        catch (Exception ex) { _logger.LogWarning(ex, "InsertLoginPageImages failed for {ImageName}", req.ImageName); return false; }
    }

    public async Task<int> DeleteImage(long id)
    {
        // Ids of zero or below return 0 without touching the database, the same value a failed
        // delete returns.
        if (id <= 0) return 0;
        try
        {
            using var cn = _cf.Create();
            var p = new DynamicParameters();
            p.Add("@ID", (int)id);
            // The result is the count the procedure reports, for example 1 when one image row was
            // removed.
            return await cn.ExecuteAsync("DeleteLoginPageImage", p, commandType: CommandType.StoredProcedure);
        }
        catch (Exception ex) { _logger.LogWarning(ex, "DeleteLoginPageImage failed for Id={Id}", id); return 0; }
    }

    public async Task<List<AdminLoginDealDTO>> GetDeals()
    {
        try
        {
            using var cn = _cf.Create();
            var rows = await cn.QueryAsync("GetLoginPageDeal", commandType: CommandType.StoredProcedure);
            return rows.Cast<IDictionary<string, object>>().Select(MapDeal).ToList();
        }
        catch (Exception ex) { _logger.LogWarning(ex, "GetLoginPageDeal failed"); return new List<AdminLoginDealDTO>(); }
    }

    public async Task<bool> SaveDeal(AdminLoginDealSaveRequest req)
    {
        try
        {
            using var cn = _cf.Create();
            var p = new DynamicParameters();
            p.Add("@Id", (int)req.Id);
            p.Add("@HomeHeading", req.HomeHeading ?? string.Empty);
            p.Add("@HomeDetail", req.HomeDetail ?? string.Empty);
            p.Add("@ImageUrl", req.ImageUrl ?? string.Empty);
            // Id travels with the three texts, each null text sent as an empty string; as in
            // SaveImage, any non-negative count reports true.
            return await cn.ExecuteAsync("InsertLoginPageDeal", p, commandType: CommandType.StoredProcedure) >= 0;
        }
        catch (Exception ex) { _logger.LogWarning(ex, "InsertLoginPageDeal failed for Id={Id}", req.Id); return false; }
    }

    public async Task<int> DeleteDeal(long id)
    {
        if (id <= 0) return 0;
        try
        {
            using var cn = _cf.Create();
            var p = new DynamicParameters();
            p.Add("@ID", id);
            return await cn.ExecuteAsync("DeleteLoginPageDeal", p, commandType: CommandType.StoredProcedure);
        }
        catch (Exception ex) { _logger.LogWarning(ex, "DeleteLoginPageDeal failed for Id={Id}", id); return 0; }
    }

    /// <summary>
    /// Column keys must match the names each procedure returns, "ID" for images here and "Id" for
    /// deals below.
    /// </summary>
    private static AdminLoginImageDTO MapImage(IDictionary<string, object> d) => new()
    {
        ID = RowAccess.GetLong(d, "ID"),
        ImageName = RowAccess.GetString(d, "ImageName"),
    };

    private static AdminLoginDealDTO MapDeal(IDictionary<string, object> d) => new()
    {
        Id = RowAccess.GetLong(d, "Id"),
        HomeHeading = RowAccess.GetString(d, "HomeHeading"),
        HomeDetail = RowAccess.GetString(d, "HomeDetail"),
        ImageUrl = RowAccess.GetString(d, "ImageUrl"),
    };
}
