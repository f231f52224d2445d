/*
 * Reads and writes four hotel master lists (facilities, amenities, meal plan types and free flow
 * tags) by calling one stored procedure per operation through Dapper. Every method gets its own
 * connection from the injected factory inside a using block, so no connection or transaction is
 * shared and the methods can be called in any order. The list methods send an id of 0 and pass the
 * onlyActive flag to the procedure, except meal plan types, which are fetched with no parameters
 * and filtered in memory. Save methods return either an affected-row count or a scalar the
 * procedure selects, and delete methods pass an onlyDisable flag through unchanged.
 */
using System.Data;
using Dapper;
using Admin.DTO;
using Admin.Repository.Connection;

namespace Admin.Repository.HotelMasters
{
    public class HotelMastersRepository : IHotelMastersRepository
    {
        /// <summary>
        /// Factory for new connections; it is the only state the repository holds, so instances
        /// keep no per-call data.
        /// </summary>
        private readonly IDbConnectionFactory _cf;

        public HotelMastersRepository(IDbConnectionFactory cf)
        {
            _cf = cf;
        }


        /// Get methods
        public async Task<List<FacilityMasterDTO>> GetFacilities(bool onlyActive)
        {
            // The connection is disposed when the block ends, including when the query throws, so
            // an exception here reaches the caller.
            using (var conn = _cf.Create())
            {
                var p = new DynamicParameters();
                // The id is always 0 here, so this call asks for the list rather than a single
                // facility row.
                p.Add("@FacilityMasterId", 0, dbType: DbType.Int32);
                // The active-only filter is left to the procedure, unlike GetMealPlanTypes, which
                // filters after the query.
                p.Add("@isOnlyActive", onlyActive, dbType: DbType.Boolean);

                var data = await conn.QueryAsync<FacilityMasterDTO>(
                    "GetFacilityMaster",
                    p,
                    commandType: CommandType.StoredProcedure);

                // QueryAsync yields an enumerable; ToList turns it into the List the interface
                // returns, and an empty result gives an empty list, not null.
                return data.ToList();
            }
        }



        public async Task<List<AmenitiesMasterDTO>> GetAmenities(bool onlyActive)
        {
            using (var conn = _cf.Create())
            {
                var p = new DynamicParameters();
                p.Add("@AmenitiesMasterId", 0, dbType: DbType.Int32);
                p.Add("@isOnlyActive", onlyActive, dbType: DbType.Boolean);

                var data = await conn.QueryAsync<AmenitiesMasterDTO>(
                    "GetAmenitiesMaster",
                    p,
                    commandType: CommandType.StoredProcedure);

                return data.ToList();
            }
        }

        /// <summary>
        /// Unlike the other list methods, this one sends no parameters and never throws: a failure
        /// looks the same as an empty table.
        /// </summary>
        public async Task<List<MealPlanTypeMasterDTO>> GetMealPlanTypes(bool onlyActive)
        {
            using (var conn = _cf.Create())
            {
                try
                {
                    var data = await conn.QueryAsync<MealPlanTypeMasterDTO>(
                        "GetMealPlanTypeMaster",
                        null,
                        commandType: CommandType.StoredProcedure);

                    // With onlyActive false the predicate is true for every row; with onlyActive
                    // true only rows whose IsActive is true are kept, e.g. three rows with one
                    // inactive give two.
                    return data
                        .Where(m => !onlyActive || m.IsActive)
                        .ToList();
                }
                catch
                {
                    // Catches every exception, connection errors included, so callers cannot tell
                    // a failure from a list with no rows.
                    return new List<MealPlanTypeMasterDTO>();
                }
            }
        }

        public async Task<List<FreeFlowTagMasterDTO>> GetFreeFlowTags(bool onlyActive)
        {
            using (var conn = _cf.Create())
            {
                var p = new DynamicParameters();
                p.Add("@HotelFreeFlowTagId", 0, dbType: DbType.Int32);
                p.Add("@isOnlyActive", onlyActive, dbType: DbType.Boolean);

                var data = await conn.QueryAsync<FreeFlowTagMasterDTO>(
                    "GetHotelFreeFlowTagMaster",
                    p,
                    commandType: CommandType.StoredProcedure);

                return data.ToList();
            }
        }

        // Save and delete methods
        public async Task<int> SaveFacility(FacilityMasterDTO dto)
        {
            // Sends every DTO field; the id in the DTO is passed as given, so an existing id and 0
            // reach the same procedure.
            using (var conn = _cf.Create())
            {
                var p = new DynamicParameters();
                p.Add("@FacilityMasterId", dto.FacilityMasterId, dbType: DbType.Int32);
                p.Add("@FacilityName", dto.FacilityName, dbType: DbType.String);
                p.Add("@FacilityNameAr", dto.FacilityNameAr, dbType: DbType.String);
                p.Add("@FacilityCode", dto.FacilityCode, dbType: DbType.String);
                p.Add("@IsActive", dto.IsActive, dbType: DbType.Boolean);

                // Returns the affected-row count reported by ExecuteAsync, not the id of the saved
                // row.
                return await conn.ExecuteAsync(
                    "SaveFacilityMaster",
                    p,
                    commandType: CommandType.StoredProcedure);
            }
        }

