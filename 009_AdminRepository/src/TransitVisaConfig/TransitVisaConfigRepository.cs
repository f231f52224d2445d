/*
 * Reads, saves and disables or deletes transit visa notice rules through four stored procedures,
 * and turns each result row into a settings object. Each public method opens its own connection
 * from the factory, runs one procedure and disposes the connection, so calls share no state and
 * need no order. GetById is List with inactive rows included, cut down to its first row. Any
 * exception is logged as a warning and comes back as an empty list, null, zero or false, so
 * callers cannot tell a failure from an empty result.
 */
using System.Data;
using Admin.DTO;
using Admin.Repository.Connection;
using Dapper;
using Microsoft.Extensions.Logging;

namespace Admin.Repository.TransitVisaConfig
{
    public class TransitVisaConfigRepository : ITransitVisaConfigRepository
    {
        /// <summary>
        /// Gives a fresh connection for each call, and no connection is kept between methods.
        /// </summary>
        private readonly IDbConnectionFactory _cf;
        private readonly ILogger<TransitVisaConfigRepository> _logger;

        public TransitVisaConfigRepository(IDbConnectionFactory cf, ILogger<TransitVisaConfigRepository> logger)
        {
            _cf = cf; _logger = logger;
        }

        /// <summary>
        /// Passes the id and the active-only switch straight to the procedure, which decides how
        /// they filter, and every returned row goes through Map.
        /// </summary>
        public async Task<List<TransitVisaConfigSettingsDTO>> List(long id, bool onlyActive)
        {
            try
            {
                using var conn = _cf.Create();
                var p = new DynamicParameters();
                p.Add("@ID",           id,         DbType.Int64);
                p.Add("@isOnlyActive", onlyActive, DbType.Boolean);

                var rows = await conn.QueryAsync<dynamic>(
                    "GetTransitVisaConfigurations", p,
                    commandType: CommandType.StoredProcedure);

                // Dapper's dynamic rows can be read as dictionaries keyed by column name, which is
                // the shape Map and RowAccess take.
                return rows.Cast<IDictionary<string, object>>().Select(Map).ToList();
            }
            catch (Exception ex)
            {
                // A failed query returns an empty list, the same as a query that found nothing.
                _logger.LogWarning(ex, "GetTransitVisaConfigurations failed for Id={Id}", id);
                return new();
            }
        }

        /// <summary>
        /// Calls List with onlyActive false so inactive rules are found too, and yields null when
        /// no row matches or the query failed.
        /// </summary>
        public async Task<TransitVisaConfigSettingsDTO?> GetById(long id) =>
            (await List(id, false)).FirstOrDefault();

        /// <summary>
        /// Sends every field of the request in one procedure call and returns the first column of
        /// the first row the procedure yields, read as a long.
        /// </summary>
        public async Task<long> Save(TransitVisaConfigSaveRequest req, string userName)
        {
            try
            {
                using var conn = _cf.Create();
                var p = new DynamicParameters();
                p.Add("@ID",                  req.Id,                            DbType.Int64);
                p.Add("@APIID",               req.ApiId,                         DbType.Int32);
                p.Add("@AgencyID",            req.AgencyId,                      DbType.Int32);
                p.Add("@TransactionTypeId",   req.TransactionTypeId,              DbType.Int32);
                // Null text fields are sent as empty strings, so the procedure never receives null
                // for these parameters.
                p.Add("@OriginCode",          req.OriginCode ?? "",              DbType.String);
                p.Add("@DestinationCode",     req.DestinationCode ?? "",         DbType.String);
                p.Add("@SearchType",          req.SearchType ?? "",              DbType.String);
                p.Add("@IATABranchId",        req.IataBranchId,                  DbType.Int32);
                p.Add("@AirlineCode",         req.AirlineCode ?? "",             DbType.String);
                p.Add("@SourceCountry",       req.SourceCountry ?? "",           DbType.String);
                p.Add("@DestCountry",         req.DestCountry ?? "",             DbType.String);
                p.Add("@IsSourceAllAirport",  req.AllAirport,                    DbType.Boolean);
                p.Add("@IsDestAllAirport",    req.AllAirportDest,                DbType.Boolean);
                p.Add("@FromDate",            req.FromDate,                      DbType.DateTime);
                p.Add("@ToDate",              req.ToDate,                        DbType.DateTime);
                p.Add("@UserName",            userName ?? "",                    DbType.String);
                p.Add("@TransitMessageEn",    req.TransitMessageEn ?? "",        DbType.String);
                p.Add("@TransitMessageAr",    req.TransitMessageAr ?? "",        DbType.String);
                // Stamped with the current UTC time on every call, whatever the request holds.
                p.Add("@CreatedAt",           DateTime.UtcNow,                   DbType.DateTime);

                // A null scalar, such as from a procedure that selects nothing, becomes 0, which
                // is also what a failure returns.
                return (await conn.ExecuteScalarAsync<long?>(
                    "SaveTransitVisaConfiguration", p,
                    commandType: CommandType.StoredProcedure)).GetValueOrDefault();
            }
            catch (Exception ex)
            {
                _logger.LogWarning(ex, "SaveTransitVisaConfiguration failed for Id={Id}", req.Id);
                return 0;
            }
        }

