/*
 * Manages terms-and-conditions categories and the entries under them through stored procedures,
 * opening a new connection from the injected factory for every call. Reads pass an Id of zero for
 * the full list or a positive Id for a single row. Each dictionary-shaped row is mapped with
 * MapCategory or MapEntry. Removal and disabling share one procedure per kind and are told apart
 * only by the isOnlyDisable flag. Every method catches and logs exceptions, answering with an
 * empty list, null, false or zero, so callers never see a database error.
 */
using Admin.DTO;
using Admin.Repository.Connection;
using Dapper;
using Microsoft.Extensions.Logging;
using System.Data;

namespace Admin.Repository.TermsAndConditions
{
    public class TermsAndConditionsRepository : ITermsAndConditionsRepository
    {
        private readonly IDbConnectionFactory _db;
        private readonly ILogger<TermsAndConditionsRepository> _log;

        public TermsAndConditionsRepository(IDbConnectionFactory cf, ILogger<TermsAndConditionsRepository> logger)
        {
            _db = cf;
            _log = logger;
        }

        public async Task<List<TermsCategoryDTO>> GetCategories()
        {
            try
            {
                using var c = _db.Create();
                var p = new DynamicParameters();
                // Zero requests every category; GetCategoryById sends a positive Id to the same
                // procedure.
                p.Add("@Id", 0, DbType.Int32);
                var rows = await c.QueryAsync("sp_SelectTermsCateagory", p, commandType: CommandType.StoredProcedure);
                // Each dynamic row is cast to its dictionary view so MapCategory can read columns
                // by name; no rows gives an empty list.
                return rows.Cast<IDictionary<string, object?>>().ToList().Select(MapCategory).ToList();
            }
            catch (Exception ex)
            {
                _log.LogWarning(ex, "sp_SelectTermsCateagory (list) failed");
                return new List<TermsCategoryDTO>();
            }
        }

        public async Task<TermsCategoryDTO?> GetCategoryById(int id)
        {
            // A non-positive Id returns null at once and cannot be told apart from a missing
            // category or a failed query.
            if (id <= 0) return null;
            try
            {
                using var c = _db.Create();
                var p = new DynamicParameters();
                p.Add("@Id", id, DbType.Int32);
                var rows = (await c.QueryAsync("sp_SelectTermsCateagory", p, commandType: CommandType.StoredProcedure)).Cast<IDictionary<string, object?>>().ToList();
                // If the procedure returns several rows, only the first is mapped.
                return rows.Count > 0 ? MapCategory(rows[0]) : null;
            }
            catch (Exception ex)
            {
                _log.LogWarning(ex, "sp_SelectTermsCateagory (by id) failed for Id={Id}", id);
                return null;
            }
        }

        public async Task<bool> SaveCategory(TermsCategorySaveRequest req)
        {
            try
            {
                using var c = _db.Create();
                var p = new DynamicParameters();
                // Procedure and parameter names are sent exactly as written, so their spelling
                // must match the database objects character for character.
                p.Add("@Cateagory", req.CateagoryName ?? string.Empty, DbType.String);
                // The Id is passed through with no range check, unlike in the read, delete and
                // toggle methods.
                p.Add("@Id", req.Id, DbType.Int32);
                // This method always sends zero for Flag.
                p.Add("@Flag", 0, DbType.Int32);
                var affected = await c.ExecuteAsync("sp_SaveTermsCateagory", p, commandType: CommandType.StoredProcedure);
                // Zero affected rows still counts as success; only a negative count or an
                // exception returns false.
                return affected >= 0;
            }
            catch (Exception ex)
            {
                _log.LogWarning(ex, "sp_SaveTermsCateagory failed for Id={Id}", req.Id);
                return false;
            }
        }

        public async Task<int> DeleteCategory(int id)
        {
            // A rejected Id returns 0, the same value the catch block returns, so callers cannot
            // tell the two apart.
            if (id <= 0) return 0;
            try
            {
                using var c = _db.Create();
                var p = new DynamicParameters();
                p.Add("@Id", id, DbType.Int32);
                // false here and true in ToggleCategory is the only difference between the two
                // calls to this procedure.
                p.Add("@isOnlyDisable", false, DbType.Boolean);
                return await c.ExecuteAsync("sp_DeleteCatgortTC", p, commandType: CommandType.StoredProcedure);
            }
            catch (Exception ex)
            {
                _log.LogWarning(ex, "sp_DeleteCatgortTC (delete) failed for Id={Id}", id);
                return 0;
            }
        }

