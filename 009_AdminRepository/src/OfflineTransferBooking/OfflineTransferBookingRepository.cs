/*
 * Reads and writes offline transfer bookings through stored procedures, using Dapper over
 * connections from the injected factory. Each public method opens and disposes its own connection,
 * builds a parameter set and runs one procedure, except SavePassengers, which runs a contact
 * insert followed by one insert per passenger on the same connection. Nothing is shared between
 * calls beyond the factory and logger, so the methods can be called in any order. Every exception
 * is caught and logged as a warning, and the caller gets an empty list, 0 or false instead.
 */
using System.Data;
using Admin.DTO;
using Admin.Repository.Connection;
using Admin.Repository.OfflineFlightBooking;
using Dapper;
using Microsoft.Extensions.Logging;

namespace Admin.Repository.OfflineTransferBooking
{
    public class OfflineTransferBookingRepository : IOfflineTransferBookingRepository
    {
        private const int TransferTransactionType = 14;

        /// <summary>
        /// Only the factory is held; no connection outlives a single method call.
        /// </summary>
        private readonly IDbConnectionFactory _cf;
        private readonly ILogger<OfflineTransferBookingRepository> _logger;

        public OfflineTransferBookingRepository(
            IDbConnectionFactory cf,
            ILogger<OfflineTransferBookingRepository> logger)
        {
            _cf = cf;
            _logger = logger;
        }

        public async Task<List<OfflineBookingListRow>> ListOfflineBookings(
            DateTime fromDate, DateTime toDate, string employee, int iataBranchId, int agencyId)
        {
            try
            {
                using var conn = _cf.Create();
                var dp = new DynamicParameters();
                dp.Add("@FromDate", fromDate, DbType.DateTime);
                dp.Add("@EndDate", toDate, DbType.DateTime);
                // A null, empty or whitespace employee becomes "All", so leaving the filter blank
                // sends "All" rather than an empty string.
                dp.Add("@Employee", string.IsNullOrWhiteSpace(employee) ? "All" : employee, DbType.String);
                dp.Add("@IATABranchId", iataBranchId, DbType.Int32);
                dp.Add("@TransactionType", TransferTransactionType, DbType.Int32);
                dp.Add("@AgencyId", agencyId, DbType.Int32);
                var rows = await conn.QueryAsync("SelectOfflineTransactionQueueReport", dp, commandType: CommandType.StoredProcedure);
                // Dapper's untyped rows implement IDictionary<string, object>, so each row is
                // handed to the shared OfflineBookingRowMapper by column name.
                return rows.Cast<IDictionary<string, object>>().ToList()
                           .Select(OfflineBookingRowMapper.Map)
                           .ToList();
            }
            catch (Exception ex)
            {
                // An empty list is returned on failure, which looks the same to the caller as a
                // range with no bookings.
                _logger.LogWarning(ex, "SelectOfflineTransactionQueueReport (Transfers) failed");
                return new List<OfflineBookingListRow>();
            }
        }