        /// <summary>
        /// Passes onlyDisable to the procedure unchanged. The result is true only when the reported
        /// affected-row count is above zero, so a count of 0 or a negative count gives false, as
        /// does any exception.
        /// </summary>
        public async Task<bool> Delete(long id, bool onlyDisable)
        {
            try
            {
                using var conn = _cf.Create();
                var p = new DynamicParameters();
                p.Add("@ID",            id,          DbType.Int64);
                p.Add("@isOnlyDisable", onlyDisable, DbType.Boolean);

                return await conn.ExecuteAsync(
                    "DeleteTransitVisaConfiguration", p,
                    commandType: CommandType.StoredProcedure) > 0;
            }
            catch (Exception ex)
            {
                _logger.LogWarning(ex, "DeleteTransitVisaConfiguration failed for Id={Id}", id);
                return false;
            }
        }

        /// <summary>
        /// Copies each column by name into the settings object, and the branch, agency and
        /// transaction type names go through NullToAll so a blank name shows as All.
        /// </summary>
        private static TransitVisaConfigSettingsDTO Map(IDictionary<string, object> d) => new()
        {
            Id               = RowAccess.GetLong(d,     "ID"),
            ApiId            = RowAccess.GetInt(d,      "APIId"),
            ApiName          = RowAccess.GetString(d,   "APIName"),
            IataBranchId     = RowAccess.GetInt(d,      "IATABranchId"),
            BranchName       = NullToAll(RowAccess.GetString(d, "BranchName")),
            AgencyId         = RowAccess.GetInt(d,      "AgencyId"),
            AgencyName       = NullToAll(RowAccess.GetString(d, "AgencyName")),
            TransactionTypeId = RowAccess.GetInt(d,     "TransactionTypeId"),
            TransactionType  = NullToAll(RowAccess.GetString(d, "TransactionType")),
            OriginCode       = RowAccess.GetString(d,   "OriginCode"),
            DestinationCode  = RowAccess.GetString(d,   "DestinationCode"),
            SearchType       = RowAccess.GetString(d,   "SearchType"),
            AirlineCode      = RowAccess.GetString(d,   "AirlineCode"),
            SourceCountry    = RowAccess.GetString(d,   "SourceCountry"),
            DestCountry      = RowAccess.GetString(d,   "DestCountry"),
            AllAirport       = RowAccess.GetBool(d,     "IsSourceAllAirport"),
            AllAirportDest   = RowAccess.GetBool(d,     "IsDestAllAirport"),
            FromDate         = RowAccess.GetDateTime(d, "FromDate"),
            ToDate           = RowAccess.GetDateTime(d, "ToDate"),
            TransitMessageEn = RowAccess.GetString(d,   "TransitMessageEn"),
            TransitMessageAr = RowAccess.GetString(d,   "TransitMessageAr"),
            IsActive         = RowAccess.GetBool(d,     "IsActive"),
            UserName         = RowAccess.GetString(d,   "UserName"),
        };

        /// <summary>
        /// Blank covers null, empty and whitespace: null, "" and "  " all give "All", while "Main"
        /// is returned unchanged.
        /// </summary>
        private static string NullToAll(string? s) => string.IsNullOrWhiteSpace(s) ? "All" : s;
    }
}