        public async Task<int> SaveAmenity(AmenitiesMasterDTO dto)
        {
            using (var conn = _cf.Create())
            {
                var p = new DynamicParameters();
                p.Add("@AmenitiesMasterId", dto.AmenitiesMasterId, dbType: DbType.Int32);
                p.Add("@AmenitiesName", dto.AmenitiesName, dbType: DbType.String);
                p.Add("@AmenitiesNameAr", dto.AmenitiesNameAr, dbType: DbType.String);
                p.Add("@AmenitiesCode", dto.AmenitiesCode, dbType: DbType.String);
                p.Add("@IsActive", dto.IsActive, dbType: DbType.Boolean);

                return await conn.ExecuteAsync(
                    "SaveAmenitiesMaster",
                    p,
                    commandType: CommandType.StoredProcedure);
            }
        }

        public async Task<int> SaveMealPlanType(MealPlanTypeMasterDTO dto)
        {
            using (var conn = _cf.Create())
            {
                var p = new DynamicParameters();
                p.Add("@MealPlanTypeMasterId", dto.MealPlanTypeMasterId, dbType: DbType.Int32);
                p.Add("@MealPlanTypeName", dto.MealPlanTypeName, dbType: DbType.String);
                p.Add("@MealPlanTypeNameAr", dto.MealPlanTypeNameAr, dbType: DbType.String);
                p.Add("@IsActive", dto.IsActive, dbType: DbType.Boolean);

                // Unlike SaveFacility and SaveAmenity, this reads the first column of the first
                // row the procedure selects.
                var scalar = await conn.ExecuteScalarAsync(
                    "SaveMealPlanTypeMaster",
                    p,
                    commandType: CommandType.StoredProcedure);

                // When the procedure selects nothing the scalar is null and the method returns 0;
                // otherwise the value is converted to int.
                return scalar == null ? 0 : Convert.ToInt32(scalar);
            }
        }

        public async Task<long> SaveFreeFlowTag(FreeFlowTagMasterDTO dto)
        {
            using (var conn = _cf.Create())
            {
                var p = new DynamicParameters();
                // No IsActive value is sent for free flow tags, unlike the other three save
                // methods.
                p.Add("@HotelFreeFlowTagId", dto.HotelFreeFlowTagId, dbType: DbType.Int32);
                p.Add("@HotelFreeFlowTagName", dto.HotelFreeFlowTagName, dbType: DbType.String);
                p.Add("@HotelFreeFlowTagNameAr", dto.HotelFreeFlowTagNameAr, dbType: DbType.String);

                var scalar = await conn.ExecuteScalarAsync(
                    "SaveHotelFreeFlowTagMaster",
                    p,
                    commandType: CommandType.StoredProcedure);

                // The scalar is widened to long to match the return type; a null scalar gives 0.
                return scalar == null ? 0 : Convert.ToInt64(scalar);
            }
        }

        /// <summary>
        /// The delete methods share one shape: id plus onlyDisable go to the matching procedure and
        /// the affected-row count is returned.
        /// </summary>
        public async Task<int> DeleteFacility(int id, bool onlyDisable)
        {
            using (var conn = _cf.Create())
            {
                var p = new DynamicParameters();
                p.Add("@FacilityMasterId", id, dbType: DbType.Int32);
                // The flag is passed through unchanged; this method does not branch on it.
                p.Add("@isOnlyDisable", onlyDisable, dbType: DbType.Boolean);

                return await conn.ExecuteAsync(
                    "DeleteFacilityMaster",
                    p,
                    commandType: CommandType.StoredProcedure);
            }
        }

        public async Task<int> DeleteAmenity(int id, bool onlyDisable)
        {
            using (var conn = _cf.Create())
            {
                var p = new DynamicParameters();
                p.Add("@AmenitiesMasterId", id, dbType: DbType.Int32);
                p.Add("@isOnlyDisable", onlyDisable, dbType: DbType.Boolean);

                return await conn.ExecuteAsync(
                    "DeleteAmenitiesMaster",
                    p,
                    commandType: CommandType.StoredProcedure);
            }
        }

        public async Task<int> DeleteMealPlanType(int id, bool onlyDisable)
        {
            using (var conn = _cf.Create())
            {
                var p = new DynamicParameters();
                p.Add("@MealPlanTypeMasterId", id, dbType: DbType.Int32);
                p.Add("@isOnlyDisable", onlyDisable, dbType: DbType.Boolean);

                return await conn.ExecuteAsync(
                    "DeleteMealPlanTypeMaster",
                    p,
                    commandType: CommandType.StoredProcedure);
            }
        }

        public async Task<int> DeleteFreeFlowTag(int id, bool onlyDisable)
        {
            using (var conn = _cf.Create())
            {
                var p = new DynamicParameters();
                p.Add("@HotelFreeFlowTagId", id, dbType: DbType.Int32);
                p.Add("@isOnlyDisable", onlyDisable, dbType: DbType.Boolean);

                return await conn.ExecuteAsync(
                    "DeleteHotelFreeFlowTagMaster",
                    p,
                    commandType: CommandType.StoredProcedure);
            }
        }
    }
}
