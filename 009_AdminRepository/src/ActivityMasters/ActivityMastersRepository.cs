/*
 * Exposes the catalogue's master-data stored procedures as async methods, grouped by entity: a Get
 * that lists entries, a Save that sends one entry's id and fields, and, except for age ranges, a
 * Delete that removes or only disables. Each method asks the injected factory for a connection,
 * fills a Dapper DynamicParameters with explicitly typed values, runs the named procedure and
 * disposes the connection on return. The factory is the only shared state, so calls need no
 * particular order. Category, type, city and region saves return the procedure's scalar as a long;
 * the other saves and all deletes return the affected-row count.
 */
using Admin.DataTypes;
using Admin.DTO;
using Admin.Repository.Connection;
using Dapper;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;

namespace Admin.Repository.ActivityMasters
{
    public class ActivityMastersRepository : IActivityMastersRepository
    {
        /// <summary>
        /// Held for the repository's lifetime and never replaced; no connection is cached, so each
        /// method gets its own from Create and releases it before returning.
        /// </summary>
        IDbConnectionFactory _DB;
        public ActivityMastersRepository(IDbConnectionFactory cf)
        {
            _DB = cf;
        }

        #region CRUD Activity Feature
        public async Task<List<ActivityFeatureMasterDTO>> GetFeatures(bool onlyActive)
        {
            // The using declaration disposes the connection when the method exits, including when
            // the procedure throws; Dapper opens it for the call if the factory hands it over
            // closed.
            using var conn = _DB.Create();
            var param = new DynamicParameters();
            // List calls always send id 0 as a long (0L, not 0), so the parameter is typed as
            // Int64 like the ids sent by the Save and Delete methods.
            param.Add("@IActivityFeatureMasterId", 0L, DbType.Int64);
            param.Add("@isOnlyActive", onlyActive, DbType.Boolean);
            // QueryAsync buffers all rows by default, so the list is complete before the
            // connection is disposed; a procedure that returns no rows gives an empty list, not
            // null.
            return (await conn.QueryAsync<ActivityFeatureMasterDTO>("GetFeatureMaster", param, commandType: CommandType.StoredProcedure)).ToList();
        }

        /// <summary>
        /// Returns the count ExecuteAsync reports for the procedure rather than an id, so a caller
        /// cannot learn a new entry's key from this method.
        /// </summary>
        public async Task<int> SaveFeature(ActivityFeatureMasterDTO dto)
        {
            using var conn = _DB.Create();
            var param = new DynamicParameters();
            // The DTO's id is sent unchanged; the repository does not itself tell new entries from
            // existing ones, and that choice is left to the procedure.
            param.Add("@IActivityFeatureMasterId", dto.IActivityFeatureMasterId, DbType.Int64);
            param.Add("@IActivityFeatureName", dto.IActivityFeatureName, DbType.String);
            param.Add("@IActivityFeatureNameAr", dto.IActivityFeatureNameAr, DbType.String);
            param.Add("@IsActive", dto.IsActive, DbType.Boolean);
            return await conn.ExecuteAsync("SaveFeatureMaster", param, commandType: CommandType.StoredProcedure);
        }

        public async Task<int> DeleteFeature(long id, bool onlyDisable)
        {
            using var conn = _DB.Create();
            var param = new DynamicParameters();
            param.Add("@IActivityFeatureMasterId", id, DbType.Int64);
            param.Add("@isOnlyDisable", onlyDisable, DbType.Boolean);
            return await conn.ExecuteAsync("DeleteFeatureMaster", param, commandType: CommandType.StoredProcedure);
        }
        #endregion

        #region AgeRange

        /// <summary>
        /// Age ranges have a list and a save but no delete method in this repository.
        /// </summary>
        public async Task<List<AgeRangeMasterDTO>> GetAgeRanges(bool onlyActive)
        {
            using var conn = _DB.Create();
            var param = new DynamicParameters();
            param.Add("@AgeRangeMasterId", 0L, DbType.Int64);
            param.Add("@isOnlyActive", onlyActive, DbType.Boolean);
            return (await conn.QueryAsync<AgeRangeMasterDTO>("GetAgeRangeMaster", param, commandType: CommandType.StoredProcedure)).ToList();
        }

