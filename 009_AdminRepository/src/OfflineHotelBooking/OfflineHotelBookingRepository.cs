/*
 * Reads and writes offline hotel bookings by calling stored procedures, each method opening its
 * own connection from the injected factory and disposing it when the method ends. Listing returns
 * queue rows as dictionaries and passes them through the shared row mapper. Saving the header
 * returns the new booking id. Saving passengers first inserts one contact record, then inserts
 * every passenger against that contact's id. Every method catches all exceptions, logs a warning
 * and returns an empty list or 0, so callers must read 0 or an empty list as possible failure.
 */
using System.Data;
using Admin.DataTypes.DataKinds;
using Dapper;
using Microsoft.Extensions.Logging;
using Admin.DTO;
using Admin.Repository.Connection;
using Admin.Repository.OfflineFlightBooking;

namespace Admin.Repository.OfflineHotelBooking
{
    public class OfflineHotelBookingRepository : IOfflineHotelBookingRepository
    {
        /// <summary>
        /// Used only through Create, which gives each call a fresh connection that the method
        /// disposes through its using declaration.
        /// </summary>
        private readonly IDbConnectionFactory     _cf;
        private readonly ILogger<OfflineHotelBookingRepository> _logger;

        public OfflineHotelBookingRepository(IDbConnectionFactory cf, ILogger<OfflineHotelBookingRepository> logger)
        {
            _cf     = cf;
            _logger = logger;
        }

        // Same procedure and row mapper as flight offline
        public async Task<List<OfflineBookingListRow>> ListOfflineBookings(DateTime fromDate, DateTime toDate, string employee, int iataBranchId, int agencyId)
        {
            try
            {
                using var c = _cf.Create();
                var p = new DynamicParameters();
                p.Add("@FromDate",       fromDate,                                  DbType.DateTime);
                p.Add("@EndDate",        toDate,                                    DbType.DateTime);
                // Blank or whitespace input is sent as the literal "All", so "  " and null both
                // become "All".
                p.Add("@Employee",       string.IsNullOrWhiteSpace(employee) ? "All" : employee, DbType.String);
                p.Add("@IATABranchId",   iataBranchId,                              DbType.Int32);
                p.Add("@TransactionType", (int)TransactionType.Hotel,   DbType.Int32); // hotel transactions
                p.Add("@AgencyId",       agencyId,                                  DbType.Int32);

                // The non-generic QueryAsync yields Dapper rows that implement IDictionary<string,
                // object>, which is what lets the Cast below succeed and hands the mapper a
                // column-name lookup.
                var rows = await c.QueryAsync("SelectOfflineTransactionQueueReport", p, commandType: CommandType.StoredProcedure);
                return rows.Cast<IDictionary<string, object>>()
                           .ToList()
                           .Select(OfflineBookingRowMapper.Map)
                           .ToList();
            }
            catch (Exception ex)
            {
                _logger.LogWarning(ex, "SelectOfflineTransactionQueueReport (Hotel) failed");
                // A failed query looks the same to the caller as a date range with no
                // transactions.
                return new List<OfflineBookingListRow>();
            }
        }