        public async Task<long> SaveHeader(OfflineTransferBookingSaveRequest req, string modifiedBy)
        {
            try
            {
                using var conn = _cf.Create();
                // A positive id means an existing booking is being saved again; 0 or negative
                // sends @Flag false.
                var flag = req.TransfersBookingId > 0;
                var dp = new DynamicParameters();
                dp.Add("@PaymentDetailId", req.PaymentDetailId, DbType.Int64);
                dp.Add("@PickUpPoint", req.PickUpPoint ?? string.Empty, DbType.String);
                dp.Add("@DropOffPoint", req.DropOffPoint ?? string.Empty, DbType.String);
                dp.Add("@TransferDate", req.TransferDate, DbType.DateTime);
                dp.Add("@VehicleName", req.VehicleName ?? string.Empty, DbType.String);
                dp.Add("@ClientBookingReference", req.ClientBookingReference ?? string.Empty, DbType.String);
                dp.Add("@ApiBookingReference", req.ApiBookingReference ?? string.Empty, DbType.String);
                dp.Add("@BookingPrice", req.BookingPrice, DbType.Decimal);
                dp.Add("@CurrencyCode", req.CurrencyCode ?? string.Empty, DbType.String);
                dp.Add("@ModifiedBy", modifiedBy ?? string.Empty, DbType.String);
                // The modification time is the server's local clock at call time, never a value
                // from the request.
                dp.Add("@ModifiedDate", DateTime.Now, DbType.DateTime);
                dp.Add("@Remarks", req.Remarks ?? string.Empty, DbType.String);
                dp.Add("@PaxCount", req.PaxCount, DbType.Int32);
                // An unset PaymentDate (DateTime default) is replaced with the current local time
                // rather than sent as the minimum date.
                dp.Add("@PaymentDate", req.PaymentDate == default ? DateTime.Now : req.PaymentDate, DbType.DateTime);
                dp.Add("@SupplierTelephoneNumber", req.SupplierTelephoneNumber ?? string.Empty, DbType.String);
                dp.Add("@ArrivingFlightNo", req.ArrivingFlightNo ?? string.Empty, DbType.String);
                dp.Add("@DepartingFlightNo", req.DepartingFlightNo ?? string.Empty, DbType.String);
                dp.Add("@Aotnumber", req.AOTnumber ?? string.Empty, DbType.String);
                dp.Add("@Driverlanguage", req.DriverLanguage ?? string.Empty, DbType.String);

                dp.Add("@bookingID", string.Empty, DbType.String);
                dp.Add("@Flag", flag, DbType.Boolean);
                dp.Add("@TransfersBookingId", req.TransfersBookingId, DbType.Int32);
                // Null status defaults to "Booked" and, further down, a null ReqType defaults to
                // "Arrival"; empty strings pass through unchanged.
                dp.Add("@BookingStatus", req.BookingStatus ?? "Booked", DbType.String);
                dp.Add("@TransferCity", req.TransferCity ?? string.Empty, DbType.String);
                dp.Add("@NoOfAdult", req.NoOfAdult, DbType.Int32);
                dp.Add("@NoOfChild", req.NoOfChild, DbType.Int32);
                dp.Add("@SupplierNotes", req.SupplierNotes ?? string.Empty, DbType.String);
                dp.Add("@TrnaferCity", string.Empty, DbType.String);
                dp.Add("@ReqType", req.ReqType ?? "Arrival", DbType.String);
                // Always true here, since this repository only saves bookings entered offline.
                dp.Add("@IsOffline", true, DbType.Boolean);
                dp.Add("@CustomerCode", req.CustomerCode ?? string.Empty, DbType.String);
                dp.Add("@ApiId", req.ApiId, DbType.Int32);
                dp.Add("@UserProvider", null, DbType.String);
                dp.Add("@UserProviderCode", null, DbType.String);
                // Travel-company routing fields:
                dp.Add("@ArrTravelCompany", req.ArrTravelCompany ?? string.Empty, DbType.String);
                dp.Add("@DepTravelCompany", req.DepTravelCompany ?? string.Empty, DbType.String);

                // The connection is cast to DbConnection to call Dapper's async extension;
                // ExecuteScalarAsync reads the first column of the first row the procedure
                // returns, or null when there is none.
                var result = await conn.ExecuteScalarAsync<long?>(
                    "InsertTransfersBookingDetails", dp, commandType: CommandType.StoredProcedure);
                // For example, a new booking (id 0) where the procedure returns 123 gives 123;
                // re-saving id 55 where it returns null or 0 gives 55.
                return (result.HasValue && result.Value != 0) ? result.Value : req.TransfersBookingId;

            }
            catch (Exception ex)
            {
                _logger.LogWarning(ex, "InsertTransfersBookingDetails failed for TransfersBookingId={Id}", req.TransfersBookingId);
                // 0 is also what a new booking gets when the procedure returns no id, so a 0
                // result does not by itself show that an exception happened.
                return 0;
            }
        }