        /// <summary>
        /// Sends no IsActive flag, and MinAge and MaxAge are not checked against each other, so
        /// MinAge 12 with MaxAge 2 reaches the procedure unchanged.
        /// </summary>
        public async Task<int> SaveAgeRange(AgeRangeMasterDTO dto)
        {
            using var conn = _DB.Create();
            var param = new DynamicParameters();
            // The DTO property is AgeRangeId while the procedure parameter is @AgeRangeMasterId;
            // renaming either side must keep this mapping intact.
            param.Add("@AgeRangeMasterId", dto.AgeRangeId, DbType.Int64);
            // PaxTypeId and both ages are sent as Int32, unlike the Int64 ids used everywhere
            // else.
            param.Add("@PaxTypeId", dto.PaxTypeId, DbType.Int32);
            param.Add("@MinAge", dto.MinAge, DbType.Int32);
            param.Add("@MaxAge", dto.MaxAge, DbType.Int32);
            return await conn.ExecuteAsync("SaveAgeRangeMaster", param, commandType: CommandType.StoredProcedure);
        }
        #endregion

        #region Tour Category
        public async Task<List<TourCategoryMasterDTO>> GetTourCategories(bool onlyActive)
        {
            using var conn = _DB.Create();
            var param = new DynamicParameters();
            param.Add("@TourCategoryId", 0L, DbType.Int64);
            param.Add("@isOnlyActive", onlyActive, DbType.Boolean);
            return (await conn.QueryAsync<TourCategoryMasterDTO>("GetITourCategory", param, commandType: CommandType.StoredProcedure)).ToList();
        }

        /// <summary>
        /// Unlike SaveFeature, this save returns the first column of the first row the procedure
        /// selects, and it sends no IsActive value.
        /// </summary>
        public async Task<long> SaveTourCategory(TourCategoryMasterDTO dto)
        {
            using var conn = _DB.Create();
            var param = new DynamicParameters();
            param.Add("@TourCategoryId", dto.TourCategoryId, DbType.Int64);
            param.Add("@TourCategoryName", dto.TourCategoryName, DbType.String);
            param.Add("@TourCategoryNameAr", dto.TourCategoryNameAr, DbType.String);
            var result = await conn.ExecuteScalarAsync("SaveTourCategoryMaster", param, commandType: CommandType.StoredProcedure);
            // A null scalar, which ExecuteScalarAsync gives when the procedure returns no rows,
            // becomes 0; otherwise Convert.ToInt64 accepts any numeric type, so an int 42 and a
            // decimal 42 both become 42L.
            return result == null ? 0L : Convert.ToInt64(result);
        }

        /// <summary>
        /// Follows the DeleteFeature pattern and returns the affected-row count.
        /// </summary>
        public async Task<int> DeleteTourCategory(long id, bool onlyDisable)
        {
            using var conn = _DB.Create();
            var param = new DynamicParameters();
            param.Add("@TourCategoryId", id, DbType.Int64);
            param.Add("@isOnlyDisable", onlyDisable, DbType.Boolean);
            return await conn.ExecuteAsync("DeleteTourCategoryMaster", param, commandType: CommandType.StoredProcedure);
        }
        #endregion

        #region Tour Type
        public async Task<List<TourTypeMasterDTO>> GetTourTypes(bool onlyActive)
        {
            using var conn = _DB.Create();
            var param = new DynamicParameters();
            param.Add("@TourTypeMasterId", 0L, DbType.Int64);
            param.Add("@isOnlyActive", onlyActive, DbType.Boolean);
            return (await conn.QueryAsync<TourTypeMasterDTO>("GetITourTypeMaster", param, commandType: CommandType.StoredProcedure)).ToList();
        }

