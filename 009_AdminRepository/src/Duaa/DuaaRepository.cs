/*
 * Lists, reads, saves and deletes prayer texts through the GetDuaaDetails, InsertDuaa and
 * DeleteDuaa procedures, opening a fresh connection from the injected factory in each call. GetAll
 * and GetById share one query and one Map, and differ only in the @DuaaID they pass. Each method
 * logs and swallows its own exceptions, returning an empty list, null, false or 0.
 */
using System.Data;
using Admin.DTO;
using Admin.Repository.Connection;
using Dapper;
using Microsoft.Extensions.Logging;

namespace Admin.Repository.Duaa;

/// <summary>Constructor-injected Dapper repository for Duaa, calling the Duaa stored procedures.</summary>
public class DuaaRepository : IDuaaRepository
{
    /// <summary>
    /// Each method creates a new connection from this factory, and none is held between calls.
    /// </summary>
    private readonly IDbConnectionFactory _factory;
    private readonly ILogger<DuaaRepository> _logger;

    public DuaaRepository(IDbConnectionFactory factory, ILogger<DuaaRepository> logger)
    {
        _factory = factory;
        _logger = logger;
    }

    /// <summary>list query: GetDuaaDetails with @DuaaID = 0 and maps the rows; errors are logged and return an empty list.</summary>
    public async Task<List<DuaaDTO>> GetAll()
    {
        try
        {
            using var conn = _factory.Create();
            var param = new DynamicParameters();
            // 0 is the id sent for the full list; GetById sends the real id to the same procedure.
            param.Add("@DuaaID", 0L, DbType.Int64);
            var rows = await conn.QueryAsync("GetDuaaDetails", param, null, null, CommandType.StoredProcedure);
            return rows.Cast<IDictionary<string, object>>().ToList().Select(Map).ToList();
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "GetDuaaDetails (list) failed");
            return new List<DuaaDTO>();
        }
    }

    /// <summary>detail query: GetDuaaDetails with the given id (<= 0 returns null without calling the DB); returns the first row or null.</summary>
    public async Task<DuaaDTO?> GetById(long id)
    {
        // A non-positive id returns null, the same result that a missing row or a failed query
        // gives.
        if (id <= 0) return null;
        try
        {
            using var conn = _factory.Create();
            var param = new DynamicParameters();
            param.Add("@DuaaID", id, DbType.Int64);
            var rows = (await conn.QueryAsync("GetDuaaDetails", param, null, null, CommandType.StoredProcedure)).Cast<IDictionary<string, object>>().ToList();
            return rows.Count > 0 ? Map(rows[0]) : null;
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "GetDuaaDetails (by id) failed for Id={Id}", id);
            return null;
        }
    }

    /// <summary>calls InsertDuaa; returns true when the proc reports a non-negative value, otherwise false on negative result or exception.</summary>
    public async Task<bool> Save(DuaaSaveRequest req)
    {
        try
        {
            using var conn = _factory.Create();
            var param = new DynamicParameters();
            // The id is passed without the positive check that GetById and Delete make, so zero or
            // negative values reach InsertDuaa as given. Null text becomes an empty string.
            param.Add("@DuaaID", req.Id, DbType.Int64);
            param.Add("@DuaaDesc", req.DuaaText ?? string.Empty, DbType.String);
            param.Add("@Rank", req.Ranking, DbType.Int32);
            var result = await conn.ExecuteAsync("InsertDuaa", param, null, null, CommandType.StoredProcedure);
            // ExecuteAsync returns the affected-row count reported by the server, so a count of 0
            // still counts as success. Only a negative count or an exception makes Save return
            // false.
            return result >= 0;
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "InsertDuaa failed for Id={Id}", req.Id);
            return false;
        }
    }

    /// <summary>calls DeleteDuaa with @flag=true; returns the executed result (0 when the id is invalid or on exception).</summary>
    public async Task<int> Delete(long id)
    {
        if (id <= 0) return 0;
        try
        {
            using var conn = _factory.Create();
            var param = new DynamicParameters();
            param.Add("@ID", id, DbType.Int64);
            // The flag is always true here, and no other method in this repository sends a
            // different value.
            param.Add("@flag", true, DbType.Boolean);
            return await conn.ExecuteAsync("DeleteDuaa", param, null, null, CommandType.StoredProcedure);
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "DeleteDuaa failed for Id={Id}", id);
            return 0;
        }
    }

    /// <summary>maps a dynamic row dictionary into a DuaaDTO.</summary>
    private static DuaaDTO Map(IDictionary<string, object> d) => new()
    {
        Id = d.GetLong("Id"),
        DuaaText = d.GetString("Duaa"),
        Ranking = d.GetInt("ranking"),
    };
}
