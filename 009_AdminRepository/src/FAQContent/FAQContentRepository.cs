/*
 * Reads and writes FAQ entries through three stored procedures, asking the injected factory for a
 * fresh connection in every call. GetAll and GetById share SelectFAQContent and differ only in the
 * id and culture they pass, and Map turns each returned row into a DTO. Delete and Toggle share
 * DeleteFAQContent and differ only in the @isOnlyDisable flag. Every method catches its own
 * exceptions, logs a warning and returns an empty list, null, false or 0, so no database error
 * reaches the caller.
 */
using System.Data;
using Admin.DTO;
using Admin.Repository.Connection;
using Dapper;
using Microsoft.Extensions.Logging;

namespace Admin.Repository.FAQContent;

/// <summary>
/// Constructor-injected Dapper repository for FAQ content, calling the
/// SelectFAQContent / SaveFAQContent / DeleteFAQContent stored procedures.
/// </summary>
public class FAQContentRepository : IFAQContentRepository
{
    /// <summary>
    /// Each method asks this factory for a new connection, and none is kept between calls, so the
    /// repository holds no state beyond these two injected services.
    /// </summary>
    private readonly IDbConnectionFactory _factory;
    private readonly ILogger<FAQContentRepository> _logger;

    public FAQContentRepository(IDbConnectionFactory factory, ILogger<FAQContentRepository> logger)
    {
        _factory = factory;
        _logger = logger;
    }

    /// <summary>
    /// Calls SelectFAQContent(@FAQContentId 0, @isOnlyActive 0, @culture)
    /// and returns the rows as DTOs. Any exception is logged and an empty list is returned.
    /// </summary>
    public async Task<List<FAQContentDTO>> GetAll(string culture = "")
    {
        try
        {
            using var conn = _factory.Create();
            var param = new DynamicParameters();
            // Id 0 is what the list query sends; GetById sends a real id to the same procedure.
            param.Add("@FAQContentId", 0L, DbType.Int64);
            param.Add("@isOnlyActive", false, DbType.Boolean);
            // The default is an empty string, but a caller can still pass null explicitly, and
            // coalescing keeps the parameter a non-null string.
            param.Add("@culture", culture ?? string.Empty, DbType.String);

            var rows = await conn.QueryAsync("SelectFAQContent", param, null, null, CommandType.StoredProcedure);
            // Dapper's untyped QueryAsync yields rows that implement IDictionary<string, object>,
            // and that is what lets Map read columns by name.
            return rows.Cast<IDictionary<string, object>>().ToList().Select(Map).ToList();
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "SelectFAQContent (list) failed");
            return new List<FAQContentDTO>();
        }
    }

    /// <summary>
    /// Calls SelectFAQContent(@FAQContentId, @isOnlyActive 0, @culture ''); returns the
    /// first matching DTO or null when nothing is found (or id is invalid / the call fails).
    /// </summary>
    public async Task<FAQContentDTO?> GetById(long faqContentId)
    {
        // Ids of zero or below never reach the database, so GetById(0) returns null at once. A
        // missing row or a failed call gives the same null, and only the warning log tells a
        // failure apart.
        if (faqContentId <= 0) return null;
        try
        {
            using var conn = _factory.Create();
            var param = new DynamicParameters();
            param.Add("@FAQContentId", faqContentId, DbType.Int64);
            param.Add("@isOnlyActive", false, DbType.Boolean);
            param.Add("@culture", string.Empty, DbType.String);

            var rows = await conn.QueryAsync("SelectFAQContent", param, null, null, CommandType.StoredProcedure);
            var list = rows.Cast<IDictionary<string, object>>().ToList();
            return list.Count > 0 ? Map(list[0]) : null;
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "SelectFAQContent (by id) failed for FAQContentId={Id}", faqContentId);
            return null;
        }
    }

    /// <summary>
    /// Calls SaveFAQContent with the supplied request; returns true when the proc
    /// returns a non-null scalar, false otherwise or on exception.
    /// </summary>
    public async Task<bool> Save(FAQContentSaveRequest req)
    {
        try
        {
            using var conn = _factory.Create();
            var param = new DynamicParameters();
            param.Add("@FAQContentId", req.FAQContentId, DbType.Int64);
            // A null language falls back to en, and a null title or description becomes an empty
            // string, so the procedure never gets NULL for these three. Id, rank and the active
            // flag go in as given.
            param.Add("@FAQContentLanguage", req.FAQContentLanguage ?? "en", DbType.String);
            param.Add("@FAQContentTitle", req.FAQContentTitle ?? string.Empty, DbType.String);
            param.Add("@FAQContentDescription", req.FAQContentDescription ?? string.Empty, DbType.String);
            param.Add("@FAQContentRank", req.FAQContentRank, DbType.Int32);
            param.Add("@FAQContentIsActive", req.FAQContentIsActive, DbType.Boolean);

            var scalar = await conn.ExecuteScalarAsync("SaveFAQContent", param, null, null, CommandType.StoredProcedure);
            // ExecuteScalarAsync yields the first column of the first row, so a procedure that
            // ends without returning a row gives null and Save reports false.
            return scalar != null;
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "SaveFAQContent failed for FAQContentId={Id}", req.FAQContentId);
            return false;
        }
    }

    /// <summary>
    /// Calls DeleteFAQContent(@FAQContentId) physical-delete mode (isOnlyDisable = 0);
    /// returns the executed row count, or 0 on exception / invalid id.
    /// </summary>
    public async Task<int> Delete(long faqContentId)
    {
        if (faqContentId <= 0) return 0;
        try
        {
            using var conn = _factory.Create();
            var param = new DynamicParameters();
            param.Add("@FAQContentId", faqContentId, DbType.Int64);
            param.Add("@isOnlyDisable", false, DbType.Boolean);

            // The count is whatever the server reports for the procedure's statements, so 0 can
            // mean the id matched nothing as well as a failed call.
            return await conn.ExecuteAsync("DeleteFAQContent", param, null, null, CommandType.StoredProcedure);
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "DeleteFAQContent (delete) failed for FAQContentId={Id}", faqContentId);
            return 0;
        }
    }

    /// <summary>
    /// Calls DeleteFAQContent(@FAQContentId) toggle mode (isOnlyDisable = 1);
    /// returns the executed row count, or 0 on exception / invalid id.
    /// </summary>
    public async Task<int> Toggle(long faqContentId)
    {
        if (faqContentId <= 0) return 0;
        try
        {
            using var conn = _factory.Create();
            var param = new DynamicParameters();
            param.Add("@FAQContentId", faqContentId, DbType.Int64);
            // This flag is the only difference from Delete. The id guard, connection handling and
            // error result are the same, so a change to one usually belongs in both.
            param.Add("@isOnlyDisable", true, DbType.Boolean);

            return await conn.ExecuteAsync("DeleteFAQContent", param, null, null, CommandType.StoredProcedure);
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "DeleteFAQContent (toggle) failed for FAQContentId={Id}", faqContentId);
            return 0;
        }
    }

    /// <summary>Maps a Dapper dynamic row (column-name dictionary) to a FAQContentDTO.</summary>
    private static FAQContentDTO Map(IDictionary<string, object> d) => new()
    {
        FAQContentId = d.GetLong("FAQContentId"),
        FAQContentLanguage = d.GetString("FAQContentLanguage"),
        FAQContentTitle = d.GetString("FAQContentTitle"),
        FAQContentDescription = d.GetString("FAQContentDescription"),
        FAQContentRank = d.GetInt("FAQContentRank"),
        FAQContentIsActive = d.GetBool("FAQContentIsActive"),
    };
}
