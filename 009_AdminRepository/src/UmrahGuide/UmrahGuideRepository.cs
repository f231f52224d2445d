/*
 * Reads and writes pilgrimage guide rows through stored procedures, opening a fresh connection
 * from the injected factory for each call. GetAll and GetById use the same read procedure and
 * differ only in their parameters. GetAll sends a zero ID with an optional location filter for the
 * list, and GetById sends a positive ID with a null location for a single row. Each returned row
 * is read as a string-keyed dictionary and turned into a DTO by Map. Every method logs and
 * swallows exceptions, so callers get an empty list, null, false or zero instead of an error.
 */
using Admin.DTO;
using Admin.Repository.Connection;
using Dapper;
using Microsoft.Extensions.Logging;
using System.Data;

namespace Admin.Repository.UmrahGuide
{
    public class UmrahGuideRepository : IUmrahGuideRepository
    {
        /// <summary>
        /// Each method creates its own connection from this factory and disposes it through using,
        /// so no connection outlives a call or is shared between calls.
        /// </summary>
        private readonly IDbConnectionFactory _db;
        private readonly ILogger<UmrahGuideRepository> _log;

        public UmrahGuideRepository(IDbConnectionFactory cf, ILogger<UmrahGuideRepository> logger)
        {
            _db = cf;
            _log = logger;
        }

        public async Task<List<UmrahGuideDTO>> GetAll(string? location)
        {
            try
            {
                using var c = _db.Create();
                var p = new DynamicParameters();
                // Zero asks the procedure for the whole list; GetById sends the real ID to the
                // same procedure instead.
                p.Add("@UmrahGuideID", 0L, DbType.Int64);
                // A blank or whitespace-only location such as "  " goes out as SQL NULL rather
                // than as an empty string.
                p.Add("@Location", string.IsNullOrWhiteSpace(location) ? DBNull.Value : location, DbType.String);
                var rows = await c.QueryAsync("GetUmrahGuideDetails", p, commandType: CommandType.StoredProcedure);
                // Dapper's untyped rows can be viewed as string-keyed dictionaries, which this
                // cast exposes to Map; an empty result gives an empty list.
                return rows.Cast<IDictionary<string, object?>>().ToList().Select(Map).ToList();
            }
            catch (Exception ex)
            {
                // Stored-procedure failures are logged and answered with an
                // empty result set instead of a thrown exception.
                _log.LogWarning(ex, "GetUmrahGuideDetails (list) failed");
                return new List<UmrahGuideDTO>();
            }
        }

        public async Task<UmrahGuideDTO?> GetById(long id)
        {
            // A zero or negative ID returns null without a database call, the same answer as an
            // unknown ID or a failed query.
            if (id <= 0) return null;
            try
            {
                using var c = _db.Create();
                var p = new DynamicParameters();
                p.Add("@UmrahGuideID", id, DbType.Int64);
                p.Add("@Location", DBNull.Value, DbType.String);
                var rows = (await c.QueryAsync("GetUmrahGuideDetails", p, commandType: CommandType.StoredProcedure)).Cast<IDictionary<string, object?>>().ToList();
                // Only the first row is mapped; any further rows are ignored.
                return rows.Count > 0 ? Map(rows[0]) : null;
            }
            catch (Exception ex)
            {
                _log.LogWarning(ex, "GetUmrahGuideDetails (by id) failed for Id={Id}", id);
                return null;
            }
        }

        public async Task<bool> Save(UmrahGuideSaveRequest req)
        {
            try
            {
                using var c = _db.Create();
                var p = new DynamicParameters();
                p.Add("@UmrahID", req.UmrahID, DbType.Int64);
                p.Add("@Name", req.Name ?? string.Empty, DbType.String);
                p.Add("@Description", req.Description ?? string.Empty, DbType.String);
                // A missing type falls back to "Makkah", while the other text fields fall back to
                // empty strings.
                p.Add("@UmrahType", req.UmrahType ?? "Makkah", DbType.String);
                p.Add("@ImageUrl", req.ImageUrl ?? string.Empty, DbType.String);
                p.Add("@Latitude", req.Latitude ?? string.Empty, DbType.String);
                p.Add("@Longitude", req.Longitude ?? string.Empty, DbType.String);
                p.Add("@IsActive", req.IsActive, DbType.Boolean);
                p.Add("@ArabicName", req.ArabicName ?? string.Empty, DbType.String);
                p.Add("@ArabicDescription", req.ArabicDescription ?? string.Empty, DbType.String);
                var affected = await c.ExecuteAsync("InsertUmrahGuide", p, commandType: CommandType.StoredProcedure);
                // Any count of zero or more is reported as success, including zero affected rows;
                // false comes only from a negative count or the catch block.
                return affected >= 0;
            }
            catch (Exception ex)
            {
                _log.LogWarning(ex, "InsertUmrahGuide failed for UmrahID={Id}", req.UmrahID);
                return false;
            }
        }

        public async Task<int> Delete(long id)
        {
            // A non-positive ID returns 0 without a database call, so 0 covers a rejected ID, a
            // failure and a call that changed no rows.
            if (id <= 0) return 0;
            try
            {
                using var c = _db.Create();
                var p = new DynamicParameters();
                p.Add("@ID", id, DbType.Int64);
                p.Add("@flag", true, DbType.Boolean);
                return await c.ExecuteAsync("DeleteUmrahGuide", p, commandType: CommandType.StoredProcedure);
            }
            catch (Exception ex)
            {
                _log.LogWarning(ex, "DeleteUmrahGuide failed for Id={Id}", id);
                return 0;
            }
        }

        /// <summary>
        /// Copies each column by name into the DTO; Date is read from the row, although Save never
        /// sends one.
        /// </summary>
        private static UmrahGuideDTO Map(IDictionary<string, object?> d) => new()
        {
            UmrahID = RowAccess.GetLong(d, "UmrahID"),
            Name = RowAccess.GetString(d, "Name"),
            Description = RowAccess.GetString(d, "Description"),
            ArabicName = RowAccess.GetString(d, "ArabicName"),
            ArabicDescription = RowAccess.GetString(d, "ArabicDescription"),
            UmrahType = RowAccess.GetString(d, "UmrahType"),
            ImageUrl = RowAccess.GetString(d, "ImageUrl"),
            Latitude = RowAccess.GetString(d, "Latitude"),
            Longitude = RowAccess.GetString(d, "Longitude"),
            IsActive = RowAccess.GetBool(d, "IsActive"),
            Date = RowAccess.GetDateTime(d, "Date"),
        };
    }
}