        /// <summary>
        /// Sends TourCategoryId with the type, tying each tour type to an entry from
        /// GetTourCategories; the returned scalar is converted as in SaveTourCategory.
        /// </summary>
        public async Task<long> SaveTourType(TourTypeMasterDTO dto)
        {
            using var conn = _DB.Create();
            var param = new DynamicParameters();
            param.Add("@TourTypeMasterId", dto.TourTypeMasterId, DbType.Int64);
            param.Add("@TourCategoryId", dto.TourCategoryId, DbType.Int64);
            param.Add("@TourTypeName", dto.TourTypeName, DbType.String);
            param.Add("@TourTypeNameAr", dto.TourTypeNameAr, DbType.String);
            var result = await conn.ExecuteScalarAsync("SaveITourTypeMaster", param, commandType: CommandType.StoredProcedure);
            return result == null ? 0L : Convert.ToInt64(result);
        }

        public async Task<int> DeleteTourType(long id, bool onlyDisable)
        {
            using var conn = _DB.Create();
            var param = new DynamicParameters();
            param.Add("@TourTypeMasterId", id, DbType.Int64);
            param.Add("@isOnlyDisable", onlyDisable, DbType.Boolean);
            return await conn.ExecuteAsync("DeleteITourTypeMaster", param, commandType: CommandType.StoredProcedure);
        }
        #endregion

        #region Tour Theme
        public async Task<List<TourThemeMasterDTO>> GetTourThemes(bool onlyActive)
        {
            using var conn = _DB.Create();
            var param = new DynamicParameters();
            param.Add("@TourThemeId", 0L, DbType.Int64);
            param.Add("@isOnlyActive", onlyActive, DbType.Boolean);
            return (await conn.QueryAsync<TourThemeMasterDTO>("GetTourThemeMaster", param, commandType: CommandType.StoredProcedure)).ToList();
        }

        /// <summary>
        /// Returns the affected-row count, not an id; ThemeCategoryId links the theme to an entry
        /// from GetThemeCategories, and ThemeImage is sent as a plain string.
        /// </summary>
        public async Task<int> SaveTourTheme(TourThemeMasterDTO dto)
        {
            using var conn = _DB.Create();
            var param = new DynamicParameters();
            param.Add("@TourThemeId", dto.TourThemeId, DbType.Int64);
            param.Add("@ThemeCategoryId", dto.ThemeCategoryId, DbType.Int64);
            param.Add("@TourThemeName", dto.TourThemeName, DbType.String);
            param.Add("@TourThemeNameAr", dto.TourThemeNameAr, DbType.String);
            param.Add("@IsActive", dto.IsActive, DbType.Boolean);
            param.Add("@ThemeImage", dto.ThemeImage, DbType.String);
            return await conn.ExecuteAsync("SaveTourThemeMaser", param, commandType: CommandType.StoredProcedure);
        }

        public async Task<int> DeleteTourTheme(long id, bool onlyDisable)
        {
            using var conn = _DB.Create();
            var param = new DynamicParameters();
            param.Add("@TourThemeId", id, DbType.Int64);
            param.Add("@isOnlyDisable", onlyDisable, DbType.Boolean);
            return await conn.ExecuteAsync("DeleteTourThemeMaster", param, commandType: CommandType.StoredProcedure);
        }
        #endregion

        #region Tour City
        public async Task<List<TourCityMasterDTO>> GetTourCities(bool onlyActive)
        {
            using var conn = _DB.Create();
            var param = new DynamicParameters();
            param.Add("@TourCityMasterId", 0L, DbType.Int64);
            param.Add("@isOnlyActive", onlyActive, DbType.Boolean);
            return (await conn.QueryAsync<TourCityMasterDTO>("GetITourCityMaster", param, commandType: CommandType.StoredProcedure)).ToList();
        }

        /// <summary>
        /// Cities and regions share one shape of id, Name and NameAr, with the same scalar-to-long
        /// result as SaveTourCategory, giving 0 when no row comes back.
        /// </summary>
        public async Task<long> SaveTourCity(TourCityMasterDTO dto)
        {
            using var conn = _DB.Create();
            var param = new DynamicParameters();
            param.Add("@TourCityMasterId", dto.TourCityMasterId, DbType.Int64);
            param.Add("@Name", dto.Name, DbType.String);
            param.Add("@NameAr", dto.NameAr, DbType.String);
            var result = await conn.ExecuteScalarAsync("SaveITourCityMaster", param, commandType: CommandType.StoredProcedure);
            return result == null ? 0L : Convert.ToInt64(result);
        }

