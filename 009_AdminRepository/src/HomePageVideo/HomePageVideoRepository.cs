/*
 * Lists, checks, adds and removes homepage videos through stored procedures. Each call opens its
 * own connection from the factory and disposes it when done, and no state is kept between calls.
 * Database exceptions are caught and logged as warnings. The caller then gets an empty list, false
 * or 0, so a failed lookup cannot be told apart from an empty one.
 */
using System.Data;
using Admin.DTO;
using Admin.Repository.Connection;
using Admin.Repository.DbCommandExecutor;
using Dapper;
using Microsoft.Extensions.Logging;

namespace Admin.Repository.HomePageVideo;

public class HomePageVideoRepository : IHomePageVideoRepository
{
    private readonly IDbConnectionFactory _cf;
    private readonly ILogger<HomePageVideoRepository> _logger;

    public HomePageVideoRepository(IDbConnectionFactory cf, ILogger<HomePageVideoRepository> logger)
    {
        _cf = cf;
        _logger = logger;
    }

    public async Task<List<HomePageVideoDTO>> GetAll()
    {
        try
        {
            using var c = _cf.Create();
            var rows = await c.QueryAsync("GetHomeVideos",
                    commandType: CommandType.StoredProcedure);
            // Each row goes through Map, which reads only the ID and VideoName columns and has
            // none of the fallback column names the slider mapping uses.
            return rows.Cast<IDictionary<string, object>>().ToList().Select(Map).ToList();
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "GetHomeVideos failed");
            return new List<HomePageVideoDTO>();
        }
    }

    public async Task<bool> Exists(string videoName)
    {
        // Null, empty or whitespace names return false without a query, so they never count as
        // existing.
        if (string.IsNullOrWhiteSpace(videoName)) return false;
        try
        {
            using var c = _cf.Create();
            var p = new DynamicParameters();
            p.Add("@VideoName", videoName, DbType.String);
            var rows = await c.QueryAsync("CheckHomePageVideo",
                    param: p, commandType: CommandType.StoredProcedure);
            // Any returned row counts as a match, and its contents are never read. Only whether
            // the procedure returns rows decides the answer.
            return rows.ToList().Count > 0;
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "CheckHomePageVideo failed for {VideoName}", videoName);
            return false;
        }
    }

    public async Task<bool> Save(HomePageVideoSaveRequest req)
    {
        try
        {
            using var c = _cf.Create();
            var p = new DynamicParameters();
            // A null video name is sent as an empty string, not as a database null.
            p.Add("@VideoName", req.VideoName ?? string.Empty, DbType.String);
            var rows = await c.ExecuteAsync("InsertHomeVideos",
                    param: p, commandType: CommandType.StoredProcedure);
            // Success means an affected-row count of 0 or more, and a negative count gives false.
            return rows >= 0;
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "InsertHomeVideos failed for {VideoName}", req.VideoName);
            return false;
        }
    }

    public async Task<int> Delete(long id)
    {
        // An id of zero or below returns 0 without a database call, the same result as a delete
        // that matched nothing.
        if (id <= 0) return 0;
        try
        {
            using var c = _cf.Create();
            var p = new DynamicParameters();
            // Unlike the slider delete, the id is narrowed and sent as a 32-bit integer.
            p.Add("@ID", (int)id, DbType.Int32);
            return await c.ExecuteAsync("DeleteHomePageVideo",
                                        param: p, commandType: CommandType.StoredProcedure);
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "DeleteHomePageVideo failed for Id={Id}", id);
            return 0;
        }
    }

    private static HomePageVideoDTO Map(IDictionary<string, object> d) => new()
    {
        ID        = RowAccess.GetLong(d, "ID"),
        VideoName = RowAccess.GetString(d, "VideoName"),
    };
}
