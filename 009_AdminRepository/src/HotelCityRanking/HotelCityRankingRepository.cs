/*
 * Reads and updates hotel city rankings through two stored procedures, each call using its own
 * connection from the injected factory. GetHotelCityRanking serves both the full list and a single
 * row, depending on whether @ID is sent. UpdateHotelCityRanking serves both Save, which sends City
 * and Ranking, and Reset, which sends only @ID. Rows come back untyped and Map turns them into
 * DTOs. Every method catches all exceptions, logs a warning and returns an empty list, null or 0,
 * so callers see failures only as those results.
 */
using System.Data;
using Dapper;
using Microsoft.Extensions.Logging;
using Admin.DTO;
using Admin.Repository.Connection;

namespace Admin.Repository.HotelCityRanking
{
    /// <summary>
    /// HotelCityRanking CRUD via stored procs:
    ///   GetHotelCityRanking / UpdateHotelCityRanking
    /// </summary>
    public class HotelCityRankingRepository : IHotelCityRankingRepository
    {
        private readonly IDbConnectionFactory _cf;
        private readonly ILogger<HotelCityRankingRepository> _logger;

        public HotelCityRankingRepository(IDbConnectionFactory cf, ILogger<HotelCityRankingRepository> logger)
        {
            _cf = cf;
            _logger = logger;
        }

        public async Task<List<HotelCityRankingDTO>> List()
        {
            try
            {
                using (var conn = _cf.Create())
                {
                    // The untyped QueryAsync returns Dapper rows, which the next line treats as
                    // column-name dictionaries.
                    var rows = await conn.QueryAsync("GetHotelCityRanking", commandType: CommandType.StoredProcedure);
                    // Each row is mapped by column name through Map, so a renamed column in the
                    // procedure's result changes only Map.
                    return rows.Cast<IDictionary<string, object>>().Select(Map).ToList();
                }
            }
            catch (Exception ex)
            {
                _logger.LogWarning(ex, "GetHotelCityRanking failed");
                return new List<HotelCityRankingDTO>();
            }
        }

        public async Task<HotelCityRankingDTO?> GetById(long id)
        {
            try
            {
                using (var conn = _cf.Create())
                {
                    var p = new DynamicParameters();
                    p.Add("@ID", id, dbType: DbType.Int64);
                    // Same procedure as List, with @ID added to narrow the result.
                    var rows = await conn.QueryAsync("GetHotelCityRanking", p, commandType: CommandType.StoredProcedure);
                    // FirstOrDefault yields null when no row matches, which is the same value
                    // returned on failure.
                    return rows.Cast<IDictionary<string, object>>().Select(Map).FirstOrDefault();
                }
            }
            catch (Exception ex)
            {
                _logger.LogWarning(ex, "GetHotelCityRanking by Id={Id} failed", id);
                return null;
            }
        }

        public async Task<int> Save(HotelCityRankingSaveRequest req)
        {
            try
            {
                using (var conn = _cf.Create())
                {
                    var p = new DynamicParameters();
                    // A null City is sent as an empty string rather than as a database null.
                    p.Add("@City", req.City ?? string.Empty, dbType: DbType.String);
                    p.Add("@Ranking", req.Ranking, dbType: DbType.Int32);
                    var res = await conn.ExecuteScalarAsync<int?>("UpdateHotelCityRanking", p, commandType: CommandType.StoredProcedure);
                    // A null scalar gives 0, so 0 means either a failure or that the procedure
                    // returned nothing.
                    return res ?? 0;
                }
            }
            catch (Exception ex)
            {
                _logger.LogWarning(ex, "UpdateHotelCityRanking failed for City={City}", req.City);
                return 0;
            }
        }

        public async Task<int> Reset(long id)
        {
            try
            {
                using (var conn = _cf.Create())
                {
                    var p = new DynamicParameters();
                    p.Add("@ID", id, dbType: DbType.Int64);
                    // Sends only @ID, with no City or Ranking, and returns the affected-row count
                    // rather than a selected scalar as Save does.
                    return await conn.ExecuteAsync("UpdateHotelCityRanking", p, commandType: CommandType.StoredProcedure);
                }
            }
            catch (Exception ex)
            {
                _logger.LogWarning(ex, "UpdateHotelCityRanking reset failed for Id={Id}", id);
                return 0;
            }
        }

        /// <summary>
        /// Column keys "Id", "City" and "Ranking" must match the procedure's result columns.
        /// </summary>
        private static HotelCityRankingDTO Map(IDictionary<string, object> d) => new HotelCityRankingDTO
        {
            Id = RowAccess.GetLong(d, "Id"),
            City = RowAccess.GetString(d, "City"),
            Ranking = RowAccess.GetInt(d, "Ranking"),
        };
    }
}