        // Offline hotel booking header
        public async Task<long> SaveHeader(OfflineHotelBookingSaveRequest req, string modifiedBy)
        {
            try
            {
                using var c = _cf.Create();
                var p = new DynamicParameters();
                p.Add("@HotelBookingDetailId", req.HotelBookingDetailId,                  DbType.Int32);
                p.Add("@PropertyName",         req.PropertyName ?? string.Empty,            DbType.String);
                p.Add("@VoucherNo",            req.VoucherNo ?? string.Empty,               DbType.String);
                p.Add("@StaffName",            req.StaffName ?? string.Empty,               DbType.String);
                p.Add("@HotelAddress",         req.HotelAddress ?? string.Empty,            DbType.String);
                p.Add("@Destination",          req.Destination ?? string.Empty,             DbType.String);
                p.Add("@CheckInDate",          req.CheckInDate,                             DbType.DateTime);
                p.Add("@CheckOutDate",         req.CheckOutDate,                            DbType.DateTime);
                p.Add("@BookingStatus",        req.BookingStatus,                            DbType.Int32);
                // An unset DateOfIssue (DateTime.MinValue) is replaced with the current local time
                // rather than sent as year 0001.
                p.Add("@DateOfIssue",          req.DateOfIssue == default ? DateTime.Now : req.DateOfIssue, DbType.DateTime);
                p.Add("@CancellationDate",     req.CancellationDate ?? string.Empty,       DbType.String);
                p.Add("@NoOfRoom",             req.NoOfRoom,                                DbType.Int32);
                p.Add("@NoOfNights",           req.NoOfNights,                              DbType.Int32);
                p.Add("@NoOfAdult",            req.NoOfAdult ?? string.Empty,                DbType.String);
                p.Add("@NoOfChild",            req.NoOfChild ?? string.Empty,                DbType.String);
                p.Add("@HotelEmail",           req.HotelEmail ?? string.Empty,              DbType.String);
                p.Add("@HotelPhoneNumber",     req.HotelPhoneNumber ?? string.Empty,        DbType.String);
                p.Add("@HotelImage",           req.HotelImage ?? string.Empty,               DbType.String);
                p.Add("@StarRating",           req.StarRating ?? string.Empty,               DbType.String);
                p.Add("@ModifiedBy",           modifiedBy ?? string.Empty,                   DbType.String);
                p.Add("@ModifiedDate",         DateTime.Now,                                 DbType.DateTime);
                p.Add("@SupplierReference",    req.SupplierReference ?? string.Empty,      DbType.String);
                // Pnr falls back to the voucher number and then to empty, so Pnr null with
                // VoucherNo "V1" sends "V1".
                p.Add("@Pnr",                  req.Pnr ?? req.VoucherNo ?? string.Empty,   DbType.String);
                // An unset release date defaults to the check-in date.
                p.Add("@BookingRelease",       req.BookingRelease == default ? req.CheckInDate : req.BookingRelease, DbType.DateTime);
                p.Add("@CustomerCode",         req.CustomerCode ?? string.Empty,             DbType.String);

                // A null scalar result becomes 0 through GetValueOrDefault, the same value
                // returned on an exception.
                var newId = await c.ExecuteScalarAsync<long?>(
                    "InsertOfflineHotelBookingDetail", p, commandType: CommandType.StoredProcedure);
                return newId.GetValueOrDefault();
            }
            catch (Exception ex)
            {
                // The detail id is logged so a failed save can be matched to the request that
                // caused it.
                _logger.LogWarning(ex, "InsertOfflineHotelBookingDetail failed for HotelBookingDetailId={Id}", req.HotelBookingDetailId);
                return 0;
            }
        }

