/*
 * Reads and writes credential records through the single stored procedure QCTCredentails, and each
 * method picks the operation by the @Flag value it sends. Every public method opens its own
 * connection from the factory and disposes it when the try block ends. Each one also catches every
 * exception, logs a warning and returns an empty list, null, 0 or false instead of throwing.
 * Insert and Update build their column parameters with BuildSaveParams, while ListAll and GetById
 * turn each returned row into a DTO through Map. No state is shared between calls beyond the two
 * injected dependencies.
 */
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using Admin.DTO;
using Admin.Repository.Connection;
using Dapper;
using Microsoft.Extensions.Logging;

namespace Admin.Repository.QCCManagement
{
    /// <summary>
    /// Repository for QC Credential management using the stored procedure
    /// QCTCredentails which supports multiple flags.
    ///   @Flag=3  → List all QC credentials
    ///   @Flag=4  → Get specific credential by @QCTId
    ///   @Flag=1  → Insert new credential
    ///   @Flag=5  → Update existing credential
    ///   @Flag=6  → Delete credential
    ///   @Flag=7  → Toggle credential status
    /// </summary>
    public class QCCManagementRepository : IQCCManagementRepository
    {
        /// <summary>
        /// Called once per method call, so no connection is held or shared between calls on this
        /// repository.
        /// </summary>
        private readonly IDbConnectionFactory _connectionFactory;
        private readonly ILogger<QCCManagementRepository> _logger;

        // These tokens mean "no restriction".
        private const string AllAirport = "All Airport";
        /// <summary>
        /// Map compares against these markers ignoring case, so a column holding "all airport"
        /// counts the same as "All Airport".
        /// </summary>
        private const string AllSupplier = "All Supplier";

        /// <summary>
        /// Both dependencies are stored as given, with no null checks; the first use of a null
        /// factory would throw inside a try block and be logged as an ordinary failure.
        /// </summary>
        public QCCManagementRepository(IDbConnectionFactory cf, ILogger<QCCManagementRepository> logger)
        {
            _connectionFactory = cf;
            _logger = logger;
        }

        // ── List all ──────────────────────────────────────────────────────────────
        public async Task<List<QCCManagementItemDTO>> ListAll()
        {
            try
            {
                using var conn = _connectionFactory.Create();
                var p = new DynamicParameters();
                p.Add("@Flag", 3, DbType.Int32);
                // Every call sends the current UTC time as @paramGetDate, including reads, so the
                // procedure always receives this parameter whatever the flag.
                p.Add("@paramGetDate", System.DateTime.UtcNow, DbType.DateTime);
                var rows = await conn.QueryAsync("QCTCredentails", p, commandType: CommandType.StoredProcedure);
                // Dapper's untyped QueryAsync yields rows that implement IDictionary<string,
                // object>, which is why the cast works and Map can read columns by name; no rows
                // gives an empty list.
                return rows.Cast<IDictionary<string, object>>().Select(Map).ToList();
            }
            catch (System.Exception ex)
            {
                _logger.LogWarning(ex, "QCTCredentails @Flag=3 failed");
                // A failed query and a table with no credentials both return an empty list, so
                // callers cannot tell them apart from the result alone.
                return new List<QCCManagementItemDTO>();
            }
        }

        // ── Get by Id ─────────────────────────────────────────────────────────────
        public async Task<QCCManagementItemDTO?> GetById(int qctId)
        {
            try
            {
                using var conn = _connectionFactory.Create();
                var p = new DynamicParameters();
                p.Add("@Flag", 4, DbType.Int32);
                p.Add("@QCTId", qctId, DbType.Int32);
                p.Add("@paramGetDate", System.DateTime.UtcNow, DbType.DateTime);
                var rows = await conn.QueryAsync("QCTCredentails", p, commandType: CommandType.StoredProcedure);
                // Only the first mapped row is returned if the procedure yields several; no rows
                // gives null, just as a failure does.
                return rows.Cast<IDictionary<string, object>>().Select(Map).FirstOrDefault();
            }
            catch (System.Exception ex)
            {
                _logger.LogWarning(ex, "QCTCredentails @Flag=4 failed for Id={Id}", qctId);
                return null;
            }
        }