        public async Task<int> SavePassengers(OfflineBookingPassengersSaveRequest req)
        {
            try
            {
                using var conn = _cf.Create();
                if (conn.State != ConnectionState.Open) conn.Open();
                using var tx = conn.BeginTransaction();

                // Step 1: lead-pax contact details.
                var contactDp = new DynamicParameters();
                // 0 is passed for a new contact; the id the procedure returns is used to link
                // every passenger row.
                contactDp.Add("@ContactId", 0L, DbType.Int64);
                contactDp.Add("@Address", null, DbType.String);
                contactDp.Add("@City", null, DbType.String);
                contactDp.Add("@State", null, DbType.String);
                contactDp.Add("@Country", null, DbType.String);
                contactDp.Add("@Zipcode", null, DbType.String);
                contactDp.Add("@BookingReferredBy", $"OFF-TRANSFER-{req.BookingId}", DbType.String);
                // The first passenger is taken as the lead; with an empty list the booking name is
                // null and the loop below inserts nothing.
                var lead = req.Passengers.FirstOrDefault();
                // Trim removes the joining space when either name part is missing.
                contactDp.Add("@bookingName", lead == null ? null : $"{lead.FirstName} {lead.LastName}".Trim(), DbType.String);
                contactDp.Add("@bookingPhone", req.LeadPhone ?? string.Empty, DbType.String);
                contactDp.Add("@bookingPhoneCode", req.LeadPhoneCode ?? string.Empty, DbType.String);
                contactDp.Add("@bookingEmail", req.LeadEmail ?? string.Empty, DbType.String);

                var contactId = (await conn.ExecuteScalarAsync<long?>(
                    "InsertPassengerContactDetails", contactDp, transaction: tx, commandType: CommandType.StoredProcedure)) ?? 0L;
                // Without a positive contact id, no passenger rows are attempted and the method
                // returns 0.
                if (contactId <= 0) return 0;

                // Step 2: per-pax rows.
                var inserted = 0;
                // True only on the first pass, so only the first passenger is flagged as lead and
                // given the lead phone number.
                var isLead = true;
                foreach (var p in req.Passengers)
                {
                    var pp = new DynamicParameters();
                    pp.Add("@PassengerId", 0L, DbType.Int64);
                    // Every passenger row carries the lead's email and phone code, since the
                    // request only holds contact details for the lead.
                    pp.Add("@Email", req.LeadEmail ?? string.Empty, DbType.String);
                    pp.Add("@Title", p.Title ?? string.Empty, DbType.String);
                    pp.Add("@FirstName", p.FirstName ?? string.Empty, DbType.String);
                    pp.Add("@LastName", p.LastName ?? string.Empty, DbType.String);
                    pp.Add("@MobileNumber", isLead ? req.LeadPhone ?? string.Empty : string.Empty, DbType.String);
                    pp.Add("@ContactId", (int)contactId, DbType.Int32);
                    pp.Add("@CountryCode", req.LeadPhoneCode ?? string.Empty, DbType.String);
                    pp.Add("@MobileCountryCode", req.LeadPhoneCode ?? string.Empty, DbType.String);
                    pp.Add("@Age", 0, DbType.Int32);
                    pp.Add("@IsLeadPassenger", isLead, DbType.Boolean);
                    // InsertTransfersPassengerDetails takes @paxtype, not @PassengerType.
                    pp.Add("@paxtype", p.PassengerType, DbType.Int32);

                    var result = await conn.ExecuteScalarAsync<long?>(
                        "InsertTransfersPassengerDetails", pp, transaction: tx, commandType: CommandType.StoredProcedure);
                    // Only rows whose procedure returns a positive id are counted; for example,
                    // three passengers where one insert returns null gives 2. A transaction wraps
                    // the steps, so an exception part-way through returns 0 and rolls back the rows
                    // written before it.
                    if ((result ?? 0) > 0) inserted++;
                    isLead = false;
                }
                tx.Commit();
                return inserted;
            }
            catch (Exception ex)
            {
                _logger.LogWarning(ex, "SavePassengers (Offline Transfer) failed for BookingId={BookingId}", req.BookingId);
                return 0;
            }
        }

        public async Task<bool> SaveMoreInfo(OfflineTransfersMoreInfoSaveRequest req)
        {
            try
            {
                using var conn = _cf.Create();
                var dp = new DynamicParameters();
                dp.Add("@description", req.Description ?? string.Empty, DbType.String);
                dp.Add("@meetingpoint", req.MeetingPoint ?? string.Empty, DbType.String);
                dp.Add("@transfercondition", req.TransferCondition ?? string.Empty, DbType.String);
                dp.Add("@ttype", req.TransferType ?? string.Empty, DbType.String);
                dp.Add("@Itemcode", req.ItemCode ?? string.Empty, DbType.String);
                dp.Add("@Location", req.Location ?? string.Empty, DbType.String);

                await conn.ExecuteAsync(
                    "Insert_ItemMoreInformationForTransfers", dp, commandType: CommandType.StoredProcedure);
                // True means only that the procedure ran without throwing; the affected row count
                // is not checked.
                return true;
            }
            catch (Exception ex)
            {
                // The booking id appears only in this log message; it is not one of the
                // procedure's parameters.
                _logger.LogWarning(ex, "SaveMoreInfo (Offline Transfer) failed for TransfersBookingId={Id}", req.TransfersBookingId);
                return false;
            }
        }
    }
}
