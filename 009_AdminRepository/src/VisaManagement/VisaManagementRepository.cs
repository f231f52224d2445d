/*
 * Reads and writes each country's visa rules through stored procedures. Every call opens its own
 * connection from the injected factory and disposes it when the call ends. GetList and GetById
 * share one read procedure and differ only in the id and active-only flag they send. Both turn
 * each returned row into a DTO through Map. Every method catches any exception, logs a warning and
 * returns a fallback value (empty list, null, -1 or 0) instead of throwing, so callers must test
 * those values to detect failure.
 */
using System.Data;
using Admin.DTO;
using Admin.Repository.Connection;
using Dapper;
using Microsoft.Extensions.Logging;

namespace Admin.Repository.VisaManagement
{
    public class VisaManagementRepository : IVisaManagementRepository
    {
        private readonly IDbConnectionFactory _cf;
        private readonly ILogger<VisaManagementRepository> _logger;
        public VisaManagementRepository(IDbConnectionFactory cf, ILogger<VisaManagementRepository> logger) { _cf = cf; _logger = logger; }

        public async Task<List<VisaManagementDTO>> GetList(bool onlyActive)
        {
            try
            {
                using var conn = _cf.Create();
                var p = new DynamicParameters();
                // The list call reuses the read procedure with an id of 0, while GetById sends a
                // real id.
                p.Add("@IVisaMasterId", 0L, DbType.Int64); p.Add("@isOnlyActive", onlyActive, DbType.Boolean);
                // Dapper's non-generic QueryAsync yields dynamic rows that implement
                // IDictionary<string, object>, so the cast lets Map read columns by name.
                return (await conn.QueryAsync("GetIVisaManagementBasic", p, commandType: CommandType.StoredProcedure))
                    .Cast<IDictionary<string, object>>().Select(Map).ToList();
            }
            catch (Exception ex) { _logger.LogWarning(ex, "GetIVisaManagementBasic list failed"); return new List<VisaManagementDTO>(); }
        }

        public async Task<VisaManagementDTO?> GetById(long id)
        {
            try
            {
                using var conn = _cf.Create();
                var p = new DynamicParameters();
                // False is sent for the active-only flag so the lookup does not ask the procedure
                // to filter out inactive records.
                p.Add("@IVisaMasterId", id, DbType.Int64); p.Add("@isOnlyActive", false, DbType.Boolean);
                // Only the first row is used if several come back, and an empty result gives null.
                var row = (await conn.QueryAsync("GetIVisaManagementBasic", p, commandType: CommandType.StoredProcedure)).Cast<IDictionary<string, object>>().FirstOrDefault();
                return row == null ? null : Map(row);
            }
            catch (Exception ex) { _logger.LogWarning(ex, "GetIVisaManagementBasic by id failed for {Id}", id); return null; }
        }

        public async Task<long> Save(SaveVisaManagementRequest req)
        {
            try
            {
                using var conn = _cf.Create();
                var p = new DynamicParameters();
                p.Add("@IVisaMasterId", req.IVisaMasterId, DbType.Int64);
                // Null strings are sent as empty strings, so these text parameters never go out as
                // null.
                p.Add("@VisaCountryName", req.VisaCountryName ?? string.Empty, DbType.String);
                p.Add("@VisaCountryCode", req.VisaCountryCode ?? string.Empty, DbType.String);
                p.Add("@VisaCountryType", req.VisaCountryType ?? string.Empty, DbType.String);
                p.Add("@EVisa", req.EVisa, DbType.Boolean);
                p.Add("@OnArrival", req.OnArrival, DbType.Boolean);
                // Several parameter names differ from the request's property names, for example
                // TransitStopover goes out as @TransitStopoverVisa. Map reads them back under the
                // same column names.
                p.Add("@TransitStopoverVisa", req.TransitStopover, DbType.Boolean);
                p.Add("@VisaThroughPackage", req.ThroughPackage, DbType.Boolean);
                p.Add("@AuthorizedVisaOffices", req.AuthorizedOffices, DbType.Boolean);
                p.Add("@EmbassyConsulate", req.EmbassyConsulate, DbType.Boolean);
                p.Add("@Amount", req.VisaAmount, DbType.Decimal);
                p.Add("@VisaCurrency", req.VisaCurrency ?? string.Empty, DbType.String);
                p.Add("@VisaRemark", req.VisaRemark ?? string.Empty, DbType.String);
                p.Add("@IsActive", req.IsActive, DbType.Boolean);
                // A null or missing scalar becomes -1, the same value returned on an exception, so
                // -1 means the save produced no id.
                return await conn.ExecuteScalarAsync<long?>("SaveIVisaManagementBasic", p, commandType: CommandType.StoredProcedure) ?? -1L;
            }
            catch (Exception ex) { _logger.LogWarning(ex, "SaveIVisaManagementBasic failed for Id={Id}", req.IVisaMasterId); return -1; }
        }

        public async Task<int> Delete(long id, bool onlyDisable)
        {
            try
            {
                using var conn = _cf.Create();
                var p = new DynamicParameters(); p.Add("@IVisaMasterId", id, DbType.Int64); p.Add("@isOnlyDisable", onlyDisable, DbType.Boolean);
                // The result is the affected-row count reported by the server. Because 0 is also
                // the failure value, an unmatched id and an error look alike to the caller.
                return await conn.ExecuteAsync("DeleteIVisaManagementBasic", p, commandType: CommandType.StoredProcedure);
            }
            catch (Exception ex) { _logger.LogWarning(ex, "DeleteIVisaManagementBasic failed for Id={Id}", id); return 0; }
        }

        /// <summary>
        /// IsActive is the only field given an explicit fallback, true, passed to GetBoolOr. All
        /// other columns rely on the RowAccess helpers' own handling.
        /// </summary>
        private static VisaManagementDTO Map(IDictionary<string, object> d) => new VisaManagementDTO
        {
            IVisaMasterId = RowAccess.GetLong(d, "IVisaMasterId"),
            VisaCountryName = RowAccess.GetString(d, "VisaCountryName"),
            VisaCountryCode = RowAccess.GetString(d, "VisaCountryCode"),
            VisaCountryType = RowAccess.GetString(d, "VisaCountryType"),
            EVisa = RowAccess.GetBool(d, "EVisa"),
            OnArrival = RowAccess.GetBool(d, "OnArrival"),
            TransitStopover = RowAccess.GetBool(d, "TransitStopoverVisa"),
            ThroughPackage = RowAccess.GetBool(d, "VisaThroughPackage"),
            AuthorizedOffices = RowAccess.GetBool(d, "AuthorizedVisaOffices"),
            EmbassyConsulate = RowAccess.GetBool(d, "EmbassyConsulate"),
            VisaRemark = RowAccess.GetString(d, "VisaRemark"),
            VisaAmount = RowAccess.GetDecimal(d, "Amount"),
            VisaCurrency = RowAccess.GetString(d, "VisaCurrency"),
            IsActive = RowAccess.GetBoolOr(d, "IsActive", true),
        };
    }
}