        // ── Insert ────────────────────────────────────────────────────────────────
        public async Task<int> Insert(QCCManagementItemDTO row)
        {
            try
            {
                using var conn = _connectionFactory.Create();
                var p = BuildSaveParams(row, flag: 1);
                // The result is the first column of the first row the procedure returns; if that
                // is null, or no row comes back, 0 is returned, so 0 means both "no value" and
                // "failed".
                return await conn.ExecuteScalarAsync<int?>("QCTCredentails", p, commandType: CommandType.StoredProcedure) ?? 0;
            }
            catch (System.Exception ex)
            {
                _logger.LogWarning(ex, "QCTCredentails @Flag=1 (insert) failed");
                return 0;
            }
        }

        // ── Update ────────────────────────────────────────────────────────────────
        public async Task<int> Update(QCCManagementItemDTO row)
        {
            try
            {
                using var conn = _connectionFactory.Create();
                var p = BuildSaveParams(row, flag: 5);
                // The id is added after the shared parameters because only updates need it; Insert
                // sends no id at all.
                p.Add("@QCTID", row.QCTId, DbType.Int32);
                return await conn.ExecuteAsync("QCTCredentails", p, commandType: CommandType.StoredProcedure);
            }
            catch (System.Exception ex)
            {
                _logger.LogWarning(ex, "QCTCredentails @Flag=5 (update) failed for Id={Id}", row.QCTId);
                return 0;
            }
        }

        // ── Delete ────────────────────────────────────────────────────────────────
        public async Task<bool> Delete(int qctId)
        {
            try
            {
                using var conn = _connectionFactory.Create();
                var p = new DynamicParameters();
                p.Add("@Flag", 6, DbType.Int32);
                p.Add("@QCTId", qctId, DbType.Int32);
                p.Add("@paramGetDate", System.DateTime.UtcNow, DbType.DateTime);
                var rows = await conn.ExecuteAsync("QCTCredentails", p, commandType: CommandType.StoredProcedure);
                // Success means at least one affected row, so deleting an id that does not exist
                // returns false without any log entry.
                return rows > 0;
            }
            catch (System.Exception ex)
            {
                _logger.LogWarning(ex, "QCTCredentails @Flag=6 (delete) failed for Id={Id}", qctId);
                return false;
            }
        }

        // ── Toggle ────────────────────────────────────────────────────────────────
        public async Task<bool> Toggle(int qctId)
        {
            try
            {
                using var conn = _connectionFactory.Create();
                var p = new DynamicParameters();
                p.Add("@Flag", 7, DbType.Int32);
                p.Add("@QCTId", qctId, DbType.Int32);
                p.Add("@paramGetDate", System.DateTime.UtcNow, DbType.DateTime);
                await conn.ExecuteAsync("QCTCredentails", p, commandType: CommandType.StoredProcedure);
                // True is returned whenever the call completes without throwing, even if no row
                // matched the id, because the affected count is not checked.
                return true;
            }
            catch (System.Exception ex)
            {
                _logger.LogWarning(ex, "QCTCredentails @Flag=7 (toggle) failed for Id={Id}", qctId);
                return false;
            }
        }