        public async Task<int> ToggleCategory(int id)
        {
            if (id <= 0) return 0;
            try
            {
                using var c = _db.Create();
                var p = new DynamicParameters();
                p.Add("@Id", id, DbType.Int32);
                p.Add("@isOnlyDisable", true, DbType.Boolean);
                // The procedure's affected-row count is returned as is, so 0 also results when
                // nothing changed.
                return await c.ExecuteAsync("sp_DeleteCatgortTC", p, commandType: CommandType.StoredProcedure);
            }
            catch (Exception ex)
            {
                _log.LogWarning(ex, "sp_DeleteCatgortTC (toggle) failed for Id={Id}", id);
                return 0;
            }
        }

        public async Task<List<TermsEntryDTO>> GetEntries()
        {
            try
            {
                using var c = _db.Create();
                var p = new DynamicParameters();
                // Zero is the only Id this class sends for entries, so entries can only be fetched
                // as a full list.
                p.Add("@Id", 0, DbType.Int32);
                var rows = await c.QueryAsync("sp_SelectTermsAndConditions", p, commandType: CommandType.StoredProcedure);
                return rows.Cast<IDictionary<string, object?>>().ToList().Select(MapEntry).ToList();
            }
            catch (Exception ex)
            {
                _log.LogWarning(ex, "sp_SelectTermsAndConditions (list) failed");
                return new List<TermsEntryDTO>();
            }
        }

        public async Task<int> DeleteEntry(int id)
        {
            if (id <= 0) return 0;
            try
            {
                using var c = _db.Create();
                var p = new DynamicParameters();
                p.Add("@Id", id, DbType.Int32);
                // Entries follow the same split as categories: false removes here, and ToggleEntry
                // sends true to the same procedure.
                p.Add("@isOnlyDisable", false, DbType.Boolean);
                return await c.ExecuteAsync("sp_DeleteTermsAndConditions", p, commandType: CommandType.StoredProcedure);
            }
            catch (Exception ex)
            {
                _log.LogWarning(ex, "sp_DeleteTermsAndConditions (delete) failed for Id={Id}", id);
                return 0;
            }
        }

        public async Task<int> ToggleEntry(int id)
        {
            if (id <= 0) return 0;
            try
            {
                using var c = _db.Create();
                var p = new DynamicParameters();
                p.Add("@Id", id, DbType.Int32);
                p.Add("@isOnlyDisable", true, DbType.Boolean);
                return await c.ExecuteAsync("sp_DeleteTermsAndConditions", p, commandType: CommandType.StoredProcedure);
            }
            catch (Exception ex)
            {
                _log.LogWarning(ex, "sp_DeleteTermsAndConditions (toggle) failed for Id={Id}", id);
                return 0;
            }
        }

        /// <summary>
        /// Passes true as the fallback argument for IsActive, while MapEntry uses plain GetBool
        /// with no fallback.
        /// </summary>
        private static TermsCategoryDTO MapCategory(IDictionary<string, object?> d) => new()
        {
            Id = RowAccess.GetInt(d, "Id"),
            CateagoryName = RowAccess.GetString(d, "CateagoryName"),
            IsActive = RowAccess.GetBoolOr(d, "IsActive", true),
        };

        /// <summary>
        /// Reads the entry Id as a long, but CatId, which links the entry to a category's int Id,
        /// is read as an int; CateagoryName comes from the same row.
        /// </summary>
        private static TermsEntryDTO MapEntry(IDictionary<string, object?> d) => new()
        {
            Id = RowAccess.GetLong(d, "Id"),
            Language = RowAccess.GetString(d, "Language"),
            Title = RowAccess.GetString(d, "Title"),
            Description = RowAccess.GetString(d, "Description"),
            CatId = RowAccess.GetInt(d, "CatId"),
            CateagoryName = RowAccess.GetString(d, "CateagoryName"),
            IsActive = RowAccess.GetBool(d, "IsActive"),
        };
    }
}
