/*
 * Reads booking data for an admin dashboard from SQL Server stored procedures through Dapper and
 * maps the loosely typed result rows into DTOs. There are three paths: one row of per-product
 * status counts, a free-text booking search, and a list of bookings by transaction type and
 * status. Both booking paths turn each row into a BookingRetrieveDTO with MapBooking, then fill in
 * supplier names with EnrichApiNames using a separate query. Every public method catches database
 * failures, logs them and returns an empty DTO or list rather than throwing. The list path first
 * tries the _ReportData procedure and falls back to the base one.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Threading.Tasks;
using Admin.DTO;
using Admin.DataTypes;
using Admin.Repository.Connection;
using Dapper;
using Microsoft.Extensions.Logging;

namespace Admin.Repository.Dashboard
{
    /// <summary>
    /// Home dashboard source SPs:
    ///   DashBoardBookingCount_ReportData,
    ///   SelectRetrieveBookingDetails,
    ///   usp_SelectRetrieveAllBookingDetailForTransactionType
    /// (+ _ReportData variant for the list).
    ///
    /// List rows forward ApiId as present; the API name is resolved from
    /// ApiDetails afterwards. Counts are count-only and unaffected.
    /// </summary>
    public class DashboardRepository : IDashboardRepository
    {
        /// <summary>
        /// Factory that supplies a new connection for each query; no connection is kept between
        /// calls, and enrichment opens its own.
        /// </summary>
        private readonly IDbConnectionFactory _cf;
        private readonly ILogger<DashboardRepository> _logger;

        /// <summary>
        /// Both dependencies come from dependency injection and are stored unchanged; the class
        /// holds no other state.
        /// </summary>
        public DashboardRepository(IDbConnectionFactory cf, ILogger<DashboardRepository> logger)
        {
            _cf = cf;
            _logger = logger;
        }

        public async Task<DashboardTransactionCountsDTO> GetTransactionCounts(
            int iataBranchId,
            int agencyId,
            int transactionTypeId,
            string userName,
            int userId,
            bool accessOwnBranch,
            bool accessOwnAgency,
            bool accessOwnData,
            bool corporateUser)
        {
            // The connection is disposed when the method returns, on the success, empty-row and
            // failure paths alike.
            using var conn = _cf.Create();
            var p = new DynamicParameters();
            p.Add("@IATABranchID", iataBranchId, DbType.Int32);
            p.Add("@AgencyId", agencyId, DbType.Int32);
            p.Add("@TransactionTypeId", transactionTypeId, DbType.Int32);
            // A null user name is sent as an empty string, so the procedure never receives a
            // database null for this parameter.
            p.Add("@UserName", userName ?? string.Empty, DbType.String);
            p.Add("@UserId", userId, DbType.Int32);
            p.Add("@AccessOnlyOwnBranch", accessOwnBranch, DbType.Boolean);
            p.Add("@AccessOnlyOwnAgency", accessOwnAgency, DbType.Boolean);
            p.Add("@AccessOnlyOwnData", accessOwnData, DbType.Boolean);
            p.Add("@EnableCoporateUser", corporateUser, DbType.Boolean);
            try
            {
                // The procedure is expected to return one wide row; only the first row is read and
                // any further rows are ignored.
                var row = await conn.QueryFirstOrDefaultAsync(
                    "DashBoardBookingCount_ReportData", p,
                    commandType: CommandType.StoredProcedure);
                // With no row, an all-default DTO is returned, which is the same result as the
                // failure path below; only the log level and message tell them apart.
                if (row == null)
                {
                    _logger.LogInformation(
                        "DashBoardBookingCount_ReportData returned no rows for IATABranchId={Branch} AgencyId={Agency} UserId={UserId}",
                        iataBranchId, agencyId, userId);
                    return new DashboardTransactionCountsDTO();
                }

                // Dapper's untyped rows implement IDictionary<string, object>, which is why this
                // cast works and lets Map look up columns by name.
                return Map((IDictionary<string, object>)row);
            }
            catch (Exception ex)
            {
                // Any exception from the query or from Map is caught here, so the dashboard shows
                // empty counts instead of an error.
                _logger.LogWarning(ex, "DashBoardBookingCount_ReportData failed; returning empty counts");
                return new DashboardTransactionCountsDTO();
            }
        }

        public async Task<List<BookingRetrieveDTO>> SearchBookings(string bookedDetail, string agencyList)
        {
            using var conn = _cf.Create();
            var p = new DynamicParameters();
            // The search text is passed through as given, including null, while a null agency list
            // is replaced with an empty string.
            p.Add("@BookedDetail", bookedDetail, DbType.String);
            p.Add("@AgencyList", agencyList ?? string.Empty, DbType.String);
            try
            {
                var raw = await conn.QueryAsync(
                    "SelectRetrieveBookingDetails", p,
                    commandType: CommandType.StoredProcedure);
                // No type override is passed, so each row's type id comes from its own
                // TransactionTypeId column.
                var rows = raw.ToList().Select(r => MapBooking((IDictionary<string, object>)r)).ToList();
                // Runs while this method's connection is still open, so two connections are in use
                // at once during enrichment.
                await EnrichApiNames(rows);
                return rows;
            }
            catch (Exception ex)
            {
                // Exceptions from the query or from mapping end up here and give an empty list;
                // enrichment failures never reach this point because EnrichApiNames handles its
                // own.
                _logger.LogWarning(ex, "SelectRetrieveBookingDetails failed for search '{Q}'", bookedDetail);
                return new List<BookingRetrieveDTO>();
            }
        }

        public async Task<List<BookingRetrieveDTO>> ListByTransactionType(
            int iataBranchId,
            int agencyId,
            int transactionType,
            int transactionStatus,
            int initialLoadDays,
            string agencyList)
        {
            // InitialLoadDays is the optional "only load the last N days"
            // clamp; when it is not positive both dates are passed as null.
            DateTime? from = initialLoadDays > 0 ? DateTime.UtcNow.AddDays(-initialLoadDays) : (DateTime?)null;
            // Both bounds are taken from the clock at the same moment, before either query runs.
            // For initialLoadDays = 7 the window is the last seven days in UTC up to now; for 0 or
            // a negative value both bounds are null. The fallback query reuses the same window.
            DateTime? to = initialLoadDays > 0 ? DateTime.UtcNow : (DateTime?)null;
            // Builds a fresh parameter set each time it is called, so the fallback query does not
            // share a DynamicParameters instance with the first attempt.
            Dapper.DynamicParameters baseP()
            {
                var p = new DynamicParameters();
                p.Add("@IATABranchID", iataBranchId, DbType.Int32);
                p.Add("@AgencyID", agencyId, DbType.Int32);
                p.Add("@TransactionType", transactionType, DbType.Int32);
                p.Add("@TransactionStatus", transactionStatus, DbType.Int32);
                p.Add("@FromDate", from, DbType.DateTime);
                p.Add("@Todate", to, DbType.DateTime);
                // Unlike the search path, a blank or whitespace-only agency list is sent as a
                // database null rather than an empty string.
                p.Add("@AgencyList", string.IsNullOrWhiteSpace(agencyList) ? null : agencyList, DbType.String);
                return p;
            }

            try
            {
                // Scoped to the try block, so this connection is disposed before the catch runs
                // and the fallback opens a new one.
                using var conn = _cf.Create();
                // Preferred path: the _ReportData variant.
                var raw = await conn.QueryAsync(
                    "usp_SelectRetrieveAllBookingDetailForTransactionType_ReportData", baseP(),
                    commandType: CommandType.StoredProcedure);
                // The requested transactionType overrides each row's own type column, so every row
                // in the list reports the type that was asked for.
                var rows = raw.ToList().Select(r => MapBooking((IDictionary<string, object>)r, transactionType)).ToList();
                await EnrichApiNames(rows);
                return rows;
            }
            catch (Exception ex)
            {
                // Any exception in the first attempt triggers the fallback, including mapping
                // errors as well as a missing or failing procedure, and it is logged only at
                // Information level.
                _logger.LogInformation(ex, "_ReportData variant failed for type={Type} status={Status}; falling back to base SP", transactionType, transactionStatus);
                try
                {
                    using var conn = _cf.Create();
                    var raw = await conn.QueryAsync(
                        "usp_SelectRetrieveAllBookingDetailForTransactionType", baseP(),
                        commandType: CommandType.StoredProcedure);
                    var rows = raw.ToList().Select(r => MapBooking((IDictionary<string, object>)r, transactionType)).ToList();
                    await EnrichApiNames(rows);
                    return rows;
                }
                catch (Exception ex2)
                {
                    // The second failure is logged with all filter values and gives an empty list,
                    // so the caller never sees an exception from either procedure.
                    _logger.LogWarning(ex2, "usp_SelectRetrieveAllBookingDetailForTransactionType failed for type={Type} status={Status} branch={Branch} agency={Agency} agencyList={List}",
                        transactionType, transactionStatus, iataBranchId, agencyId, agencyList);
                    return new List<BookingRetrieveDTO>();
                }
            }
        }

        /// <summary>
        /// The booking rows carry ApiId but no API name. Resolve
        /// ApiId → ApiName against the ApiDetails table. No join on any
        /// availability/activation column.
        /// </summary>
        private async Task EnrichApiNames(List<BookingRetrieveDTO> rows)
        {
            // An empty list skips the lookup query entirely.
            if (rows.Count == 0) return;
            try
            {
                using var conn = _cf.Create();
                // Reads the whole ApiDetails table with no filter on each call, whatever the
                // number of rows being enriched.
                var detailed = await conn.QueryAsync("SELECT APIId, APIName FROM ApiDetails");
                // Grouping by id before building the dictionary means duplicate APIId rows do not
                // make ToDictionary throw; the first row in each group supplies the name.
                var names = detailed
                    .Select(r => (IDictionary<string, object>)r)
                    .GroupBy(d => RowAccess.GetInt(d, "APIId"))
                    .ToDictionary(g => g.Key, g => RowAccess.GetString(g.First(), "APIName"));
                foreach (var row in rows)
                {
                    // Rows with ApiId 0 or an id not in the table keep whatever ApiName they
                    // already had; the rows are changed in place.
                    if (row.ApiId > 0 && names.TryGetValue(row.ApiId, out var nm))
                        row.ApiName = nm;
                }
            }
            catch (Exception ex)
            {
                // A lookup failure is only logged, so callers still get the mapped rows, just
                // without names.
                _logger.LogWarning(ex, "ApiDetails name lookup failed; dashboard rows keep numeric ApiId only");
            }
        }

        // The transaction type id comes from the row column unless an
        // override is given; the type name falls back to a lookup by id.
        private static BookingRetrieveDTO MapBooking(IDictionary<string, object> d, int? transactionTypeOverride = null)
        {
            // The override replaces the column value whenever one is given, including a value of
            // zero.
            var tt = RowAccess.GetInt(d, "TransactionTypeId");
            if (transactionTypeOverride.HasValue) tt = transactionTypeOverride.Value;
            // Tries two name columns before the id lookup. For example, with tt = 3 and neither
            // column present the name becomes "Hotel"; for an unlisted id it becomes an empty
            // string rather than null.
            var txName = RowAccess.GetString(d, "TransactionType") ?? RowAccess.GetString(d, "Transaction") ?? TransactionTypeName(tt);
            // The release date shown is the booking release date when present;
            // otherwise it is the cancellation date minus one day.
            string releaseShown = null;
            {
                // Dates are formatted as day-month-year with dashes. A row with no BookingRelease
                // and a cancellation date of the 10th shows the 9th. With neither date, the raw
                // ReleaseDate string column is used further down.
                var rel = RowAccess.GetDateTime(d, "BookingRelease");
                if (rel != null) releaseShown = rel.Value.ToString("dd-MM-yyyy");
                else
                {
                    var can = RowAccess.GetDateTime(d, "CancellationDate");
                    if (can != null) releaseShown = can.Value.AddDays(-1).ToString("dd-MM-yyyy");
                }
            }
            var status = RowAccess.GetInt(d, "TransactionStatus");
            var statusName = RowAccess.GetString(d, "TransactionName") ?? RowAccess.GetString(d, "TransactionStatusName");
            // The status lookup runs only when both name columns are empty and the status is
            // non-zero, so status 0 with no name column leaves the name null or empty.
            if (string.IsNullOrEmpty(statusName) && status != 0) statusName = EnumDisplay.TransactionStatusName(status);

            // Many properties try a second column when the first gives null, so one mapper can
            // serve result sets from all three procedures whose column names differ.
            return new BookingRetrieveDTO
            {
                TransactionId = RowAccess.GetLong(d, "TransactionId"),
                TransactionTypeDetailId = RowAccess.GetLong(d, "TransactionTypeDetailId"),
                UserTransactionId = RowAccess.GetString(d, "UserTransactionId") ?? RowAccess.GetLong(d, "TransactionId").ToString(),
                TransactionTypeId = tt,
                Transaction = txName,
                TransactionStatus = status,
                TransactionStatusName = statusName,
                BookingNo = RowAccess.GetString(d, "BookingNo"),
                AirlinePNR = RowAccess.GetString(d, "AirlinePNR") ?? RowAccess.GetString(d, "PNR"),
                SupplierPNR = RowAccess.GetString(d, "SupplierPNR") ?? RowAccess.GetString(d, "PNR"),
                AirlineCode = RowAccess.GetString(d, "AirlineCode"),
                ApiId = RowAccess.GetIntOrNull(d, "APIId") ?? RowAccess.GetIntOrNull(d, "Api") ?? 0,
                PassengerName = RowAccess.GetString(d, "PassengerName"),
                FirstName = RowAccess.GetString(d, "FirstName"),
                LastName = RowAccess.GetString(d, "LastName"),
                Sector = RowAccess.GetString(d, "Sector"),
                StartPoint = RowAccess.GetString(d, "StartPoint"),
                EndPoint = RowAccess.GetString(d, "EndPoint"),
                DateOfBooking = RowAccess.GetDateTime(d, "DateOfBooking"),
                TripDate = RowAccess.GetDateTime(d, "TripDate") ?? RowAccess.GetDateTime(d, "TravelDate"),
                AgencyName = RowAccess.GetString(d, "AgencyName") ?? RowAccess.GetString(d, "Customer"),
                AgencyId = RowAccess.GetInt(d, "AgencyId"),
                IatabranchId = RowAccess.GetInt(d, "IatabranchId") != 0
                    ? RowAccess.GetInt(d, "IatabranchId")
                    : RowAccess.GetInt(d, "IATABranchId"),
                BookedBy = RowAccess.GetString(d, "BookedBy"),
                TicketedBy = RowAccess.GetString(d, "TicketedBy"),
                TotalAmount = RowAccess.GetDecimal(d, "TotalAmount"),
                ReleaseDate = releaseShown ?? RowAccess.GetString(d, "ReleaseDate")
            };
        }

        /// <summary>
        /// Maps type ids to display names for the ids listed; any other id, including 0, gives an
        /// empty string.
        /// </summary>
        private static string TransactionTypeName(int t) => t switch
        {
            1 => "Flight",
            3 => "Hotel",
            5 => "Flight+Hotel",
            9 => "Insurance",
            11 => "Car",
            12 => "Sports",
            13 => "Train",
            14 => "Transfers",
            15 => "Activity",
            25 => "Bus",
            _ => string.Empty
        };

        /// <summary>
        /// Builds the counts DTO one column at a time, each into a nullable integer. Several
        /// properties read a column spelled differently from the property, for example
        /// FlightQCCCount from FlightNotPushedforTicketing, FhAll from Fh_all and
        /// FlightAmendRequest from FlightAmentRequest, so the column keys must match the
        /// procedure's output exactly as written.
        /// </summary>
        private static DashboardTransactionCountsDTO Map(IDictionary<string, object> d) => new()
        {
            FlightAll = RowAccess.GetIntOrNull(d, "FlightAll"),
            FlightTicketed = RowAccess.GetIntOrNull(d, "FlightTicketed"),
            FlightBooked = RowAccess.GetIntOrNull(d, "FlightBooked"),
            // The legacy SP emits Flightpaymentdone (lowercase pd).
            FlightPaymentDone = RowAccess.GetIntOrNull(d, "Flightpaymentdone"),
            FlightFailed = RowAccess.GetIntOrNull(d, "FlightFailed"),
            FlightCancelled = RowAccess.GetIntOrNull(d, "FlightCancelled"),
            FlightRefunded = RowAccess.GetIntOrNull(d, "FlightRefunded"),
            FlightCancelRequest = RowAccess.GetIntOrNull(d, "FlightCancelRequest"),
            FlightAmend = RowAccess.GetIntOrNull(d, "FlightAmend"),
            FlightAmendRequest = RowAccess.GetIntOrNull(d, "FlightAmentRequest"),
            FlightVoid = RowAccess.GetIntOrNull(d, "FlightVoid"),
            FlightCashOnDelivery = RowAccess.GetIntOrNull(d, "FlightCashOnDelivery"),
            FlightVerified = RowAccess.GetIntOrNull(d, "FlightVerified"),
            FlightQCCCount = RowAccess.GetIntOrNull(d, "FlightNotPushedforTicketing"),
            TotalPassCount = RowAccess.GetIntOrNull(d, "TotalPassCount"),
            HotelAll = RowAccess.GetIntOrNull(d, "HotelAll"),
            HotelVouchered = RowAccess.GetIntOrNull(d, "HotelVouchered"),
            HotelBooked = RowAccess.GetIntOrNull(d, "HotelBooked"),
            // The legacy SP emits HotelPaymentInitaited.
            HotelPaymentInitiated = RowAccess.GetIntOrNull(d, "HotelPaymentInitaited"),
            HotelFailed = RowAccess.GetIntOrNull(d, "HotelFailed"),
            HotelCancelled = RowAccess.GetIntOrNull(d, "HotelCancelled"),
            HotelRefunded = RowAccess.GetIntOrNull(d, "HotelRefunded"),
            HotelAmend = RowAccess.GetIntOrNull(d, "HotelAmend"),
            // The legacy SP emits HotelAmentRequest.
            HotelAmendRequest = RowAccess.GetIntOrNull(d, "HotelAmentRequest"),
            FhAll = RowAccess.GetIntOrNull(d, "Fh_all"),
            FlightTicketedFh = RowAccess.GetIntOrNull(d, "FlightTicketed_FH"),
            FlightBookedFh = RowAccess.GetIntOrNull(d, "FlightBooked_FH"),
            FlightFailedFh = RowAccess.GetIntOrNull(d, "FlightFailed_FH"),
            FlightCancelledFh = RowAccess.GetIntOrNull(d, "FlightCancelled_FH"),
            HotelVoucheredFh = RowAccess.GetIntOrNull(d, "HotelVouchered_FH"),
            HotelBookedFh = RowAccess.GetIntOrNull(d, "HotelBooked_FH"),
            SportsAll = RowAccess.GetIntOrNull(d, "SportsAll"),
            SportsBooked = RowAccess.GetIntOrNull(d, "SportsBooked"),
            SportsFailed = RowAccess.GetIntOrNull(d, "SportsFailed"),
            SportsCancelled = RowAccess.GetIntOrNull(d, "SportsCancelled"),
            SportsRefunded = RowAccess.GetIntOrNull(d, "SportsRefunded"),
            TransfersAll = RowAccess.GetIntOrNull(d, "TransfersAll"),
            TransfersBooked = RowAccess.GetIntOrNull(d, "TransfersBooked"),
            TransfersFailed = RowAccess.GetIntOrNull(d, "TransfersFailed"),
            TransfersCancelled = RowAccess.GetIntOrNull(d, "TransfersCancelled"),
            TransfersRefunded = RowAccess.GetIntOrNull(d, "TransfersRefunded"),
            TransfersAmend = RowAccess.GetIntOrNull(d, "TransfersAmend"),
            InsuranceAll = RowAccess.GetIntOrNull(d, "InsuranceAll"),
            InsuranceBooked = RowAccess.GetIntOrNull(d, "InsuranceBooked"),
            InsuranceFailed = RowAccess.GetIntOrNull(d, "InsuranceFailed"),
            InsuranceCancelled = RowAccess.GetIntOrNull(d, "InsuranceCancelled"),
            InsuranceRefunded = RowAccess.GetIntOrNull(d, "InsuranceRefunded"),
            CarAll = RowAccess.GetIntOrNull(d, "CarAll"),
            CarBooked = RowAccess.GetIntOrNull(d, "CarBooked"),
            CarFailed = RowAccess.GetIntOrNull(d, "CarFailed"),
            CarCancelled = RowAccess.GetIntOrNull(d, "CarCancelled"),
            CarRefunded = RowAccess.GetIntOrNull(d, "CarRefunded"),
            ActivityAll = RowAccess.GetIntOrNull(d, "ActivityAll"),
            ActivityBooked = RowAccess.GetIntOrNull(d, "ActivityBooked"),
            ActivityFailed = RowAccess.GetIntOrNull(d, "ActivityFailed"),
            ActivityCancelled = RowAccess.GetIntOrNull(d, "ActivityCancelled"),
            ActivityRefunded = RowAccess.GetIntOrNull(d, "ActivityRefunded"),
            ActivityAmended = RowAccess.GetIntOrNull(d, "ActivityAmended"),
            TrainAll = RowAccess.GetIntOrNull(d, "TrainAll"),
            TrainTicketed = RowAccess.GetIntOrNull(d, "TrainTicketed"),
            TrainBooked = RowAccess.GetIntOrNull(d, "TrainBooked"),
            TrainFailed = RowAccess.GetIntOrNull(d, "TrainFailed"),
            TrainRefunded = RowAccess.GetIntOrNull(d, "TrainRefunded"),
            BusAll = RowAccess.GetIntOrNull(d, "BusAll"),
            BusBooked = RowAccess.GetIntOrNull(d, "BusBooked"),
            BusFailed = RowAccess.GetIntOrNull(d, "BusFailed"),
            BusCancelled = RowAccess.GetIntOrNull(d, "BusCancelled"),
            BusRefunded = RowAccess.GetIntOrNull(d, "BusRefunded"),
            PassAll = RowAccess.GetIntOrNull(d, "PassAll"),
            PassTicketed = RowAccess.GetIntOrNull(d, "PassTicketed"),
            PassBooked = RowAccess.GetIntOrNull(d, "PassBooked"),
            PassFailed = RowAccess.GetIntOrNull(d, "PassFailed"),
            PassRefunded = RowAccess.GetIntOrNull(d, "PassRefunded"),
            PackageBooked = RowAccess.GetIntOrNull(d, "PackageBooked"),
            PackageTicketed = RowAccess.GetIntOrNull(d, "PackageTicketed"),
            PackageFailed = RowAccess.GetIntOrNull(d, "PackageFailed"),
            PackageCancelRequest = RowAccess.GetIntOrNull(d, "PackageCancelRequest"),
            PackageRefunded = RowAccess.GetIntOrNull(d, "PackageRefunded"),
            OfflinePackageCount = RowAccess.GetIntOrNull(d, "OfflinePackageCount"),
            OfflineEnquiryCount = RowAccess.GetIntOrNull(d, "OfflineEnquiryCount"),
            PaidGuestCount = RowAccess.GetIntOrNull(d, "PaidGuestCount")
        };
    }
}
