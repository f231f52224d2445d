/*
 * Manages featured city records and looks up airports by city through stored procedures. Every
 * public method catches any exception, logs it as a warning and returns an empty or default value
 * instead of throwing. List rows come back untyped and are turned into DTOs by Map, and GetById
 * reuses the full list rather than calling a dedicated query.
 */
using Admin.DTO;
using Admin.Repository.Connection;
using Dapper;
using Microsoft.Extensions.Logging;
using System.Data;

namespace Admin.Repository.WelrivikCity
{
    public class WelrivikCityRepository : IWelrivikCityRepository
    {
        private readonly IDbConnectionFactory _cf;
        private readonly ILogger<WelrivikCityRepository> _logger;
        public WelrivikCityRepository(IDbConnectionFactory cf, ILogger<WelrivikCityRepository> logger) { _cf = cf; _logger = logger; }

        public async Task<List<WelrivikCityDTO>> GetList(bool onlyActive)
        {
            try
            {
                using var c = _cf.Create();
                var p = new DynamicParameters();
                p.Add("@isOnlyActive", onlyActive, DbType.Boolean);
                // The query is untyped, so each row arrives as a Dapper row; that row implements
                // IDictionary<string, object>, which is why it can be cast and passed to Map.
                var rows = await c.QueryAsync("GetWelrivikCity", p, commandType: CommandType.StoredProcedure);
                return rows.Cast<IDictionary<string, object>>().Select(Map).ToList();
            }
            catch (Exception ex) { _logger.LogWarning(ex, "GetWelrivikCity list failed"); return new List<WelrivikCityDTO>(); }
        }
        public async Task<WelrivikCityDTO> GetById(long id)
        {
            try
            {
                // Loads every city, inactive ones included, and filters in memory. Because GetList
                // already swallows failures, a database error here comes back as null rather than
                // reaching this catch.
                var all = await GetList(false);
                return all.FirstOrDefault(r => r.Id == id);
            }
            catch (Exception ex) { _logger.LogWarning(ex, "WelrivikCity by id failed for {Id}", id); return null; }
        }
        public async Task<int> Save(SaveWelrivikCityRequest req)
        {
            try
            {
                using var c = _cf.Create();
                var p = new DynamicParameters();
                p.Add("@Id", req.Id, DbType.Int64);
                // Null text fields are sent as empty strings, so the procedure never receives
                // DBNull for any of them.
                p.Add("@Airport", req.Airport ?? string.Empty, DbType.String);
                p.Add("@CityName", req.CityName ?? string.Empty, DbType.String);
                p.Add("@CountryName", req.CountryName ?? string.Empty, DbType.String);
                p.Add("@DisplayName", req.DisplayName ?? string.Empty, DbType.String);
                p.Add("@DisplayOrder", req.DisplayOrder, DbType.Int32);
                p.Add("@IsActive", req.IsActive, DbType.Boolean);
                // Returns the affected-row count, but the catch also returns 0, so callers cannot
                // tell a failure from a call that changed nothing.
                return await c.ExecuteAsync("SaveWelrivikCity", p, commandType: CommandType.StoredProcedure);
            }
            catch (Exception ex) { _logger.LogWarning(ex, "SaveWelrivikCity failed for Id={Id}", req.Id); return 0; }
        }
        public async Task<int> Delete(long id, bool onlyDisable)
        {
            try
            {
                using var c = _cf.Create();
                var p = new DynamicParameters();
                p.Add("@Id", id, DbType.Int64);
                p.Add("@isOnlyDisable", onlyDisable, DbType.Boolean);
                // As with Save, a result of 0 means either a logged failure or no affected rows.
                return await c.ExecuteAsync("DeleteWelrivikCity", p, commandType: CommandType.StoredProcedure);
            }
            catch (Exception ex) { _logger.LogWarning(ex, "DeleteWelrivikCity failed for Id={Id}", id); return 0; }
        }
        public async Task<List<AirportByCityDTO>> AirportsByCity(string city)
        {
            try
            {
                using var c = _cf.Create();
                var p = new DynamicParameters();
                // A null city is sent as an empty string. Any failure yields an empty list, which
                // looks the same as a city with no airports.
                p.Add("@City", city ?? string.Empty, DbType.String);
                return (await c.QueryAsync<AirportByCityDTO>("GetAirportbyCity", p, commandType: CommandType.StoredProcedure)).ToList();
            }
            catch (Exception ex) { _logger.LogWarning(ex, "GetAirportbyCity failed for City={City}", city); return new List<AirportByCityDTO>(); }
        }

        /// <summary>
        /// Builds a DTO from one untyped row by looking up each value by column name through
        /// RowAccess, so these names must match the columns that GetWelrivikCity returns.
        /// </summary>
        private static WelrivikCityDTO Map(IDictionary<string, object> d) => new WelrivikCityDTO
        {
            Id = RowAccess.GetLong(d, "Id"),
            CityName = RowAccess.GetString(d, "CityName"),
            Airport = RowAccess.GetString(d, "Airport"),
            CountryName = RowAccess.GetString(d, "CountryName"),
            DisplayName = RowAccess.GetString(d, "DisplayName"),
            DisplayOrder = RowAccess.GetInt(d, "DisplayOrder"),
            IsActive = RowAccess.GetBoolOr(d, "IsActive", true)
        };
    }
}
