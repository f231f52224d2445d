/*
 * Reads and writes a hotel's contract data through stored procedures, with one group of methods
 * per kind of record: rooms, images, seasons, cancellation rules, meal plans, sales stops, age
 * ranges and offers. Every public method creates its own connection from the injected factory and
 * disposes it on return, so no two calls share a connection or a transaction. Reads of seasons,
 * meal plans and offers load the parent rows first, then run one extra query per parent to attach
 * its child rows. A failing child query gives an empty child list instead of an error. Saves of
 * those three parents write the parent and all of its children in one transaction, which commits
 * only if every call succeeds.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Threading.Tasks;
using Admin.DTO;
using Admin.Repository.Connection;
using Dapper;

namespace Admin.Repository.HotelTabs
{
    public class HotelTabsRepository : IHotelTabsRepository
    {
        /// <summary>
        /// This is the only field, so the repository keeps no connection or cached data between
        /// calls, and each method starts from a fresh connection made by this factory.
        /// </summary>
        private readonly IDbConnectionFactory _connFactory;
        public HotelTabsRepository(IDbConnectionFactory cf) { _connFactory = cf; }

        /// <summary>
        /// Returns the hotel's rooms, filtered by onlyActive. Rows come back as Dapper dynamic rows
        /// and go through MapRoom because the RoomsAllowed column has no matching DTO property
        /// name, so automatic mapping would leave RoomDistributionList at its default.
        /// </summary>
        public async Task<List<HotelRoomDTO>> GetRooms(long hotelMasterId, bool onlyActive)
        {
            // Dapper opens a closed connection for a single command and closes it afterwards; the
            // using declaration disposes it when the method returns.
            using var conn = _connFactory.Create();
            var p = new DynamicParameters();
            p.Add("@IHotelMasterId", hotelMasterId, DbType.Int64);
            // The room id is sent as 0 rather than a specific room, leaving the hotel id and
            // onlyActive as the only criteria the caller controls.
            p.Add("@IHotelRoomsId", 0L, DbType.Int64);
            p.Add("@isOnlyActive", onlyActive, DbType.Boolean);
            var rows = await conn.QueryAsync("GetIHotelRooms", p, commandType: CommandType.StoredProcedure);
            var result = new List<HotelRoomDTO>();
            foreach (var row in rows)
                result.Add(MapRoom((IDictionary<string, object>)row));
            return result;
        }

        /// <summary>
        /// Inserts or updates one room in a single call with no transaction, and returns the id
        /// found in the first column of the procedure's first result row.
        /// </summary>
        public async Task<long> SaveRoom(HotelRoomDTO dto)
        {
            using var conn = _connFactory.Create();
            var p = new DynamicParameters();
            p.Add("@IHotelMasterId", dto.IHotelMasterId, DbType.Int64);
            p.Add("@IHotelRoomsId", dto.IHotelRoomsId, DbType.Int64);
            p.Add("@IHotelRoomName", dto.IHotelRoomName, DbType.String);
            p.Add("@IHotelRoomNameAr", dto.IHotelRoomNameAr, DbType.String);
            p.Add("@IHotelRoomSize", dto.IHotelRoomSize, DbType.String);
            p.Add("@IHotelRoomStock", dto.IHotelRoomStock, DbType.Int64);
            // Trailing commas are stripped and a null list becomes an empty string. For example,
            // "1,2,3," is sent as "1,2,3" and "4,," as "4", while commas between items are kept.
            p.Add("@RoomsAllowed", (dto.RoomDistributionList ?? "").TrimEnd(','), DbType.String);
            p.Add("@IsActive", dto.IsActive, DbType.Boolean);
            p.Add("@RoomAmenitiesList", dto.RoomAmenitiesList, DbType.String);
            p.Add("@HotelRoomDescription", dto.HotelRoomDescription, DbType.String);
            p.Add("@HotelRoomDescriptionAr", dto.HotelRoomDescriptionAr, DbType.String);
            p.Add("@HotelRoomSalesValidityFrom", dto.HotelRoomSalesValidityFrom, DbType.DateTime);
            p.Add("@HotelRoomSalesValidityTo", dto.HotelRoomSalesValidityTo, DbType.DateTime);
            var result = await conn.ExecuteScalarAsync("SaveHotelRooms", p, commandType: CommandType.StoredProcedure);
            // ExecuteScalarAsync yields null when the procedure returns no row, which becomes 0.
            // Otherwise a boxed value such as an int 42 or a decimal 42 is converted by
            // Convert.ToInt64 to 42L.
            return result == null ? 0 : System.Convert.ToInt64(result);
        }

        /// <summary>
        /// Either removes or only disables the room, depending on onlyDisable, which is passed
        /// through unchanged. The result is the affected-row count that ExecuteAsync reports.
        /// </summary>
        public async Task<int> DeleteRoom(long id, bool onlyDisable)
        {
            using var conn = _connFactory.Create();
            var p = new DynamicParameters();
            p.Add("@IHotelRoomsId", id, DbType.Int64);
            p.Add("@isOnlyDisable", onlyDisable, DbType.Boolean);
            return await conn.ExecuteAsync("DeleteIHotelRoom", p, commandType: CommandType.StoredProcedure);
        }

        // ======================== IMAGES ========================

        public async Task<List<HotelImageDTO>> GetImages(long hotelMasterId)
        {
            using var conn = _connFactory.Create();
            var p = new DynamicParameters();
            p.Add("@IHotelMasterId", hotelMasterId, DbType.Int64);
            // Unlike the other readers, images have no activity filter and no hand-written mapper.
            // Dapper fills HotelImageDTO by matching column names to property names, so a renamed
            // column leaves its property at its default.
            var result = await conn.QueryAsync<HotelImageDTO>("GetHotelImagesByHotelId", p, commandType: CommandType.StoredProcedure);
            return System.Linq.Enumerable.ToList(result);
        }

        /// <summary>
        /// Saves one image record in a single call and returns its id the same way SaveRoom does,
        /// with 0 when no row comes back.
        /// </summary>
        public async Task<long> SaveImage(HotelImageDTO dto)
        {
            using var conn = _connFactory.Create();
            var p = new DynamicParameters();
            p.Add("@IHotelMasterId", dto.IHotelMasterId, DbType.Int64);
            p.Add("@IHotelRoomsImg", dto.IHotelRoomsImg, DbType.Int64);
            p.Add("@Name", dto.Name, DbType.String);
            p.Add("@NameAr", dto.NameAr, DbType.String);
            p.Add("@Image", dto.Image, DbType.String);
            p.Add("@HotelImagesId", dto.HotelImagesId, DbType.Int64);
            p.Add("@IsDirectImageUrl", dto.IsDirectImageUrl, DbType.Boolean);
            var result = await conn.ExecuteScalarAsync("SaveIHotelImages", p, commandType: CommandType.StoredProcedure);
            return result == null ? 0 : System.Convert.ToInt64(result);
        }

        /// <summary>
        /// Same disable-or-delete switch as DeleteRoom, keyed by the image's own id.
        /// </summary>
        public async Task<int> DeleteImage(long id, bool onlyDisable)
        {
            using var conn = _connFactory.Create();
            var p = new DynamicParameters();
            p.Add("@HotelImagesId", id, DbType.Int64);
            p.Add("@isOnlyDisable", onlyDisable, DbType.Boolean);
            return await conn.ExecuteAsync("DeleteIHotelImage", p, commandType: CommandType.StoredProcedure);
        }

        // ======================== SEASONS ========================

        public async Task<List<HotelSeasonDTO>> GetSeasons(long hotelMasterId, bool onlyActive)
        {
            // The season's id is sent as 0, so the hotel id and onlyActive select the seasons.
            using var conn = _connFactory.Create();
            var p = new DynamicParameters();
            p.Add("@IHotelMasterId", hotelMasterId, DbType.Int64);
            p.Add("@IHotelSeasonId", 0L, DbType.Int64);
            p.Add("@isOnlyActive", onlyActive, DbType.Boolean);
            var list = new List<HotelSeasonDTO>();
            // Dapper buffers the season rows, and they are copied into a list before any date
            // query starts.
            var rows = await conn.QueryAsync<HotelSeasonDTO>("GetHotelSeason", p, commandType: CommandType.StoredProcedure);
            foreach (var s in rows) list.Add(s);
            // Calls GetSeasonDates once per season, awaited one after another, each on a new
            // connection while this method's own connection is still held by its using. Ten
            // seasons therefore cost eleven round trips. HotelSeasonDates is replaced outright,
            // not appended to.
            foreach (var s in list)
                s.HotelSeasonDates = await GetSeasonDates(s.IHotelSeasonId);
            return list;
        }

        /// <summary>
        /// Loads the date ranges of one season. Any exception from the query or from mapping is
        /// swallowed and an empty list is returned, so a caller cannot tell a season with no dates
        /// from a failed read.
        /// </summary>
        public async Task<List<HotelSeasonDateDTO>> GetSeasonDates(long seasonId)
        {
            using var conn = _connFactory.Create();
            var p = new DynamicParameters();
            p.Add("@HotelSeasonId", seasonId, DbType.Int64);
            try
            {
                var rows = await conn.QueryAsync("GetHSeasonDateDetails", p, commandType: CommandType.StoredProcedure);
                var result = new List<HotelSeasonDateDTO>();
                foreach (var r in rows)
                    result.Add(MapSeasonDate((IDictionary<string, object>)r));
                return result;
            }
            catch { return new List<HotelSeasonDateDTO>(); }
        }

        /// <summary>
        /// Saves a season and its date ranges as one unit. The season row is written first, then
        /// one call is made per date range using the id that the season save returned.
        /// </summary>
        public async Task<long> SaveSeason(HotelSeasonDTO dto)
        {
            using var conn = _connFactory.Create();
            // BeginTransaction needs an open connection, and Dapper cannot open it here because
            // the transaction is created before any command runs. The state check avoids reopening
            // a connection the factory may already have opened.
            if (conn.State != ConnectionState.Open)
                await conn.OpenAsync();
            // Disposing the transaction without a Commit or Rollback rolls it back, so an early
            // exit never leaves a pending transaction.
            using var trans = conn.BeginTransaction();
            try
            {
                var p = new DynamicParameters();
                p.Add("@IHotelMasterId", dto.IHotelMasterId, DbType.Int64);
                p.Add("@IHotelSeasonId", dto.IHotelSeasonId, DbType.Int64);
                p.Add("@HotelSeasonName", dto.HotelSeasonName, DbType.String);
                p.Add("@HotelSeasonNameAr", dto.HotelSeasonNameAr, DbType.String);
                p.Add("@SeasonOperationalDays", dto.SeasonOperationalDays, DbType.String);
                
                // Every command on this connection has to carry the transaction. SqlClient rejects
                // a command without it while a local transaction is pending.
                var id = await conn.ExecuteScalarAsync("SaveHotelSeason", p, transaction: trans, commandType: CommandType.StoredProcedure);
                // The id is converted the same way as in SaveRoom, so a missing result row gives
                // 0.
                long seasonId = id == null ? 0L : System.Convert.ToInt64(id);

                // When the season save yields 0, no dates are written, but the transaction still
                // commits and 0 is returned.
                if (seasonId > 0) {
                    // Each range is linked through seasonId, the value returned by the save, not
                    // through dto.IHotelSeasonId, so a season whose id is only known after the
                    // save still gets its dates. A null HotelSeasonDates throws here, and the
                    // catch rolls back the season row as well.
                    foreach (var d in dto.HotelSeasonDates) {
                        var dp = new DynamicParameters();
                        dp.Add("@HotelSeasonId", seasonId, DbType.Int64);
                        dp.Add("@HSeasonFromDate", d.HotelSeasonFrom, DbType.DateTime);
                        dp.Add("@HSeasonToDate", d.HotelSeasonTo, DbType.DateTime);
                        await conn.ExecuteAsync("SaveHSeasonDateDetails", dp, transaction: trans, commandType: CommandType.StoredProcedure);
                    }
                }

                // The commit is reached only after every date has been written. Any exception
                // skips it, triggers the rollback and is rethrown with its stack intact.
                trans.Commit();
                return seasonId;
            }
            catch { trans.Rollback(); throw; }
        }

        /// <summary>
        /// Disable or delete for one season, passed straight through. This method does not touch
        /// the season's date rows itself.
        /// </summary>
        public async Task<int> DeleteSeason(long id, bool onlyDisable)
        {
            using var conn = _connFactory.Create();
            var p = new DynamicParameters();
            p.Add("@IHotelSeasonId", id, DbType.Int64);
            p.Add("@isOnlyDisable", onlyDisable, DbType.Boolean);
            return await conn.ExecuteAsync("DeleteIHotelSeason", p, commandType: CommandType.StoredProcedure);
        }

        // ======================== CANCELLATION ========================

        public async Task<List<HotelCancellationDTO>> GetCancellations(long hotelMasterId, bool onlyActive)
        {
            using var conn = _connFactory.Create();
            var p = new DynamicParameters();
            p.Add("@IHotelMasterId", hotelMasterId, DbType.Int64);
            p.Add("@IHotelCancellationId", 0L, DbType.Int64);
            p.Add("@isOnlyActive", onlyActive, DbType.Boolean);
            // Cancellation rules are mapped automatically by column name, as images are, but they
            // are filtered by onlyActive. The rule id is sent as 0, so the hotel id selects the
            // rows.
            var result = await conn.QueryAsync<HotelCancellationDTO>("GetHotelCancellationByMasterId", p, commandType: CommandType.StoredProcedure);
            return System.Linq.Enumerable.ToList(result);
        }

        /// <summary>
        /// Saves one cancellation rule in a single call without a transaction. It carries both a
        /// season id and a season date id, plus the covered rooms as the string IHotelRoomsCancel,
        /// and all of them are sent as given.
        /// </summary>
        public async Task<long> SaveCancellation(HotelCancellationDTO dto)
        {
            using var conn = _connFactory.Create();
            var p = new DynamicParameters();
            p.Add("@IHotelMasterId", dto.IHotelMasterId, DbType.Int64);
            p.Add("@IHotelCancellationId", dto.IHotelCancellationId, DbType.Int64);
            p.Add("@IHotelSeasonId", dto.IHotelSeasonId, DbType.Int64);
            p.Add("@IHotelDays", dto.IHotelDays, DbType.Int32);
            p.Add("@IHotelRoomsCancel", dto.IHotelRoomsCancel, DbType.String);
            p.Add("@IHotelCancelDescription", dto.IHotelCancelDescription, DbType.String);
            p.Add("@IHotelCancelDescriptionAr", dto.IHotelCancelDescriptionAr, DbType.String);
            p.Add("@IHotelCancelRateType", dto.IHotelCancelRateType, DbType.String);
            // The rate goes out as a decimal alongside a separate rate type string. This method
            // sends the pair as given and neither checks nor combines them.
            p.Add("@IHotelCancelRate", dto.IHotelCancelRate, DbType.Decimal);
            p.Add("@IHotelCancellationFromDate", dto.IHotelCancellationFromDate, DbType.DateTime);
            p.Add("@IHotelCancellationToDate", dto.IHotelCancellationToDate, DbType.DateTime);
            p.Add("@IsActive", dto.IsActive, DbType.Boolean);
            p.Add("@CancelTime", dto.CancelTime, DbType.String);
            p.Add("@IHotelSeasonDateId", dto.IHotelSeasonDateId, DbType.Int64);
            var result = await conn.ExecuteScalarAsync("SaveHotelCancellation", p, commandType: CommandType.StoredProcedure);
            return result == null ? 0 : System.Convert.ToInt64(result);
        }

        /// <summary>
        /// Disable or delete for one cancellation rule, with the affected-row count returned.
        /// </summary>
        public async Task<int> DeleteCancellation(long id, bool onlyDisable)
        {
            using var conn = _connFactory.Create();
            var p = new DynamicParameters();
            p.Add("@IHotelCancellationId", id, DbType.Int64);
            p.Add("@isOnlyDisable", onlyDisable, DbType.Boolean);
            return await conn.ExecuteAsync("DeleteHotelCancellation", p, commandType: CommandType.StoredProcedure);
        }

        // ======================== MEAL PLANS ========================

        public async Task<List<HotelMealPlanDTO>> GetMealPlans(long hotelMasterId, bool onlyActive)
        {
            using var conn = _connFactory.Create();
            var p = new DynamicParameters();
            p.Add("@IHotelMasterId", hotelMasterId, DbType.Int64);
            // The meal plan id is sent as 0 so the whole hotel's plans are read.
            p.Add("@IHotelMealPlansId", 0L, DbType.Int64);
            p.Add("@isOnlyActive", onlyActive, DbType.Boolean);
            var list = new List<HotelMealPlanDTO>();
            var rows = await conn.QueryAsync<HotelMealPlanDTO>("GetIHotelMealPlans", p, commandType: CommandType.StoredProcedure);
            foreach (var r in rows) list.Add(r);
            // Same per-parent pattern as GetSeasons: one GetMealPlanChildRates call per plan, in
            // sequence, each on its own connection, replacing ChildRates.
            foreach (var m in list)
                m.ChildRates = await GetMealPlanChildRates(m.IHotelMealPlansId);
            return list;
        }

        /// <summary>
        /// Loads the per-age child prices of one meal plan. As with season dates, any error gives
        /// an empty list.
        /// </summary>
        public async Task<List<HotelMealPlanChildRateDTO>> GetMealPlanChildRates(long mealPlanId)
        {
            using var conn = _connFactory.Create();
            var p = new DynamicParameters();
            p.Add("@IHotelMealPlansId", mealPlanId, DbType.Int64);
            try
            {
                // The list constructor copies the buffered query result. Dapper maps the columns
                // to HotelMealPlanChildRateDTO properties by name.
                return new List<HotelMealPlanChildRateDTO>(
                    await conn.QueryAsync<HotelMealPlanChildRateDTO>("GetHotelMealPlanDetails", p, commandType: CommandType.StoredProcedure));
            }
            catch { return new List<HotelMealPlanChildRateDTO>(); }
        }

        /// <summary>
        /// Saves a meal plan and its child prices in one transaction, in the same order as
        /// SaveSeason: the plan first, then each child price with the returned plan id.
        /// </summary>
        public async Task<long> SaveMealPlan(HotelMealPlanDTO dto)
        {
            using var conn = _connFactory.Create();
            if (conn.State != ConnectionState.Open)
                await conn.OpenAsync();
            using var trans = conn.BeginTransaction();
            try
            {
                var p = new DynamicParameters();
                p.Add("@IHotelMasterId", dto.IHotelMasterId, DbType.Int64);
                p.Add("@IHotelMealPlansId", dto.IHotelMealPlansId, DbType.Int64);
                p.Add("@MealPlanTypeMasterId", dto.MealPlanTypeMasterId, DbType.Int32);
                p.Add("@MealPlansName", dto.MealPlansName, DbType.String);
                p.Add("@MealPlansNameAr", dto.MealPlansNameAr, DbType.String);
                p.Add("@AdultMealPrice", dto.AdultMealPrice, DbType.Decimal);
                // ChildMealPrice is stored on the plan row itself, separately from the per-age
                // prices in ChildRates. Both are sent as given without being reconciled.
                p.Add("@ChildMealPrice", dto.ChildMealPrice, DbType.Decimal);

                var id = await conn.ExecuteScalarAsync("SaveIHotelMealPlans", p, transaction: trans, commandType: CommandType.StoredProcedure);
                long mealId = id == null ? 0L : System.Convert.ToInt64(id);

                if (mealId > 0) {
                    // Each child price refers to an age range by IDHotelContractPaxAgeLimit, the
                    // same id that SavePaxAgeRange returns and GetPaxAgeRanges lists. An empty
                    // ChildRates saves the plan alone, while a null one throws and rolls the plan
                    // back.
                    foreach (var child in dto.ChildRates) {
                        var cp = new DynamicParameters();
                        cp.Add("@IHotelMealPlansId", mealId, DbType.Int64);
                        cp.Add("@IDHotelContractPaxAgeLimit", child.IDHotelContractPaxAgeLimit, DbType.Int64);
                        cp.Add("@Price", child.Price, DbType.Decimal);
                        await conn.ExecuteAsync("SaveHotelMealPlanDetails", cp, transaction: trans, commandType: CommandType.StoredProcedure);
                    }
                }

                // Nothing is committed until every child price has been written. A failed child
                // save rolls back the plan row too.
                trans.Commit();
                return mealId;
            }
            catch { trans.Rollback(); throw; }
        }

        public async Task<int> DeleteMealPlan(long id, bool onlyDisable)
        {
            using var conn = _connFactory.Create();
            var p = new DynamicParameters();
            p.Add("@IHotelMealPlansId", id, DbType.Int64);
            p.Add("@isOnlyDisable", onlyDisable, DbType.Boolean);
            // Disable or delete for one meal plan, passed through unchanged.
            return await conn.ExecuteAsync("DeleteIHotelMealPlans", p, commandType: CommandType.StoredProcedure);
        }

        // ======================== SALES STOPS ========================

        public async Task<List<HotelSalesStopDTO>> GetSalesStops(long hotelMasterId, bool onlyActive)
        {
            using var conn = _connFactory.Create();
            var p = new DynamicParameters();
            p.Add("@IHotelMasterId", hotelMasterId, DbType.Int64);
            // The stop id is sent as 0 so the hotel id and onlyActive choose the rows.
            p.Add("@HotelStopSalesId", 0L, DbType.Int64);
            p.Add("@isOnlyActive", onlyActive, DbType.Boolean);
            // Hand-mapped because the room's name may arrive under either of two column names; see
            // MapSalesStop.
            var rows = await conn.QueryAsync("GetHotelStopSales", p, commandType: CommandType.StoredProcedure);
            var result = new List<HotelSalesStopDTO>();
            foreach (var r in rows)
                result.Add(MapSalesStop((IDictionary<string, object>)r));
            return result;
        }

        /// <summary>
        /// Saves one stop-sale period for one room, identified by IHotelRooms. The from and to
        /// dates are passed as given, with no check here that from comes before to.
        /// </summary>
        public async Task<long> SaveSalesStop(HotelSalesStopDTO dto)
        {
            using var conn = _connFactory.Create();
            var p = new DynamicParameters();
            p.Add("@HotelStopSalesId", dto.HotelStopSalesId, DbType.Int64);
            p.Add("@IHotelMasterId", dto.IHotelMasterId, DbType.Int64);
            p.Add("@IHotelRooms", dto.IHotelRooms, DbType.Int64);
            p.Add("@HotelStopSalesFrom", dto.HotelStopSalesFrom, DbType.DateTime);
            p.Add("@HotelStopSalesTo", dto.HotelStopSalesTo, DbType.DateTime);
            var result = await conn.ExecuteScalarAsync("SaveHotelStopSales", p, commandType: CommandType.StoredProcedure);
            return result == null ? 0 : System.Convert.ToInt64(result);
        }

        /// <summary>
        /// Disable or delete for one sales stop, returning the affected-row count.
        /// </summary>
        public async Task<int> DeleteSalesStop(long id, bool onlyDisable)
        {
            using var conn = _connFactory.Create();
            var p = new DynamicParameters();
            p.Add("@HotelStopSalesId", id, DbType.Int64);
            p.Add("@isOnlyDisable", onlyDisable, DbType.Boolean);
            return await conn.ExecuteAsync("DeleteHotelStopSales", p, commandType: CommandType.StoredProcedure);
        }

        // ======================== PAX AGE RANGES ========================

        public async Task<List<HotelPaxAgeRangeDTO>> GetPaxAgeRanges(long hotelMasterId)
        {
            using var conn = _connFactory.Create();
            var p = new DynamicParameters();
            p.Add("@IDHotelContractPaxAgeLimit", 0L, DbType.Int64);
            p.Add("@IHotelMasterId", hotelMasterId, DbType.Int64);
            // The passenger type is always 1, whatever the caller needs, and there is no activity
            // filter. A caller cannot request another type through this method.
            p.Add("@PassengerType", 1, DbType.Int32);
            var result = await conn.QueryAsync<HotelPaxAgeRangeDTO>("GetIHotelContractPaxAgeLimit", p, commandType: CommandType.StoredProcedure);
            return System.Linq.Enumerable.ToList(result);
        }

        /// <summary>
        /// Saves one age range and returns its id the same way SaveRoom does. MinAge and MaxAge are
        /// sent unchecked, so an inverted pair such as 12 and 2 reaches the procedure unchanged.
        /// </summary>
        public async Task<long> SavePaxAgeRange(HotelPaxAgeRangeDTO dto)
        {
            using var conn = _connFactory.Create();
            var p = new DynamicParameters();
            p.Add("@IDHotelContractPaxAgeLimit", dto.IDHotelContractPaxAgeLimit, DbType.Int64);
            p.Add("@IHotelMasterId", dto.IHotelMasterId, DbType.Int64);
            p.Add("@PassengerType", dto.PassengerType, DbType.Int32);
            p.Add("@MinAge", dto.MinAge, DbType.Int32);
            p.Add("@MaxAge", dto.MaxAge, DbType.Int32);
            var result = await conn.ExecuteScalarAsync("SaveIHotelContractPaxAgeLimit", p, commandType: CommandType.StoredProcedure);
            return result == null ? 0 : System.Convert.ToInt64(result);
        }

        public async Task<int> DeletePaxAgeRange(long id, bool onlyDisable)
        {
            using var conn = _connFactory.Create();
            var p = new DynamicParameters();
            p.Add("@IDHotelContractPaxAgeLimit", id, DbType.Int64);
            p.Add("@isOnlyDisable", onlyDisable, DbType.Boolean);
            // Disable or delete for one age range. Meal plan child prices point at these ids, but
            // this method does not touch those rows.
            return await conn.ExecuteAsync("DeleteINV_HotelContractPaxAgeLimit", p, commandType: CommandType.StoredProcedure);
        }

        // ======================== OFFERS ========================

        public async Task<List<HotelOfferDTO>> GetOffers(long hotelMasterId, bool onlyActive)
        {
            using var conn = _connFactory.Create();
            var p = new DynamicParameters();
            p.Add("@IHotelMasterId", hotelMasterId, DbType.Int64);
            p.Add("@IHotelOfferId", 0L, DbType.Int64);
            p.Add("@isOnlyActive", onlyActive, DbType.Boolean);
            var list = new List<HotelOfferDTO>();
            // Offers are hand-mapped because the days column may come back as ApplicationDay or
            // ApplicationDays; see MapOffer.
            var rows = await conn.QueryAsync("GetIHotelOffer", p, commandType: CommandType.StoredProcedure);
            foreach (var r in rows)
                list.Add(MapOffer((IDictionary<string, object>)r));
            // One GetOfferRateDetails call per offer, run in sequence. If one of those calls
            // fails, that offer keeps an empty RateDetails list and the others keep theirs.
            foreach (var o in list)
                o.RateDetails = await GetOfferRateDetails(o.IHotelOfferId);
            return list;
        }

        /// <summary>
        /// Loads the rate rows of one offer. Each row carries the numeric room id in RoomName and
        /// the room's readable name from the IHotelRoomName column. Errors give an empty list.
        /// </summary>
        public async Task<List<HotelRateDetailDTO>> GetOfferRateDetails(long offerId)
        {
            using var conn = _connFactory.Create();
            var p = new DynamicParameters();
            p.Add("@IHotelOfferId", offerId, DbType.Int64);
            try
            {
                var rows = await conn.QueryAsync("GetIHotelOffersRateDeatails", p, commandType: CommandType.StoredProcedure);
                var result = new List<HotelRateDetailDTO>();
                foreach (var r in rows)
                    result.Add(MapRateDetail((IDictionary<string, object>)r));
                return result;
            }
            catch { return new List<HotelRateDetailDTO>(); }
        }

        /// <summary>
        /// Saves an offer and its rate rows in one transaction: the offer first, then one call per
        /// rate row using the returned offer id, with a commit only if all of them succeed.
        /// </summary>
        public async Task<long> SaveOffer(HotelOfferDTO dto)
        {
            using var conn = _connFactory.Create();
            if (conn.State != ConnectionState.Open)
                await conn.OpenAsync();
            using var trans = conn.BeginTransaction();
            try
            {
                var p = new DynamicParameters();
                p.Add("@IHotelMasterId", dto.IHotelMasterId, DbType.Int64);
                p.Add("@IHotelOfferId", dto.IHotelOfferId, DbType.Int64);
                p.Add("@OfferName", dto.OfferName, DbType.String);
                p.Add("@OfferNameAr", dto.OfferNameAr, DbType.String);
                // Trimmed like a room's allowed list, so "1,5," is sent as "1,5" and null as an
                // empty string. MapOffer reads the value back from the ApplicationDay column
                // first.
                p.Add("@ApplicationDay", (dto.ApplicationDays ?? "").TrimEnd(','), DbType.String);
                p.Add("@HotelSeasonId", dto.HotelSeasonId, DbType.Int64);
                p.Add("@IHotelSeasonDateId", dto.IHotelSeasonDateId, DbType.Int64);

                var id = await conn.ExecuteScalarAsync("SaveIHotelOffer", p, transaction: trans, commandType: CommandType.StoredProcedure);
                // A missing result row gives 0, and with 0 no rate rows are written, yet the empty
                // transaction still commits.
                long offerId = id == null ? 0L : System.Convert.ToInt64(id);

                if (offerId > 0) {
                    // Each rate row is tied to offerId from the save. RoomName holds a numeric
                    // room id and is sent as Int64. HotelMealPlanIds is a string passed through
                    // unchanged. A null RateDetails throws and rolls back the offer.
                    foreach (var rd in dto.RateDetails) {
                        var rp = new DynamicParameters();
                        rp.Add("@IHotelOfferId", offerId, DbType.Int64);
                        rp.Add("@RoomName", rd.RoomName, DbType.Int64);
                        rp.Add("@Price", rd.Price, DbType.Decimal);
                        rp.Add("@MinPax", rd.MinPax, DbType.Int32);
                        rp.Add("@MaxPax", rd.MaxPax, DbType.Int32);
                        rp.Add("@AdultExtraBedRate", rd.AdultExtraBedRate, DbType.Decimal);
                        rp.Add("@ChildExtraBedRate", rd.ChildExtraBedRate, DbType.Decimal);
                        rp.Add("@HotelMealPlanIds", rd.HotelMealPlanIds, DbType.String);
                        await conn.ExecuteAsync("SaveHotelRateDetails", rp, transaction: trans, commandType: CommandType.StoredProcedure);
                    }
                }

                // Reached only when the offer and every rate row have been saved. Otherwise the
                // catch rolls back and rethrows.
                trans.Commit();
                return offerId;
            }
            catch { trans.Rollback(); throw; }
        }

        /// <summary>
        /// Disable or delete for one offer, passed straight through.
        /// </summary>
        public async Task<int> DeleteOffer(long id, bool onlyDisable)
        {
            using var conn = _connFactory.Create();
            var p = new DynamicParameters();
            p.Add("@IHotelOfferId", id, DbType.Int64);
            p.Add("@isOnlyDisable", onlyDisable, DbType.Boolean);
            return await conn.ExecuteAsync("DeleteIHotelOffer", p, commandType: CommandType.StoredProcedure);
        }

        /// <summary>
        /// Returns the meal plan type options and takes no parameters. Any error gives an empty
        /// list, so an empty result can mean either no types or a failed query.
        /// </summary>
        public async Task<List<HotelMealPlanTypeOption>> GetMealPlanTypes()
        {
            using var conn = _connFactory.Create();
            try
            {
                return new List<HotelMealPlanTypeOption>(
                    await conn.QueryAsync<HotelMealPlanTypeOption>("GetMealPlanTypeMaster", commandType: CommandType.StoredProcedure));
            }
            catch { return new List<HotelMealPlanTypeOption>(); }
        }

        // ======================== MAPPERS ========================

        private static HotelRoomDTO MapRoom(IDictionary<string, object> d) => new HotelRoomDTO
        {
            IHotelRoomsId = RowAccess.GetLong(d, "IHotelRoomsId"),
            IHotelMasterId = RowAccess.GetLong(d, "IHotelMasterId"),
            IHotelRoomName = RowAccess.GetString(d, "IHotelRoomName"),
            IHotelRoomNameAr = RowAccess.GetString(d, "IHotelRoomNameAr"),
            IHotelRoomSize = RowAccess.GetString(d, "IHotelRoomSize"),
            IHotelRoomStock = RowAccess.GetLong(d, "IHotelRoomStock"),
            RoomDistributionList = RowAccess.GetString(d, "RoomsAllowed"),
            RoomAmenitiesList = RowAccess.GetString(d, "RoomAmenitiesList"),
            HotelRoomSalesValidityFrom = RowAccess.GetDateTimeOrMin(d, "HotelRoomSalesValidityFrom"),
            HotelRoomSalesValidityTo = RowAccess.GetDateTimeOrMin(d, "HotelRoomSalesValidityTo"),
            HotelRoomDescription = RowAccess.GetString(d, "HotelRoomDescription"),
            HotelRoomDescriptionAr = RowAccess.GetString(d, "HotelRoomDescriptionAr"),
            IsActive = RowAccess.GetBool(d, "IsActive")
        };

        /// <summary>
        /// Maps one date row. The columns HSeasonFromDate and HSeasonToDate feed HotelSeasonFrom
        /// and HotelSeasonTo, which are the same names SaveSeason uses as parameters.
        /// </summary>
        private static HotelSeasonDateDTO MapSeasonDate(IDictionary<string, object> d) => new HotelSeasonDateDTO
        {
            HotelSeasonDateId = RowAccess.GetLong(d, "HotelSeasonDateId"),
            IHotelSeasonId = RowAccess.GetLong(d, "IHotelSeasonId"),
            HotelSeasonFrom = RowAccess.GetDateTimeOrMin(d, "HSeasonFromDate"),
            HotelSeasonTo = RowAccess.GetDateTimeOrMin(d, "HSeasonToDate")
        };

        /// <summary>
        /// The room name comes from IHotelRoomName when that lookup is non-null and from
        /// IHotelRoomsName otherwise, so rows using either column name fill the same property.
        /// </summary>
        private static HotelSalesStopDTO MapSalesStop(IDictionary<string, object> d) => new HotelSalesStopDTO
        {
            HotelStopSalesId = RowAccess.GetLong(d, "HotelStopSalesId"),
            IHotelMasterId = RowAccess.GetLong(d, "IHotelMasterId"),
            IHotelRooms = RowAccess.GetLong(d, "IHotelRooms"),
            IHotelRoomsName = RowAccess.GetString(d, "IHotelRoomName") ?? RowAccess.GetString(d, "IHotelRoomsName"),
            HotelStopSalesFrom = RowAccess.GetDateTimeOrMin(d, "HotelStopSalesFrom"),
            HotelStopSalesTo = RowAccess.GetDateTimeOrMin(d, "HotelStopSalesTo"),
            IsActive = RowAccess.GetBool(d, "IsActive")
        };

        /// <summary>
        /// ApplicationDays is read from ApplicationDay first, the name SaveOffer writes, and from
        /// ApplicationDays only when the first lookup gives null. The ids are copied as read, so an
        /// offer links to a season and a season date range.
        /// </summary>
        private static HotelOfferDTO MapOffer(IDictionary<string, object> d) => new HotelOfferDTO
        {
            IHotelOfferId = RowAccess.GetLong(d, "IHotelOfferId"),
            IHotelMasterId = RowAccess.GetLong(d, "IHotelMasterId"),
            HotelSeasonId = RowAccess.GetLong(d, "HotelSeasonId"),
            IHotelSeasonDateId = RowAccess.GetLong(d, "IHotelSeasonDateId"),
            OfferName = RowAccess.GetString(d, "OfferName"),
            OfferNameAr = RowAccess.GetString(d, "OfferNameAr"),
            ApplicationDays = RowAccess.GetString(d, "ApplicationDay") ?? RowAccess.GetString(d, "ApplicationDays"),
            IsActive = RowAccess.GetBool(d, "IsActive")
        };

        /// <summary>
        /// RoomName receives the numeric room id and RoomNameText the readable name from
        /// IHotelRoomName. Amounts are read through GetDecimal and pax limits through GetInt,
        /// matching the types SaveOffer sends.
        /// </summary>
        private static HotelRateDetailDTO MapRateDetail(IDictionary<string, object> d) => new HotelRateDetailDTO
        {
            HotelRateDetailsId = RowAccess.GetLong(d, "HotelRateDetailsId"),
            IHotelOfferId = RowAccess.GetLong(d, "IHotelOfferId"),
            RoomName = RowAccess.GetLong(d, "RoomName"),
            RoomNameText = RowAccess.GetString(d, "IHotelRoomName"),
            HotelMealPlanIds = RowAccess.GetString(d, "HotelMealPlanIds"),
            Price = RowAccess.GetDecimal(d, "Price"),
            MinPax = RowAccess.GetInt(d, "MinPax"),
            MaxPax = RowAccess.GetInt(d, "MaxPax"),
            AdultExtraBedRate = RowAccess.GetDecimal(d, "AdultExtraBedRate"),
            ChildExtraBedRate = RowAccess.GetDecimal(d, "ChildExtraBedRate")
        };
    }
}
