/*
 * Reads and writes the sub-records of one tour activity by calling one stored procedure per
 * operation through Dapper. Every method opens its own connection from the injected factory and
 * disposes of it when the method ends. No connection or transaction is shared between calls, and
 * no call depends on another having run first. Get, save and delete failures all reach the
 * caller. Additional info and prices map straight to DTOs by column
 * name, while cancellations, images, stop sales and vehicles go through the private Map helpers,
 * which choose between alternative column names.
 */
using System.Collections;
using Admin.DataTypes;
using Admin.DTO;
using Admin.Repository.Connection;
using Dapper;
using System.Data;
using System.Linq;



namespace Admin.Repository.ActivityTabs
{
    /// <summary>
    /// Holds no state besides the connection factory, so each call works only with the connection
    /// it creates and the values it is given.
    /// </summary>
    public class ActivityTabsRepository : IActivityTabsRepository
    {
        private readonly IDbConnectionFactory _cf;
        public ActivityTabsRepository(IDbConnectionFactory cf) => _cf = cf;

        // ---- Additional info ----
        public async Task<List<ActivityAdditionalInfoDTO>> GetAdditionalInfos(long activityMasterId, bool onlyActive)
        {
            // The using declaration disposes of the connection when the method returns, which is
            // after the awaited query has produced its list.
            using var conn = _cf.Create();
            var p = new DynamicParameters();
            p.Add("@IActivityMasterId", activityMasterId, DbType.Int64);
            // A fixed 0 is sent for the single-record id, so the rows returned depend only on the
            // master id and the active-only flag.
            p.Add("@IActivityAddInfoId", 0L, DbType.Int64);
            p.Add("@isOnlyActive", onlyActive, DbType.Boolean);
            // Any failure here, whether in the connection, the procedure or the mapping, reaches
            // the caller, so a failed read is told apart from an activity with no records.
            try
            {
                // Dapper maps result columns to ActivityAdditionalInfoDTO properties by name, and
                // ToList turns the buffered sequence into the List the signature promises.
                return (await conn.QueryAsync<ActivityAdditionalInfoDTO>(
                      "GetIActivityAddInfo", p, commandType: CommandType.StoredProcedure)).ToList();
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// The record id and all fields go to one procedure. The first column of its first result
        /// row is returned as a long.
        /// </summary>
        public async Task<long> SaveAdditionalInfo(ActivityAdditionalInfoDTO dto)
        {
            using var conn = _cf.Create();
            var p = new DynamicParameters();
            p.Add("@IActivityAddInfoId", dto.IActivityAddInfoId, DbType.Int64);
            p.Add("@IActivityMasterId", dto.IActivityMasterId, DbType.Int64);
            p.Add("@IActivityHeading", dto.IActivityHeading, DbType.String);
            p.Add("@IActivityAdditionalInfo", dto.IActivityAdditionalInfo, DbType.String);
            p.Add("@IActivityHeadingAr", dto.IActivityHeadingAr, DbType.String);
            p.Add("@IActivityAdditionalInfoAr", dto.IActivityAdditionalInfoAr, DbType.String);
            p.Add("@IsActive", dto.IsActive, DbType.Boolean);
            // ExecuteScalarAsync reads only the first column of the first row the procedure
            // returns, and gives null when no row comes back.
            var result = await conn.ExecuteScalarAsync("SaveIActivityAddInfo", p, commandType: CommandType.StoredProcedure);
            // A null result gives 0. Otherwise Convert accepts whatever numeric type the procedure
            // returns, so a decimal 15 becomes 15L.
            return result == null ? 0 : Convert.ToInt64(result);
        }

        /// <summary>
        /// Returns the affected-row count from ExecuteAsync. The flag is passed through unchanged,
        /// and no exception is caught here.
        /// </summary>
        public async Task<int> DeleteAdditionalInfo(long id, bool onlyDisable)
        {
            using var conn = _cf.Create();
            var p = new DynamicParameters();
            p.Add("@IActivityAddInfoId", id, DbType.Int64);
            p.Add("@isOnlyDisable", onlyDisable, DbType.Boolean);
            return await conn.ExecuteAsync("DeleteIActivityAddInfo", p, commandType: CommandType.StoredProcedure);
        }

        // ---- Prices ----
        public async Task<List<ActivityPriceDTO>> GetPrices(long activityMasterId, bool onlyActive)
        {
            using var conn = _cf.Create();
            var p = new DynamicParameters();
            p.Add("@IActivityMasterId", activityMasterId, DbType.Int64);
            // Same pattern as GetAdditionalInfos, with 0 for ActivityPriceId so that only the
            // master id and the flag vary between calls.
            p.Add("@ActivityPriceId", 0L, DbType.Int64);
            p.Add("@isOnlyActive", onlyActive, DbType.Boolean);
            try
            {
                return (await conn.QueryAsync<ActivityPriceDTO>(
                      "GetActivityPrice", p, commandType: CommandType.StoredProcedure)).ToList();
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Sends the occupancy bounds, base fare, per-pax flag, three band prices and four age
        /// limits in one call, then converts the returned scalar the same way as
        /// SaveAdditionalInfo.
        /// </summary>
        public async Task<long> SavePrice(ActivityPriceDTO dto)
        {
            using var conn = _cf.Create();
            var p = new DynamicParameters();
            p.Add("@IActivityMasterId", dto.IActivityMasterId, DbType.Int64);
            p.Add("@ActivityPriceId", dto.ActivityPriceId, DbType.Int64);
            p.Add("@MinOccupancy", dto.MinOccupancy, DbType.Int32);
            p.Add("@MaxOccupancy", dto.MaxOccupancy, DbType.Int32);
            p.Add("@BaseFare", dto.BaseFare, DbType.Decimal);
            p.Add("@IsPricePerPax", dto.IsPricePerPax, DbType.Boolean);
            p.Add("@AdultPrice", dto.AdultPrice, DbType.Decimal);
            p.Add("@ChildPrice", dto.ChildPrice, DbType.Decimal);
            p.Add("@InfantPrice", dto.InfantPrice, DbType.Decimal);
            // The four age limits are sent as DbType.Decimal, unlike the Int32 occupancy bounds
            // above.
            p.Add("@ChildMinAge", dto.ChildMinAge, DbType.Decimal);
            p.Add("@InfantMinAge", dto.InfantMinAge, DbType.Decimal);
            p.Add("@ChildMaxAge", dto.ChildMaxAge, DbType.Decimal);
            p.Add("@InfantMaxAge", dto.InfantMaxAge, DbType.Decimal);

            var result = await conn.ExecuteScalarAsync("SaveActivityPrice", p, commandType: CommandType.StoredProcedure);
            return result == null ? 0 : Convert.ToInt64(result);
        }

        /// <summary>
        /// Removes or disables one price band by its ActivityPriceId and returns the affected-row
        /// count.
        /// </summary>
        public async Task<int> DeletePrice(long id, bool onlyDisable)
        {
            using var conn = _cf.Create();
            var p = new DynamicParameters();
            p.Add("@ActivityPriceId", id, DbType.Int64);
            p.Add("@isOnlyDisable", onlyDisable, DbType.Boolean);
            return await conn.ExecuteAsync("DeleteActivityPrice", p, commandType: CommandType.StoredProcedure);
        }
        // ---- Cancellations ----
        public async Task<List<ActivityCancellationDTO>> GetCancellations(long activityMasterId, bool onlyActive)
        {
            using var conn = _cf.Create();
            var p = new DynamicParameters();
            p.Add("@ActivityMasterId", activityMasterId, DbType.Int64);
            p.Add("@ActivityCancellationId", 0L, DbType.Int64);
            p.Add("@isOnlyActive", onlyActive, DbType.Boolean);
            try
            {
                // The untyped QueryAsync returns dynamic rows, so MapCancellation can choose
                // between alternative column names, which name-based typed mapping could not do.
                var rows = await conn.QueryAsync("GetInventoryActivityCancellation",
                           p, commandType: CommandType.StoredProcedure);
                // Each Dapper row is cast to a string-keyed dictionary before mapping. Any cast or
                // mapping exception is passed on to the caller by the catch below.
                return rows.Cast<IDictionary<string, object?>>().Select(MapCancellation).ToList();
            }
            catch
            {
                throw;
            }

        }

        public async Task<long> SaveCancellation(ActivityCancellationDTO dto)
        {
            using var conn = _cf.Create();
            var p = new DynamicParameters();
            p.Add("@ActivityCancellationId", dto.ActivityCancellationId, DbType.Int64);
            p.Add("@ActivityMasterId", dto.IActivityMasterId, DbType.Int64);
            // Days is sent as text, not as a number.
            p.Add("@Days", dto.Days, DbType.String);
            p.Add("@Description", dto.Description, DbType.String);
            p.Add("@DescriptionAr", dto.DescriptionAr, DbType.String);
            p.Add("@CancellationRate", dto.CancellationRate, DbType.Decimal);
            p.Add("@RateType", dto.RateType, DbType.Int32);
            var result = await conn.ExecuteScalarAsync("SaveIActivityCancellation", p, commandType: CommandType.StoredProcedure);
            return result == null ? 0 : Convert.ToInt64(result);
        }

        public async Task<int> DeleteCancellation(long id, bool onlyDisable)
        {
            using var conn = _cf.Create();
            var p = new DynamicParameters();
            p.Add("@ActivityCancellationId", id, DbType.Int64);
            p.Add("@isOnlyDisable", onlyDisable, DbType.Boolean);
            // The cancellation delete procedure has a different name from its save procedure,
            // SaveIActivityCancellation, so each name must be kept as written.
            return await conn.ExecuteAsync("DeleteInventoryActivityCancellation", p, commandType: CommandType.StoredProcedure);
        }

        // ---- Images ----
        public async Task<List<ActivityImageDTO>> GetImages(long activityMasterId)
        {
            using var conn = _cf.Create();
            var p = new DynamicParameters();
            p.Add("@ActivityMasterId", activityMasterId, DbType.Int64);
            // Images take no active-only flag, so this list is never filtered by the caller the
            // way the other lists are.
            p.Add("@ActivityImagesId", 0L, DbType.Int64);
            try
            {
                var rows = await conn.QueryAsync("GetIActivityImages", p, commandType: CommandType.StoredProcedure);
                // Dynamic rows again, so that MapImage can fall back between the two master-id
                // column names.
                return rows.Cast<IDictionary<string, object?>>().Select(MapImage).ToList();
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Only the master id, the two names and the Image string are sent; no record id is passed
        /// for images.
        /// </summary>
        public async Task<long> SaveImage(ActivityImageDTO dto)
        {
            using var conn = _cf.Create();
            var p = new DynamicParameters();
            p.Add("@ActivityMasterId", dto.IActivityMasterId, DbType.Int64);
            p.Add("@Name", dto.Name, DbType.String);
            p.Add("@NameAr", dto.NameAr, DbType.String);
            p.Add("@Image", dto.Image, DbType.String);
            var result = await conn.ExecuteScalarAsync("SaveIActivityImages", p, commandType: CommandType.StoredProcedure);
            return result == null ? 0 : Convert.ToInt64(result);
        }

        /// <summary>
        /// Unlike the other deletes, this one takes no disable flag, so the call passes only the
        /// image id.
        /// </summary>
        public async Task<int> DeleteImage(long id)
        {
            using var conn = _cf.Create();
            var p = new DynamicParameters();
            p.Add("@ActivityImagesId", id, DbType.Int64);
            return await conn.ExecuteAsync("DeleteIActivityImage", p, commandType: CommandType.StoredProcedure);
        }

        // ---- Stop sales ----
        public async Task<List<ActivityStopSalesDTO>> GetStopSales(long activityMasterId, bool onlyActive)
        {
            using var conn = _cf.Create();
            var p = new DynamicParameters();
            p.Add("@ActivityMasterId", activityMasterId, DbType.Int64);
            p.Add("@ActivityStopSalesId", 0L, DbType.Int64);
            // The active-only flag is forwarded exactly as in the other list methods.
            p.Add("@isOnlyActive", onlyActive, DbType.Boolean);
            try
            {
                var rows = await conn.QueryAsync("GetIActivityStopSales", p, commandType: CommandType.StoredProcedure);
                // Rows go through MapStopSales so that the master id can come from either column
                // name.
                return rows.Cast<IDictionary<string, object?>>().Select(MapStopSales).ToList();
            }
            catch
            {
                throw;
            }
        }

        public async Task<long> SaveStopSales(ActivityStopSalesDTO dto)
        {
            using var conn = _cf.Create();
            var p = new DynamicParameters();
            p.Add("@ActivityStopSalesId", dto.ActivityStopSalesId, DbType.Int64);
            p.Add("@ActivityMasterId", dto.IActivityMasterId, DbType.Int64);
            // Both period bounds are sent as DbType.DateTime.
            p.Add("@ActivityStopSalesFrom", dto.ActivityStopSalesFrom, DbType.DateTime);
            p.Add("@ActivityStopSalesTo", dto.ActivityStopSalesTo, DbType.DateTime);
            var result = await conn.ExecuteScalarAsync("SaveIActivityStopSales", p, commandType: CommandType.StoredProcedure);
            return result == null ? 0 : Convert.ToInt64(result);
        }

        public async Task<int> DeleteStopSales(long id, bool onlyDisable)
        {
            using var conn = _cf.Create();
            var p = new DynamicParameters();
            p.Add("@ActivityStopSalesId", id, DbType.Int64);
            p.Add("@isOnlyDisable", onlyDisable, DbType.Boolean); // false => hard delete, true => soft delete
            return await conn.ExecuteAsync("DeleteIActivityStopSales", p, commandType: CommandType.StoredProcedure);
        }

        // ---- Vehicles ----
        public async Task<List<ActivityVehicleDTO>> GetVehicles(long activityMasterId, bool onlyActive)
        {
            using var conn = _cf.Create();
            var p = new DynamicParameters();
            p.Add("@IActivityMasterId", activityMasterId, DbType.Int64);
            p.Add("@ActivityVehiclePriceId", 0L, DbType.Int64);
            p.Add("@isOnlyActive", onlyActive, DbType.Boolean);
            try
            {
                var rows = await conn.QueryAsync("GetActivityVehicle", p, commandType: CommandType.StoredProcedure);
                // Rows go through MapVehicle, which also resolves the vehicle id and name from
                // alternative columns.
                return rows.Cast<IDictionary<string, object?>>().Select(MapVehicle).ToList();
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Sends the service type as Int32 and the vehicle master id as Int64 together with the
        /// fares and the vehicle count, and returns the converted scalar as the other saves do.
        /// </summary>
        public async Task<long> SaveVehicle(ActivityVehicleDTO dto)
        {
            using var conn = _cf.Create();
            var p = new DynamicParameters();
            p.Add("@IActivityMasterId", dto.IActivityMasterId, DbType.Int64);
            p.Add("@ActivityVehiclePriceId", dto.ActivityVehiclePriceId, DbType.Int64);
            // ServiceTypeId and VehicleCount go as Int32, while the ids go as Int64, matching the
            // types used when rows are read back in MapVehicle.
            p.Add("@ServiceTypeId", dto.ServiceTypeId, DbType.Int32);
            p.Add("@VehicleMasterId", dto.VehicleMasterId, DbType.Int64);
            p.Add("@BaseFare", dto.BaseFare, DbType.Decimal);
            p.Add("@IsPricePerPax", dto.IsPricePerPax, DbType.Boolean);
            p.Add("@AdultPrice", dto.AdultPrice, DbType.Decimal);
            p.Add("@ChildPrice", dto.ChildPrice, DbType.Decimal);
            p.Add("@InfantPrice", dto.InfantPrice, DbType.Decimal);
            p.Add("@VehicleCount", dto.VehicleCount, DbType.Int32);
            var result = await conn.ExecuteScalarAsync("SaveActivityVehicle", p, commandType: CommandType.StoredProcedure);
            return result == null ? 0 : Convert.ToInt64(result);
        }

        public async Task<int> DeleteVehicle(long id, bool onlyDisable)
        {
            using var conn = _cf.Create();
            var p = new DynamicParameters();
            p.Add("@ActivityVehiclePriceId", id, DbType.Int64);
            p.Add("@isOnlyDisable", onlyDisable, DbType.Boolean); // false => hard delete, true => soft delete
            return await conn.ExecuteAsync("DeleteActivityVehicle", p, commandType: CommandType.StoredProcedure);
        }

        /// <summary>
        /// Every field is read by column name through RowAccess. The master id prefers
        /// IActivityMasterId and falls back to ActivityMasterId when the first reads 0, so a row
        /// with IActivityMasterId 0 and ActivityMasterId 42 yields 42. When the first column is
        /// non-zero, it is read twice.
        /// </summary>
        private static ActivityCancellationDTO MapCancellation(IDictionary<string, object?> d) => new ActivityCancellationDTO
        {
            ActivityCancellationId = RowAccess.GetLong(d, "ActivityCancellationId"),
            IActivityMasterId = RowAccess.GetLong(d, "IActivityMasterId") != 0
                                    ? RowAccess.GetLong(d, "IActivityMasterId") : RowAccess.GetLong(d, "ActivityMasterId"),
            Days = RowAccess.GetString(d, "Days"),
            Description = RowAccess.GetString(d, "Description"),
            DescriptionAr = RowAccess.GetString(d, "DescriptionAr"),
            CancellationRate = RowAccess.GetDecimal(d, "CancellationRate"),
            RateType = RowAccess.GetInt(d, "RateType"),
            IsActive = RowAccess.GetBool(d, "IsActive"),
        };

        /// <summary>
        /// Uses the same master-id fallback as MapCancellation. It also reads IsActive, although
        /// GetImages sends no active-only filter.
        /// </summary>
        private static ActivityImageDTO MapImage(IDictionary<string, object?> d) => new ActivityImageDTO
        {
            ActivityImagesId = RowAccess.GetLong(d, "ActivityImagesId"),
            IActivityMasterId = RowAccess.GetLong(d, "IActivityMasterId") != 0
                                    ? RowAccess.GetLong(d, "IActivityMasterId") : RowAccess.GetLong(d, "ActivityMasterId"),
            Name = RowAccess.GetString(d, "Name"),
            NameAr = RowAccess.GetString(d, "NameAr"),
            Image = RowAccess.GetString(d, "Image"),
            IsActive = RowAccess.GetBool(d, "IsActive"),
        };

        /// <summary>
        /// Uses the same master-id fallback as MapCancellation. The two period bounds are read with
        /// GetDateTime, matching the DateTime parameters used by SaveStopSales.
        /// </summary>
        private static ActivityStopSalesDTO MapStopSales(IDictionary<string, object?> d) => new ActivityStopSalesDTO
        {
            ActivityStopSalesId = RowAccess.GetLong(d, "ActivityStopSalesId"),
            IActivityMasterId = RowAccess.GetLong(d, "IActivityMasterId") != 0
                                    ? RowAccess.GetLong(d, "IActivityMasterId") : RowAccess.GetLong(d, "ActivityMasterId"),
            ActivityStopSalesFrom = RowAccess.GetDateTime(d, "ActivityStopSalesFrom"),
            ActivityStopSalesTo = RowAccess.GetDateTime(d, "ActivityStopSalesTo"),
            IsActive = RowAccess.GetBool(d, "IsActive"),
        };

        /// <summary>
        /// The master id is read only from IActivityMasterId, with no fallback. The vehicle id
        /// falls back to TransferVehicleMasterId when VehicleMasterId reads 0. The name falls back
        /// to TransferVehicleName only when VehicleMasterName reads null, because ?? reacts only to
        /// null: VehicleMasterName null and TransferVehicleName "Van" gives "Van".
        /// </summary>
        private static ActivityVehicleDTO MapVehicle(IDictionary<string, object?> d) => new ActivityVehicleDTO
        {
            ActivityVehiclePriceId = RowAccess.GetLong(d, "ActivityVehiclePriceId"),
            IActivityMasterId = RowAccess.GetLong(d, "IActivityMasterId"),
            ServiceTypeId = RowAccess.GetInt(d, "ServiceTypeId"),
            VehicleMasterId = RowAccess.GetLong(d, "VehicleMasterId") != 0
                                    ? RowAccess.GetLong(d, "VehicleMasterId") : RowAccess.GetLong(d, "TransferVehicleMasterId"),
            VehicleMasterName = RowAccess.GetString(d, "VehicleMasterName") ?? RowAccess.GetString(d, "TransferVehicleName"),
            VehicleCount = RowAccess.GetInt(d, "VehicleCount"),
            IsPricePerPax = RowAccess.GetBool(d, "IsPricePerPax"),
            BaseFare = RowAccess.GetDecimal(d, "BaseFare"),
            AdultPrice = RowAccess.GetDecimal(d, "AdultPrice"),
            ChildPrice = RowAccess.GetDecimal(d, "ChildPrice"),
            InfantPrice = RowAccess.GetDecimal(d, "InfantPrice"),
            IsActive = RowAccess.GetBool(d, "IsActive"),
        };
    }
}
