/*
 * Lists, reads, saves, deletes and toggles newsroom articles through three stored procedures via
 * Dapper. A single select procedure serves both the list and the single read, and @NewsID tells
 * the two apart. A single delete procedure serves both hard delete and toggle, and @isOnlyDisable
 * tells those apart. Rows become DTOs through Map, and each public method logs any exception as a
 * warning and returns an empty list, null, false or 0.
 */
using System.Data;
using Admin.DTO;
using Admin.Repository.Connection;
using Dapper;
using Microsoft.Extensions.Logging;

namespace Admin.Repository.NewsRoom;

/// <summary>
/// NewsRoom repository. Bound to the <c>sp_SelectNewsRoomDetail</c> (list/by-id), <c>sp_SaveNewsRoom</c>
/// and <c>sp_DeleteNewsRoom</c> (hard delete @isOnlyDisable=0, soft toggle @isOnlyDisable=1)
/// stored procedures. Returns safe-empty results when the procs aren't reachable.
/// </summary>
public class NewsRoomRepository : INewsRoomRepository
{
    private readonly IDbConnectionFactory _cf;
    private readonly ILogger<NewsRoomRepository> _logger;

    public NewsRoomRepository(IDbConnectionFactory cf, ILogger<NewsRoomRepository> logger)
    {
        _cf = cf;
        _logger = logger;
    }

    public async Task<List<NewsRoomDTO>> GetAll()
    {
        try
        {
            using var conn = _cf.Create();
            var p = new DynamicParameters();
            p.Add("@NewsID", 0L, DbType.Int64); // 0 => list all
            var rows = await conn.QueryAsync("sp_SelectNewsRoomDetail", p, commandType: CommandType.StoredProcedure);
            // Rows are Dapper dynamic rows, cast to dictionaries keyed by column name before
            // mapping.
            return rows.Cast<IDictionary<string, object?>>().ToList().Select(Map).ToList();
        }
        catch (Exception ex) { _logger.LogWarning(ex, "sp_SelectNewsRoomDetail (list) failed"); return new(); }
    }

    public async Task<NewsRoomDTO?> GetById(long newsId)
    {
        // This guard is needed because 0 makes the procedure return every article; without it,
        // GetById(0) would return the first article of the full list.
        if (newsId <= 0) return null;
        try
        {
            using var conn = _cf.Create();
            var p = new DynamicParameters();
            p.Add("@NewsID", newsId, DbType.Int64);
            var rows = (await conn.QueryAsync("sp_SelectNewsRoomDetail", p, commandType: CommandType.StoredProcedure))
                .Cast<IDictionary<string, object?>>().ToList();
            // If the procedure returns more than one row, only the first is used.
            return rows.Count > 0 ? Map(rows[0]) : null;
        }
        catch (Exception ex) { _logger.LogWarning(ex, "sp_SelectNewsRoomDetail (by id) failed for NewsID={Id}", newsId); return null; }
    }

    public async Task<bool> Save(NewsRoomSaveRequest req)
    {
        try
        {
            using var conn = _cf.Create();
            var p = new DynamicParameters();
            p.Add("@NewsID", req.NewsID, DbType.Int64);
            p.Add("@Language", req.Language == 0 ? 1 : req.Language, DbType.Int32); // 0 defaults to 1
            p.Add("@IsActive", req.IsActive, DbType.Boolean);
            // A null NewsDate is sent as DateTime.UtcNow, and null text fields are sent as empty
            // strings.
            p.Add("@NewsDate", req.NewsDate ?? DateTime.UtcNow, DbType.DateTime);
            p.Add("@NewsHeading", req.NewsHeading ?? string.Empty, DbType.String);
            p.Add("@NewsDesc", req.NewsDesc ?? string.Empty, DbType.String);
            p.Add("@Image", req.Image ?? string.Empty, DbType.String);
            // Any non-negative affected-row count counts as success, so a call that changes no
            // rows still returns true; only a negative count or an exception gives false.
            return await conn.ExecuteAsync("sp_SaveNewsRoom", p, commandType: CommandType.StoredProcedure) >= 0;
        }
        catch (Exception ex) { _logger.LogWarning(ex, "sp_SaveNewsRoom failed for NewsID={Id}", req.NewsID); return false; }
    }

    /// <summary>
    /// Returns the affected-row count. It returns 0 both for an id of 0 or below, which never
    /// reaches the database, and when the call fails.
    /// </summary>
    public async Task<int> Delete(long newsId)
    {
        // Hard delete (@isOnlyDisable = 0).
        if (newsId <= 0) return 0;
        try
        {
            using var conn = _cf.Create();
            var p = new DynamicParameters();
            p.Add("@NewsID", newsId, DbType.Int64);
            p.Add("@isOnlyDisable", false, DbType.Boolean);
            return await conn.ExecuteAsync("sp_DeleteNewsRoom", p, commandType: CommandType.StoredProcedure);
        }
        catch (Exception ex) { _logger.LogWarning(ex, "sp_DeleteNewsRoom (delete) failed for NewsID={Id}", newsId); return 0; }
    }

    /// <summary>
    /// Uses the same procedure and id guard as Delete. No target state is passed, so the switch
    /// between active and inactive happens inside the procedure.
    /// </summary>
    public async Task<int> Toggle(long newsId)
    {
        // Soft activate/deactivate (@isOnlyDisable = 1).
        if (newsId <= 0) return 0;
        try
        {
            using var conn = _cf.Create();
            var p = new DynamicParameters();
            p.Add("@NewsID", newsId, DbType.Int64);
            p.Add("@isOnlyDisable", true, DbType.Boolean);
            return await conn.ExecuteAsync("sp_DeleteNewsRoom", p, commandType: CommandType.StoredProcedure);
        }
        catch (Exception ex) { _logger.LogWarning(ex, "sp_DeleteNewsRoom (toggle) failed for NewsID={Id}", newsId); return 0; }
    }

    /// <summary>
    /// NewsID is read as a long and NewsDate through GetDateTime; the column names must match what
    /// sp_SelectNewsRoomDetail returns.
    /// </summary>
    private static NewsRoomDTO Map(IDictionary<string, object?> d) => new()
    {
        NewsID = RowAccess.GetLong(d, "NewsID"),
        Language = RowAccess.GetInt(d, "Language"),
        IsActive = RowAccess.GetBool(d, "IsActive"),
        NewsDate = RowAccess.GetDateTime(d, "NewsDate"),
        NewsHeading = RowAccess.GetString(d, "NewsHeading"),
        NewsDesc = RowAccess.GetString(d, "NewsDesc"),
        Image = RowAccess.GetString(d, "Image"),
    };
}