        // ── Shared parameter builder ──────────────────────────────────────────────
        private static DynamicParameters BuildSaveParams(QCCManagementItemDTO row, int flag)
        {
            var p = new DynamicParameters();
            // Null text fields are sent as empty strings. The OriginAll, DestinationAll and
            // SupplierAll flags are never sent, so a row mapped with OriginAll true goes back with
            // an empty origin list, not the "All Airport" marker.
            p.Add("@lstOriginCity", row.LstOriginCity ?? string.Empty);
            p.Add("@lstDestinationCity", row.LstDestinationCity ?? string.Empty);
            p.Add("@validFrom", row.ValidFrom, DbType.DateTime);
            p.Add("@validTo", row.ValidTo, DbType.DateTime);
            p.Add("@SupplierCode", row.SupplierCode ?? string.Empty);
            p.Add("@PCC", row.PCC ?? string.Empty);
            p.Add("@Queueidentifier", row.Queueidentifier ?? string.Empty);
            p.Add("@Type", row.Type ?? string.Empty);
            // @Flag chooses the procedure's operation: 1 for Insert and 5 for Update, as passed in
            // by the caller.
            p.Add("@Flag", flag, DbType.Int32);
            p.Add("@paramGetDate", System.DateTime.UtcNow, DbType.DateTime);
            // The ids are sent as the DTO holds them, without any check for zero or range.
            p.Add("@IATABranchId", row.IataBranchId, DbType.Int32);
            p.Add("@AgencyId", row.AgencyId, DbType.Int32);
            p.Add("@ApiId", row.ApiId, DbType.Int32);
            p.Add("@HapId", row.HapId, DbType.Int32);
            return p;
        }

        // ── Row mapper ────────────────────────────────────────────────────────────
        private static QCCManagementItemDTO Map(IDictionary<string, object> d)
        {
            // Each of the three columns is read once here so the marker test and the value can
            // both use the same string.
            string origin = RowAccess.GetString(d, "lstOriginCity");
            string dest = RowAccess.GetString(d, "lstDestinationCity");
            string supplier = RowAccess.GetString(d, "SupplierCode");

            // The id is taken from QCTID when that read gives a non-zero value, otherwise from
            // QCTId. For markers, an origin of "ALL AIRPORT" maps to an empty LstOriginCity with
            // OriginAll true. An origin of "DEL,BOM" is kept as it is, with OriginAll false.
            // Destination and supplier follow the same rule against their own markers.
            return new QCCManagementItemDTO
            {
                // The id column may come back as "QCTID" or "QCTId",
                // so accept both spellings.
                QCTId = RowAccess.GetInt(d, "QCTID") != 0
                                ? RowAccess.GetInt(d, "QCTID")
                                : RowAccess.GetInt(d, "QCTId"),
                // Normalize the "All Airport"/"All Supplier" tokens into
                // empty + *All flags, keeping list entries in Origin/Destination.
                LstOriginCity = string.Equals(origin, AllAirport, System.StringComparison.OrdinalIgnoreCase)
                                ? string.Empty
                                : origin,
                LstDestinationCity = string.Equals(dest, AllAirport, System.StringComparison.OrdinalIgnoreCase)
                                ? string.Empty
                                : dest,
                SupplierCode = string.Equals(supplier, AllSupplier, System.StringComparison.OrdinalIgnoreCase)
                                ? string.Empty
                                : supplier,
                OriginAll = string.Equals(origin, AllAirport, System.StringComparison.OrdinalIgnoreCase),
                DestinationAll = string.Equals(dest, AllAirport, System.StringComparison.OrdinalIgnoreCase),
                SupplierAll = string.Equals(supplier, AllSupplier, System.StringComparison.OrdinalIgnoreCase),
                ValidFrom = RowAccess.GetDateTime(d, "validFrom"),
                ValidTo = RowAccess.GetDateTime(d, "validTo"),
                PCC = RowAccess.GetString(d, "PCC"),
                Queueidentifier = RowAccess.GetString(d, "Queueidentifier"),
                Type = RowAccess.GetString(d, "Type"),
                Active = RowAccess.GetBool(d, "Active"),
                IataBranchId = RowAccess.GetInt(d, "IATABranchId"),
                AgencyId = RowAccess.GetInt(d, "AgencyId"),
                ApiId = RowAccess.GetInt(d, "ApiId"),
                HapId = RowAccess.GetInt(d, "HapId"),
                ApiName = RowAccess.GetString(d, "APIName")
            };
        }
    }
}