        // Lead contact + per-passenger insert
        public async Task<int> SavePassengers(OfflineBookingPassengersSaveRequest req)
        {
            try
            {
                using var c = _cf.Create();
                if (c.State != ConnectionState.Open) c.Open();
                using var tx = c.BeginTransaction();

                var cp = new DynamicParameters();
                // Contact id 0 and null address fields are sent for every offline hotel contact;
                // only the lead's name, phone and email carry data.
                cp.Add("@ContactId",         0L,                                     DbType.Int64);
                cp.Add("@Address",           null,                                  DbType.String);
                cp.Add("@City",              null,                                  DbType.String);
                cp.Add("@State",             null,                                  DbType.String);
                cp.Add("@Country",           null,                                  DbType.String);
                cp.Add("@Zipcode",           null,                                  DbType.String);
                // Tags the contact with the booking, e.g. BookingId 42 gives "OFF-HOTEL-42".
                cp.Add("@BookingReferredBy", $"OFF-HOTEL-{req.BookingId}",           DbType.String);
                var lead = req.Passengers.FirstOrDefault();
                // Trim removes the gap when a name part is missing, e.g. FirstName "Ann" with
                // LastName null gives "Ann". An empty passenger list sends a null name.
                cp.Add("@bookingName",       lead is not null ? $"{lead.FirstName} {lead.LastName}".Trim() : null, DbType.String);
                cp.Add("@bookingPhone",      req.LeadPhone ?? string.Empty,        DbType.String);
                cp.Add("@bookingPhoneCode",  req.LeadPhoneCode ?? string.Empty,    DbType.String);
                cp.Add("@bookingEmail",      req.LeadEmail ?? string.Empty,        DbType.String);

                var contactIdResult = await c.ExecuteScalarAsync<long?>(
                    "InsertPassengerContactDetails", cp, transaction: tx, commandType: CommandType.StoredProcedure);
                var contactId = contactIdResult.GetValueOrDefault();
                // Without a positive contact id no passenger is inserted, since each passenger row
                // needs that id.
                if (contactId <= 0) return 0;

                var inserted = 0;
                // Only the first passenger is flagged lead and receives the mobile number. All
                // passengers share the lead's email and phone code.
                var leadFlag = true;
                foreach (var p in req.Passengers)
                {
                    var pp = new DynamicParameters();
                    pp.Add("@Email",              req.LeadEmail ?? string.Empty,        DbType.String);
                    pp.Add("@Title",              p.Title ?? string.Empty,               DbType.String);
                    pp.Add("@FirstName",          p.FirstName ?? string.Empty,           DbType.String);
                    pp.Add("@LastName",           p.LastName ?? string.Empty,            DbType.String);
                    // Missing dates go as DBNull rather than a default DateTime, so the stored
                    // value stays empty.
                    pp.Add("@DateOfBirth",        p.DateOfBirth is null ? DBNull.Value : p.DateOfBirth, DbType.DateTime);
                    pp.Add("@PassengerType",      p.PassengerType.ToString(),             DbType.String);
                    pp.Add("@PassportNumber",     p.PassportNumber ?? string.Empty,      DbType.String);
                    pp.Add("@PassportExpiryDate", p.PassportExpiryDate is null ? DBNull.Value : p.PassportExpiryDate, DbType.DateTime);
                    pp.Add("@Citizenship",        p.Citizenship ?? string.Empty,         DbType.String);
                    // The contact id returned as long is sent as Int32, the type this procedure's
                    // parameter uses.
                    pp.Add("@ContactId",          (int)contactId,                        DbType.Int32);
                    pp.Add("@CountryCode",        req.LeadPhoneCode ?? string.Empty,     DbType.String);
                    pp.Add("@MobileNumber",       leadFlag ? req.LeadPhone ?? string.Empty : string.Empty, DbType.String);
                    pp.Add("@LeadPassenger",      leadFlag,                              DbType.Boolean);

                    var b2bPaxId = await c.ExecuteScalarAsync<long?>(
                        "InsertPassengerDetails", pp, transaction: tx, commandType: CommandType.StoredProcedure);
                    // Only passengers whose insert returns a positive id are counted. For example,
                    // three passengers with one returning null give 2.
                    if (b2bPaxId.GetValueOrDefault() > 0) inserted++;
                    // Cleared after the first iteration, whether or not that insert succeeded.
                    leadFlag = false;
                }
                // The count can be lower than the number of passengers sent, so callers can
                // compare the two to detect partial saves.
                tx.Commit();
                return inserted;
            }
            catch (Exception ex)
            {
                // An exception part way through the loop returns 0, and the contact and any
                // passengers already inserted are rolled back.
                _logger.LogWarning(ex, "SavePassengers (Offline Hotel) failed for BookingId={BookingId}", req.BookingId);
                return 0;
            }
        }

    }
}
