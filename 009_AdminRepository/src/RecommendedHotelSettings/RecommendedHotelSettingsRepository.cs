/*
 * Loads, saves and deletes recommended hotel settings through stored procedures, and attaches the
 * distance details that belong to each hotel. List maps each result row to a DTO by column name.
 * For rows of the distance type, it makes one extra procedure call per hotel to fetch that hotel's
 * distance details. Save writes the hotel row first, and the id that call returns becomes the key
 * for each distance detail. Every public method catches its own exceptions, logs a warning, and
 * returns an empty list, null or false instead of throwing.
 */
using Admin.DTO;
using Admin.Repository.Connection;
using Dapper;
using Microsoft.Extensions.Logging;
using System.Data;

namespace Admin.Repository.RecommendedHotelSettings;

/// <summary>
/// Reads and writes recommended hotel settings and their distance details
/// through stored procedures. Failures are logged and never throw.
/// </summary>
public class RecommendedHotelSettingsRepository : IRecommendedHotelSettingsRepository
{
    private readonly IDbConnectionFactory _cf;
    private readonly ILogger<RecommendedHotelSettingsRepository> _logger;

    /// <summary>
    /// Type code that marks a hotel whose distance details are fetched in List; other type values
    /// get no distance details.
    /// </summary>
    private const int TypeDistanceFromHotel = 2;

    public RecommendedHotelSettingsRepository(IDbConnectionFactory cf, ILogger<RecommendedHotelSettingsRepository> logger)
    {
        _cf = cf;
        _logger = logger;
    }

    /// <summary>
    /// Returns the hotels that GetRecommendedHotelDetails selects for these three filters, each
    /// passed straight to the procedure, with distance details filled only for type-2 rows.
    /// </summary>
    public async Task<List<RecommendedHotelSettingsItemDTO>> List(int type, long recommendedHotelId, bool onlyActive)
    {
        try
        {
            using var conn = _cf.Create();
            var p = new DynamicParameters();
            p.Add("@Type",                type, DbType.Int32);
            p.Add("@RecommendedHotelID",  recommendedHotelId, DbType.Int64);
            p.Add("@IsActive",            onlyActive, DbType.Boolean);

            // Dapper returns dynamic rows here, and casting each one to a dictionary lets
            // RowAccess read columns by name.
            var rows = (await conn.QueryAsync("GetRecommendedHotelDetails", p,
                                              commandType: CommandType.StoredProcedure))
                       .Cast<IDictionary<string, object?>>()
                       .ToList();

            var dtos = new List<RecommendedHotelSettingsItemDTO>(rows.Count);
            foreach (var d in rows)
            {
                var dto = new RecommendedHotelSettingsItemDTO
                {
                    RecommendedHotelID = RowAccess.GetLong(d, "RecommendedHotelId"),
                    Type               = RowAccess.GetInt(d, "Type"),
                    CaxHotelId         = RowAccess.GetLong(d, "CaxHotelId"),
                    HotelName          = RowAccess.GetString(d, "CaxHotelName"),
                    IsRecommended      = RowAccess.GetBool(d, "IsRecommended"),
                    IsActive           = RowAccess.GetBool(d, "IsActive")
                };

                // For type=2 the distance details are loaded per hotel with a secondary SP.
                if (dto.Type == TypeDistanceFromHotel)
                {
                    // The details are awaited one hotel at a time, and each call opens its own
                    // connection while this one is still open, so ten type-2 rows mean ten more
                    // procedure calls.
                    dto.DistanceFromHotelDetails = await GetDistanceDetails(dto.RecommendedHotelID);
                }
                dtos.Add(dto);
            }
            return dtos;
        }
        catch (Exception ex)
        {
            // Any failure while querying or mapping discards rows that were already mapped, and
            // the caller gets an empty list.
            _logger.LogWarning(ex, "GetRecommendedHotelDetails failed");
            return new List<RecommendedHotelSettingsItemDTO>();
        }
    }

    /// <summary>
    /// Calls List with type 0 and onlyActive false, so inactive settings are found too. It returns
    /// null when no row comes back, which also happens when List swallowed an error.
    /// </summary>
    public async Task<RecommendedHotelSettingsItemDTO?> GetById(long recommendedHotelId)
    {
        // The SP filters by Id; the first row is the match.
        var all = await List(type: 0, recommendedHotelId: recommendedHotelId, onlyActive: false);
        return all.FirstOrDefault();
    }