        public async Task<int> DeleteTourCity(long id, bool onlyDisable)
        {
            using var conn = _DB.Create();
            var param = new DynamicParameters();
            param.Add("@TourCityMasterId", id, DbType.Int64);
            param.Add("@isOnlyDisable", onlyDisable, DbType.Boolean);
            return await conn.ExecuteAsync("DeleteITourCityMaster", param, commandType: CommandType.StoredProcedure);
        }
        #endregion

        #region Tour Region
        public async Task<List<TourRegionMasterDTO>> GetTourRegions(bool onlyActive)
        {
            using var conn = _DB.Create();
            var param = new DynamicParameters();
            param.Add("@TourRegionMasterId", 0L, DbType.Int64);
            param.Add("@isOnlyActive", onlyActive, DbType.Boolean);
            return (await conn.QueryAsync<TourRegionMasterDTO>("GetITourRegionMaster", param, commandType: CommandType.StoredProcedure)).ToList();
        }

        /// <summary>
        /// Mirrors SaveTourCity, using the region procedure and the region id parameter.
        /// </summary>
        public async Task<long> SaveTourRegion(TourRegionMasterDTO dto)
        {
            using var conn = _DB.Create();
            var param = new DynamicParameters();
            param.Add("@TourRegionMasterId", dto.TourRegionMasterId, DbType.Int64);
            param.Add("@Name", dto.Name, DbType.String);
            param.Add("@NameAr", dto.NameAr, DbType.String);
            var result = await conn.ExecuteScalarAsync("SaveITourRegionMaster", param, commandType: CommandType.StoredProcedure);
            return result == null ? 0L : Convert.ToInt64(result);
        }

        public async Task<int> DeleteTourRegion(long id, bool onlyDisable)
        {
            using var conn = _DB.Create();
            var param = new DynamicParameters();
            param.Add("@TourRegionMasterId", id, DbType.Int64);
            param.Add("@isOnlyDisable", onlyDisable, DbType.Boolean);
            return await conn.ExecuteAsync("DeleteITourRegionMaster", param, commandType: CommandType.StoredProcedure);
        }
        #endregion

        #region Theme Category
        /// <summary>
        /// These categories are the parents referenced by the ThemeCategoryId that SaveTourTheme
        /// sends.
        /// </summary>
        public async Task<List<ThemeCategoryMasterDTO>> GetThemeCategories(bool onlyActive)
        {
            using var conn = _DB.Create();
            var param = new DynamicParameters();
            param.Add("@ThemeCategoryId", 0L, DbType.Int64);
            param.Add("@isOnlyActive", onlyActive, DbType.Boolean);
            return (await conn.QueryAsync<ThemeCategoryMasterDTO>("GetThemeCategoryMaster", param, commandType: CommandType.StoredProcedure)).ToList();
        }

        /// <summary>
        /// Like SaveFeature, this save sends IsActive and returns the affected-row count.
        /// </summary>
        public async Task<int> SaveThemeCategory(ThemeCategoryMasterDTO dto)
        {
            using var conn = _DB.Create();
            var param = new DynamicParameters();
            param.Add("@ThemeCategoryId", dto.ThemeCategoryId, DbType.Int64);
            param.Add("@ThemeCategoryName", dto.ThemeCategoryName, DbType.String);
            param.Add("@ThemeCategoryNameAr", dto.ThemeCategoryNameAr, DbType.String);
            param.Add("@IsActive", dto.IsActive, DbType.Boolean);
            return await conn.ExecuteAsync("SaveThemeCategoryMaster", param, commandType: CommandType.StoredProcedure);
        }

        /// <summary>
        /// Forwards onlyDisable like the other Delete methods and returns the affected-row count.
        /// </summary>
        public async Task<int> DeleteThemeCategory(long id, bool onlyDisable)
        {
            using var conn = _DB.Create();
            var param = new DynamicParameters();
            param.Add("@ThemeCategoryId", id, DbType.Int64);
            param.Add("@isOnlyDisable", onlyDisable, DbType.Boolean);
            return await conn.ExecuteAsync("DeleteThemeCategoryMaster", param, commandType: CommandType.StoredProcedure);
        }
        #endregion
    }
}
