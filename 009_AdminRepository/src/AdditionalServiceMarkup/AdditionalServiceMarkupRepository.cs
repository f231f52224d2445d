/*
 * Reads and writes markups on extra services such as meals, baggage and seats through stored
 * procedures, opening one connection per call from the injected factory. GetList and GetById share
 * SelectAdditionalServiceMarkup: GetList passes 0 as the id, and GetById reads a header followed
 * by a seat-detail result set. Save writes the header and its seat rows inside one transaction.
 * Apart from the seat-detail read, no exception is caught here, so database errors reach the
 * caller.
 */
using Admin.DTO;
using Admin.Repository.Connection;
using Dapper;
using System.Data;
using System.Data.Common;

namespace Admin.Repository.AdditionalServiceMarkup
{
    public class AdditionalServiceMarkupRepository : IAdditionalServiceMarkupRepository
    {
        private readonly IDbConnectionFactory _cf;

        public AdditionalServiceMarkupRepository(IDbConnectionFactory cf) { _cf = cf; }

        public async Task<List<AdditionalServiceMarkupListRow>> GetList()
        {
            using var conn = _cf.Create();

            var p = new DynamicParameters();
            p.Add("@AdditionalServiceMarkupID", 0L);

            using var multi = await conn.QueryMultipleAsync("SelectAdditionalServiceMarkup", p, commandType: CommandType.StoredProcedure);
            return (await multi.ReadAsync<AdditionalServiceMarkupListRow>()).ToList();
        }

        public async Task<AdditionalServiceMarkupDetail?> GetById(long id)
        {
            using var conn = _cf.Create();
            var p = new DynamicParameters();
            p.Add("@AdditionalServiceMarkupID", id);

            using var multi = await conn.QueryMultipleAsync("SelectAdditionalServiceMarkup", p, commandType: CommandType.StoredProcedure);

            // Only the first header row is used. With no header the method returns null and never
            // reads the seat result set.
            var header = (await multi.ReadAsync<AdditionalServiceMarkupDetail>()).FirstOrDefault();
            if (header == null) return null;

            // result-set 2: seat details
            try
            {
                // If the second result set is missing or unreadable, the catch leaves an empty
                // seat list. Seat rows whose id differs from the header's are filtered out.
                var seats = (await multi.ReadAsync<AdditionalServiceMarkupSeatRow>()).ToList();
                header.SeatDetails = seats.Where(s => s.AdditionalServiceMarkupID == header.AdditionalServiceMarkupID).ToList();
            }
            catch { header.SeatDetails = new(); }

            return header;
        }

        public async Task<long> Save(SaveAdditionalServiceMarkupRequest req)
        {
            using var conn = _cf.Create();
            // The connection is opened explicitly because BeginTransaction needs an open
            // connection.
            if (conn != null) await conn.OpenAsync();

            using var tx = conn.BeginTransaction();
            var p = new DynamicParameters();
            p.Add("@AdditionalServiceMarkupID", req.AdditionalServiceMarkupID);
            p.Add("@IATABranchID", req.IATABranchID);
            p.Add("@AgencyID", req.AgencyID);
            p.Add("@ApiID", req.ApiID);
            p.Add("@AirlineCode", req.AirlineCode ?? "");
            p.Add("@IsMetaSearch", req.IsMetaSearch);
            p.Add("@MealsMarkup", req.MealsMarkup);
            p.Add("@IsMealsMarkupPercentage", req.IsMealsMarkupPercentage);
            p.Add("@IsSeatMarkupPercentage", req.IsSeatMarkupPercentage);
            // When IsMetaSearch is false, MetaType is sent as 0 whatever the request holds.
            p.Add("@MetaType", req.IsMetaSearch ? req.MetaType : 0);
            p.Add("@IsActive", req.IsActive);
            // Both dates are today's local date with the time stripped, and both are sent on every
            // save.
            p.Add("@CreatedDate", DateTime.Now.Date);
            p.Add("@ModifiedDate", DateTime.Now.Date);
            p.Add("@BaggageMarkup", req.BaggageMarkup);
            p.Add("@IsBaggageMarkupPercentage", req.IsBaggageMarkupPercentage);
            p.Add("@SalesChanel", req.SalesChanels ?? "");

            var newIdObj = await conn.ExecuteScalarAsync("InsertUpdateAdditionalServiceMarkup", p, tx, commandType: CommandType.StoredProcedure);
            // The first column of the procedure's first row is taken as the saved id. A null
            // result becomes 0, which skips the seat step but still commits the header write.
            long newId = newIdObj == null ? 0L : Convert.ToInt64(newIdObj);

            // seat rows: wipe + reinsert
            if (newId > 0 && req.SeatDetails.Count > 0)
            {
                // Seat rows are replaced only when the request carries at least one, so an empty
                // SeatDetails list leaves stored seat rows untouched. For example, with three
                // seats in the request, the old rows are deleted and then three rows are inserted
                // in one call.
                await conn.ExecuteAsync("DeleteSeatMarkupDetailsByMarkup", new { id = newId }, tx, commandType: CommandType.StoredProcedure);

                var dt = new System.Data.DataTable();
                dt.Columns.Add("Seat", typeof(string));
                dt.Columns.Add("Markup", typeof(double));
                // Values are added in Seat, Markup order to match the columns defined above. A
                // null seat is sent as an empty string.
                foreach (var s in req.SeatDetails) dt.Rows.Add(s.Seat ?? "", s.Markup);

                var sp = new DynamicParameters();
                sp.Add("@AdditionalServiceMarkupID", newId);
                sp.Add("@rows", dt.AsTableValuedParameter("dbo.SeatMarkupList"));
                await conn.ExecuteAsync("InsertSeatMarkupDetails", sp, tx, commandType: CommandType.StoredProcedure);
            }

            // If any earlier step throws, Commit is never reached, and disposing the uncommitted
            // transaction rolls it back.
            tx.Commit();
            return newId;
        }

        public async Task<int> ToggleActive(long id)
        {
            using var conn = _cf.Create();
            // The anonymous object sends a single parameter named id.
            return await conn.ExecuteAsync("ToggleAdditionalServiceMarkupActive", new { id }, commandType: CommandType.StoredProcedure);
        }

        public async Task<int> Delete(long id)
        {
            using var conn = _cf.Create();
            var p = new DynamicParameters();
            p.Add("@AdditionalServiceMarkupID", id);
            // Delete runs DisableAdditionalServiceMarkup and returns its affected-row count.
            return await conn.ExecuteAsync("DisableAdditionalServiceMarkup", p, commandType: CommandType.StoredProcedure);
        }
    }
}
