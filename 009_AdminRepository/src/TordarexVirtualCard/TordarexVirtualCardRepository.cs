/*
 * Lists, saves and deletes or disables virtual card rows through three stored procedures, opening
 * and disposing one connection per call from the injected factory. List sends an id and an
 * active-only flag and maps each returned row through Map. Save forwards the fields of a request
 * object, and Delete turns the affected-row count into a bool. Every method catches all
 * exceptions, logs a warning, with the id where one is known, and returns an empty list, 0 or
 * false.
 */
using System.Data;
using Admin.DTO;
using Admin.Repository.Connection;
using Dapper;
using Microsoft.Extensions.Logging;

namespace Admin.Repository.TordarexVirtualCard;

/// <summary>
/// Tordarex Virtual Card CRUD backed by stored procedures.
/// <para>
/// Three SPs cover the four ops (<c>GetTordarexVirtualCard</c> for
/// list+fetch, <c>SaveTordarexVirtualCard</c> for insert/update,
/// <c>DeleteTordarexVirtualCard</c> for delete-or-disable).
/// </para>
/// </summary>
public class TordarexVirtualCardRepository : ITordarexVirtualCardRepository
{
    private readonly IDbConnectionFactory _cf;
    private readonly ILogger<TordarexVirtualCardRepository> _logger;

    public TordarexVirtualCardRepository(IDbConnectionFactory cf, ILogger<TordarexVirtualCardRepository> logger)
    { _cf = cf; _logger = logger; }

    public async Task<List<TordarexVirtualCardItemDTO>> List(long id, bool isOnlyActive)
    {
        try
        {
            using var conn = _cf.Create();
            // The anonymous object sends the flag under the parameter name isOnlyActive, exactly
            // as the property is spelled.
            var rows = await conn.QueryAsync(
                "GetTordarexVirtualCard",
                new { TordarexVCId = id, isOnlyActive },
                commandType: CommandType.StoredProcedure);
            // Rows are viewed as dictionaries with nullable values, so Map can pass database nulls
            // on to the RowAccess helpers.
            return rows.Cast<IDictionary<string, object?>>().Select(Map).ToList();
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "GetTordarexVirtualCard failed for Id={Id}", id);
            return new List<TordarexVirtualCardItemDTO>();
        }
    }

    public async Task<int> Save(TordarexVirtualCardSaveRequest req)
    {
        try
        {
            using var conn = _cf.Create();
            // A null description is sent as an empty string; every other field is passed through
            // unchanged. The result is Dapper's affected-row count, or 0 after a caught failure.
            return await conn.ExecuteAsync(
                "SaveTordarexVirtualCard",
                new
                {
                    TordarexVCId      = req.TordarexVCId,
                    TordarexVCNumber  = req.TordarexVCNumber,
                    TordarexVCDesc    = req.TordarexVCDesc ?? string.Empty,
                    TordarexVCYear    = req.TordarexVCYear,
                    TordarexVCMonth   = req.TordarexVCMonth,
                    IsActive        = req.IsActive,
                },
                commandType: CommandType.StoredProcedure);
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "SaveTordarexVirtualCard failed");
            return 0;
        }
    }

    public async Task<bool> Delete(long id, bool isOnlyDisable)
    {
        try
        {
            using var conn = _cf.Create();
            var rows = await conn.ExecuteAsync(
                "DeleteTordarexVirtualCard",
                new { TordarexVCId = id, isOnlyDisable },
                commandType: CommandType.StoredProcedure);
            // True only when at least one row was affected, so an unknown id and a caught failure
            // both give false.
            return rows > 0;
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "DeleteTordarexVirtualCard failed for Id={Id}", id);
            return false;
        }
    }

    /// <summary>
    /// Each column is read under a single casing, with no fallback key, and missing values are left
    /// to the RowAccess helpers to resolve.
    /// </summary>
    private static TordarexVirtualCardItemDTO Map(IDictionary<string, object?> d) => new()
    {
        TordarexVCId     = RowAccess.GetLong(d, "TordarexVCId"),
        TordarexVCNumber = RowAccess.GetLong(d, "TordarexVCNumber"),
        TordarexVCDesc   = RowAccess.GetString(d, "TordarexVCDesc"),
        TordarexVCYear   = RowAccess.GetInt(d, "TordarexVCYear"),
        TordarexVCMonth  = RowAccess.GetInt(d, "TordarexVCMonth"),
        IsActive       = RowAccess.GetBool(d, "IsActive"),
    };
}