    /// <summary>
    /// Saving takes two stages on one connection. First the hotel row is written, then each
    /// distance detail is keyed by the id the first procedure returns.
    /// </summary>
    public async Task<bool> Save(RecommendedHotelSettingsSaveRequest req)
    {
        try
        {
            using var conn = _cf.Create();
            var p = new DynamicParameters();
            p.Add("@Id",            req.RecommendedHotelID, DbType.Int64);
            p.Add("@Type",          req.Type,               DbType.Int32);
            p.Add("@CaxHotelId",    req.CaxHotelId,         DbType.Int64);
            p.Add("@IsRecommended", req.IsRecommended,      DbType.Boolean);
            p.Add("@IsActive",      req.IsActive,           DbType.Boolean);
            p.Add("@CaxHotelName",  req.HotelName ?? string.Empty, DbType.String);

            if (conn.State != ConnectionState.Open) conn.Open();
            using var tx = conn.BeginTransaction();

            // A null scalar becomes 0, so a save that returns no id is treated the same as a
            // non-positive id.
            var recommendedId = await conn.ExecuteScalarAsync<long?>(
                                     "SaveRecommendedHotelDetails", p,
                                     transaction: tx, commandType: CommandType.StoredProcedure) ?? 0;
            // When this returns false, no distance details have been written.
            if (recommendedId <= 0) return false;

            // Save each distance detail against the saved hotel id.
            var rows = req.DistanceFromHotelDetails;
            // A null or empty detail list still counts as a successful save once the hotel row is
            // written.
            if (rows is not null && rows.Count > 0)
            {
                foreach (var d in rows)
                {
                    var dp = new DynamicParameters();
                    dp.Add("@RecommendedHotelID", recommendedId,                                   DbType.Int64);
                    dp.Add("@DistanceFrom",       d.DistanceFrom   ?? string.Empty,                DbType.String);
                    dp.Add("@DistanceFromAr",     d.DistanceFromAr ?? string.Empty,                DbType.String);
                    dp.Add("@Value",              d.DistanceValue,                                 DbType.Double);

                    // Details are written one call per item, in list order, inside the same
                    // transaction as the hotel row. If one of these calls throws, the exception is
                    // caught below, the transaction is rolled back and false is returned.
                    await conn.ExecuteAsync("SaveDistanceFromHotelDetails", dp,
                                            transaction: tx, commandType: CommandType.StoredProcedure);
                }
            }
            tx.Commit();
            return true;
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "SaveRecommendedHotelDetails failed");
            return false;
        }
    }

    /// <summary>
    /// onlyDisable is passed to the procedure unchanged, and the procedure decides whether to
    /// disable or remove the row.
    /// </summary>
    public async Task<bool> Delete(long recommendedHotelId, bool onlyDisable)
    {
        try
        {
            using var conn = _cf.Create();
            var p = new DynamicParameters();
            p.Add("@RecommendedHotelId", recommendedHotelId, DbType.Int64);
            p.Add("@isOnlyDisable",       onlyDisable,        DbType.Boolean);

            var rows = await conn.ExecuteAsync("DeleteRecommendedHotelDetails", p,
                                               commandType: CommandType.StoredProcedure);
            // Success depends on the reported affected-row count, so 0 rows, for example an
            // unknown id, gives false.
            return rows > 0;
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "DeleteRecommendedHotelDetails failed for Id={Id}", recommendedHotelId);
            return false;
        }
    }

    /// <summary>
    /// Called from List for each distance-type hotel. A failure here is logged and yields an empty
    /// list, so that hotel is still returned without details and does not fail the whole list.
    /// </summary>
    private async Task<List<DistanceFromHotelDetailDTO>> GetDistanceDetails(long recommendedHotelId)
    {
        try
        {
            using var conn = _cf.Create();
            var p = new DynamicParameters();
            p.Add("@RecommendedHotelID", recommendedHotelId, DbType.Int64);

            return (await conn.QueryAsync("GetDistanceFromHotelDetails", p,
                                          commandType: CommandType.StoredProcedure))
                   .Cast<IDictionary<string, object?>>()
                   .Select(d => new DistanceFromHotelDetailDTO
                   {
                       DistanceFrom   = RowAccess.GetString(d, "DistanceFrom"),
                       DistanceFromAr = RowAccess.GetString(d, "DistanceFromAr"),
                       DistanceValue  = RowAccess.GetDouble(d, "Value")
                   })
                   .ToList();
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "GetDistanceFromHotelDetails failed for Id={Id}", recommendedHotelId);
            return new List<DistanceFromHotelDetailDTO>();
        }
    }
}
