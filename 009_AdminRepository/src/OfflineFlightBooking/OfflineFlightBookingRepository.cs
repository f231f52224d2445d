/*
 * Lists and saves manually entered flight bookings through SQL Server stored procedures called
 * with Dapper. Each public method opens its own connection from the injected factory, builds a
 * DynamicParameters set and calls one or more procedures, so no state is shared between calls
 * apart from the factory and the logger. SaveHeader returns the id that its procedure selects
 * back, while the passenger and itinerary methods take a booking id on their requests. Passengers
 * all point to one contact row created first, and each itinerary segment writes a main row and
 * then a detail row keyed by that main row's id. Every exception is caught, logged as a warning
 * and turned into an empty list or zero.
 */
using System.Data;
using System.Globalization;
using System.Linq;
using Admin.DataTypes.DataKinds;
using Admin.DTO;
using Admin.Repository.Connection;
using Dapper;
using Microsoft.Extensions.Logging;

namespace Admin.Repository.OfflineFlightBooking;

/// <summary>
/// Offline Flight booking repository. Centralises all DB calls for the Offline
/// Flight module so the Handler stays DB-agnostic. Failures are logged and
/// reported as an empty list or a zero result.
/// </summary>
public class OfflineFlightBookingRepository : IOfflineFlightBookingRepository
{
    private readonly IDbConnectionFactory _cf;
    private readonly ILogger<OfflineFlightBookingRepository> _logger;

    public OfflineFlightBookingRepository(IDbConnectionFactory cf, ILogger<OfflineFlightBookingRepository> logger)
    {
        _cf = cf;
        _logger = logger;
    }

    /// <summary>
    /// Returns the flight rows of the offline transaction queue for the date range, branch and
    /// agency. Any failure, including one inside the row mapper, yields an empty list, so callers
    /// see the same result for an error as for a range with no bookings.
    /// </summary>
    public async Task<List<OfflineBookingListRow>> ListOfflineBookings(DateTime fromDate, DateTime toDate,
        string employee, int iataBranchId, int agencyId)
    {
        try
        {
            using var c = _cf.Create();
            var p = new DynamicParameters();
            p.Add("@FromDate", fromDate, DbType.DateTime);
            p.Add("@EndDate", toDate, DbType.DateTime);
            // A null, empty or whitespace-only employee is sent as the literal "All", so "" and "
            // " both become "All"; any other value is passed unchanged, without trimming.
            p.Add("@Employee", string.IsNullOrWhiteSpace(employee) ? "All" : employee, DbType.String);
            p.Add("@IATABranchId", iataBranchId, DbType.Int32);
            p.Add("@TransactionType", (int)TransactionType.Flight, DbType.Int32);
            p.Add("@AgencyId", agencyId, DbType.Int32);

            var rows = await c.QueryAsync("SelectOfflineTransactionQueueReport", p, commandType: CommandType.StoredProcedure);
            // Dapper's non-generic QueryAsync returns dynamic rows that implement
            // IDictionary<string, object>, so each row is cast and handed to the mapper as a
            // column-name-to-value dictionary.
            return rows.Cast<IDictionary<string, object>>().ToList().Select(OfflineBookingRowMapper.Map).ToList();
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "SelectOfflineTransactionQueueReport (Flight) failed");
            return new List<OfflineBookingListRow>();
        }
    }

    /// <summary>
    /// Returns the scalar that InsertFlightBookingDetail selects back, or 0 when it returns no
    /// value or anything throws; the request's FlightBookingId is passed as given.
    /// </summary>
    public async Task<long> SaveHeader(OfflineFlightBookingSaveRequest req, string modifiedBy)
    {
        try
        {
            using var c = _cf.Create();
            var p = new DynamicParameters();
            p.Add("@FlightBookingId", req.FlightBookingId, DbType.Int64);
            p.Add("@IsDomestic", req.IsDomestic, DbType.Boolean);
            // Null request strings are sent as empty strings rather than database nulls, so a
            // missing PNR reaches the procedure as ''.
            p.Add("@SupplierPNR", req.SupplierPNR ?? string.Empty, DbType.String);
            p.Add("@AirlinePNR", req.AirlinePNR ?? string.Empty, DbType.String);
            // Fields that manual entry does not capture are sent as explicit nulls or fixed
            // values, such as PaymentDetailId 0, IsCombinedFare 1 and MetaType 0.
            p.Add("@DealCode", null, DbType.String);
            p.Add("@Tourcode", null, DbType.String);
            p.Add("@BookingStatus", req.BookingStatus, DbType.Int32);
            p.Add("@Remarks", req.Remarks ?? string.Empty, DbType.String);
            p.Add("@ModifiedBy", modifiedBy ?? string.Empty, DbType.String);
            // ModifiedDate is the server's local clock at the moment of the call, not UTC.
            p.Add("@ModifiedDate", DateTime.Now, DbType.DateTime);
            p.Add("@ModifiedRemark", null, DbType.String);
            p.Add("@BookingType", req.BookingType, DbType.Int32);
            p.Add("@StartPoint", req.StartPoint ?? string.Empty, DbType.String);
            p.Add("@EndPoint", req.EndPoint ?? string.Empty, DbType.String);
            p.Add("@TripDate", req.TripDate, DbType.DateTime);
            p.Add("@PaymentDetailId", 0L, DbType.Int64);
            p.Add("@IsCombinedFare", 1, DbType.Int32);
            p.Add("@OperatingVender", req.OperatingVender ?? string.Empty, DbType.String);
            p.Add("@HapID", req.HapId, DbType.Int32);
            p.Add("@Rules", null, DbType.String);
            p.Add("@AccountCode", null, DbType.String);
            p.Add("@ValueCode", null, DbType.String);
            p.Add("@IsCod", null, DbType.String);
            p.Add("@LastTicketDate", null, DbType.String);
            p.Add("@IsMetaFlight", null, DbType.Boolean);
            p.Add("@MetaType", 0, DbType.Int32);
            p.Add("@AirpRicingInfoRef", null, DbType.String);
            p.Add("@AirResLocatorCode", null, DbType.String);
            p.Add("@AirUniversalRecord", null, DbType.String);
            // Every header saved here is marked as an offline entry.
            p.Add("@IsOfflineEntry", true, DbType.Boolean);
            p.Add("@CustomerCode", req.CustomerCode ?? string.Empty, DbType.String);
            p.Add("@ApiId", req.ApiId, DbType.Int32);
            p.Add("@UserProvider", null, DbType.String);
            p.Add("@UserProviderCode", null, DbType.String);
            p.Add("@ApiTicketLastDate", null, DbType.DateTime);
            p.Add("@TicketLastDate", null, DbType.DateTime);
            p.Add("@PaymentLastDate", null, DbType.DateTime);

            var ret = await c.ExecuteScalarAsync<long?>(
                "InsertFlightBookingDetail", p, commandType: CommandType.StoredProcedure);
            // ExecuteScalarAsync reads the first column of the first row; when the procedure
            // selects nothing, the null becomes 0.
            return ret ?? 0;
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "InsertFlightBookingDetail failed for FlightBookingId={FlightBookingId}", req.FlightBookingId);
            return 0;
        }
    }

    public async Task<int> SavePassengers(OfflineBookingPassengersSaveRequest req)
    {
        try
        {
            using var c = _cf.Create();
            if (c.State != ConnectionState.Open) c.Open();
            using var tx = c.BeginTransaction();

            var contactParams = new DynamicParameters();
            contactParams.Add("@ContactId", 0L, DbType.Int64);
            contactParams.Add("@Address", null, DbType.String);
            contactParams.Add("@City", null, DbType.String);
            contactParams.Add("@State", null, DbType.String);
            contactParams.Add("@Country", null, DbType.String);
            contactParams.Add("@Zipcode", null, DbType.String);
            // Tags the contact with the booking id; for example, BookingId 42 gives
            // "OFF-FLIGHT-42".
            contactParams.Add("@BookingReferredBy", $"OFF-FLIGHT-{req.BookingId}", DbType.String);
            var lead = req.Passengers.FirstOrDefault();
            // The first passenger is taken as lead. A null name part concatenates as empty, so
            // FirstName "Ann" with LastName null gives "Ann " and then "Ann" after Trim. With no
            // passengers the booking name is null.
            contactParams.Add("@bookingName", lead == null ? null : (lead.FirstName + " " + lead.LastName).Trim(), DbType.String);
            contactParams.Add("@bookingPhone", req.LeadPhone ?? string.Empty, DbType.String);
            contactParams.Add("@bookingPhoneCode", req.LeadPhoneCode ?? string.Empty, DbType.String);
            contactParams.Add("@bookingEmail", req.LeadEmail ?? string.Empty, DbType.String);

            var contactId = await c.ExecuteScalarAsync<long?>(
                "InsertPassengerContactDetails", contactParams, transaction: tx, commandType: CommandType.StoredProcedure);
            // Without a positive contact id no passenger is written and the method reports 0.
            if (contactId == null || contactId.Value <= 0) return 0;

            int inserted = 0;
            // isLead is true only for the first loop pass, so only the first passenger is flagged
            // as lead and given the lead phone. Every passenger shares the lead email and phone
            // code.
            bool isLead = true;
            foreach (var pax in req.Passengers)
            {
                var p = new DynamicParameters();
                p.Add("@Email", req.LeadEmail ?? string.Empty, DbType.String);
                p.Add("@Title", pax.Title ?? string.Empty, DbType.String);
                p.Add("@FirstName", pax.FirstName ?? string.Empty, DbType.String);
                p.Add("@LastName", pax.LastName ?? string.Empty, DbType.String);
                // A missing date of birth or passport expiry is sent as DBNull rather than a
                // default date.
                p.Add("@DateOfBirth", pax.DateOfBirth.HasValue ? pax.DateOfBirth.Value : DBNull.Value, DbType.DateTime);
                p.Add("@PassengerType", pax.PassengerType.ToString(), DbType.String);
                p.Add("@PassportNumber", pax.PassportNumber ?? string.Empty, DbType.String);
                p.Add("@PassportExpiryDate", pax.PassportExpiryDate.HasValue ? pax.PassportExpiryDate.Value : DBNull.Value, DbType.DateTime);
                p.Add("@Citizenship", pax.Citizenship ?? string.Empty, DbType.String);
                // The contact id is narrowed to Int32 for this procedure's parameter.
                p.Add("@ContactId", (int)contactId.Value, DbType.Int32);
                p.Add("@CountryCode", req.LeadPhoneCode ?? string.Empty, DbType.String);
                p.Add("@MobileNumber", isLead ? (req.LeadPhone ?? string.Empty) : string.Empty, DbType.String);
                p.Add("@LeadPassenger", isLead, DbType.Boolean);

                var ret = await c.ExecuteScalarAsync<long?>(
                    "InsertPassengerDetails", p, transaction: tx, commandType: CommandType.StoredProcedure);
                // Only passengers whose insert returns a positive id are counted. The loop
                // continues past others, so the result can be less than the passenger count.
                if (ret != null && ret.Value > 0) inserted++;
                isLead = false;
            }
            tx.Commit();
            return inserted;
        }
        catch (Exception ex)
        {
            // An exception partway through returns 0, and the contact and earlier passengers
            // already written are rolled back with the transaction.
            _logger.LogWarning(ex, "SavePassengers (Offline Flight) failed for BookingId={BookingId}", req.BookingId);
            return 0;
        }
    }

    /// <summary>
    /// Writes two rows per segment and returns how many segments got a main row. An empty segment
    /// list returns 0 without touching the database.
    /// </summary>
    public async Task<int> SaveItinerary(OfflineFlightItinerarySaveRequest req)
    {
        try
        {
            using var c = _cf.Create();
            int inserted = 0;
            foreach (var s in req.Segments)
            {
                var p = new DynamicParameters();
                // The booking id from the request becomes OfflineFlightMainID on the main row.
                p.Add("@OfflineFlightMainID", req.FlightBookingId, DbType.Int64);
                p.Add("@FlightCode", s.FlightCode ?? string.Empty, DbType.String);
                p.Add("@FlightNumber", s.FlightNumber ?? string.Empty, DbType.String);
                p.Add("@StartPoint", s.StartPoint ?? string.Empty, DbType.String);
                p.Add("@EndPoint", s.EndPoint ?? string.Empty, DbType.String);
                p.Add("@StartDate", s.StartDate, DbType.DateTime);
                p.Add("@EndDate", s.EndDate, DbType.DateTime);
                // Times go to the main procedure as decimals, while the details call below sends
                // the same values as strings.
                p.Add("@DepartureTime", s.DepartureTime, DbType.Decimal);
                p.Add("@ArrivalTime", s.ArrivalTime, DbType.Decimal);
                p.Add("@DepartureTerminal", s.DepartureTerminal, DbType.Int32);
                p.Add("@ArrivalTerminal", s.ArrivalTerminal, DbType.Int32);
                p.Add("@FlightClass", s.FlightClass ?? string.Empty, DbType.String);
                p.Add("@BaggageInfo", s.BaggageInfo ?? string.Empty, DbType.String);
                // Fare rules are always sent empty, on both the main and the detail row.
                p.Add("@FareRules", string.Empty, DbType.String);
                p.Add("@MealsInfo", s.MealsInfo ?? string.Empty, DbType.String);

                var ret = await c.ExecuteScalarAsync<long?>(
                    "InsertOfflineFlightItenaryMain", p, commandType: CommandType.StoredProcedure);
                long mainId = ret ?? 0;
                if (mainId > 0)
                {
                    var details = new DynamicParameters();
                    // The detail row is keyed by the id the main insert returned, not by the
                    // booking id.
                    details.Add("@OfflineFlightMainID", mainId, DbType.Int64);
                    details.Add("@FlightCode", s.FlightCode ?? string.Empty, DbType.String);
                    details.Add("@FlightNumber", s.FlightNumber ?? string.Empty, DbType.String);
                    details.Add("@StartPoint", s.StartPoint ?? string.Empty, DbType.String);
                    details.Add("@EndPoint", s.EndPoint ?? string.Empty, DbType.String);
                    // The "0" format rounds to a whole number with no decimal places, so 1430.6
                    // becomes "1431" and 930 stays "930". The invariant culture keeps the output
                    // free of culture-specific separators.
                    details.Add("@DepartureTime", s.DepartureTime.ToString("0", CultureInfo.InvariantCulture), DbType.String);
                    details.Add("@ArrivalTime", s.ArrivalTime.ToString("0", CultureInfo.InvariantCulture), DbType.String);
                    details.Add("@DepartureTerminal", s.DepartureTerminal.ToString(CultureInfo.InvariantCulture), DbType.String);
                    details.Add("@ArrivalTerminal", s.ArrivalTerminal.ToString(CultureInfo.InvariantCulture), DbType.String);
                    details.Add("@FlightClass", s.FlightClass ?? string.Empty, DbType.String);
                    details.Add("@BaggageInfo", s.BaggageInfo ?? string.Empty, DbType.String);
                    details.Add("@FareRules", string.Empty, DbType.String);
                    details.Add("@MealsInfo", s.MealsInfo ?? string.Empty, DbType.String);
                    await c.ExecuteScalarAsync<long?>(
                        "InsertOfflineFlightItenaryDetails", details, commandType: CommandType.StoredProcedure);
                    // A segment counts once its main id is positive and the details call returns
                    // without throwing; the details call's own return value is not read.
                    inserted++;
                }
            }
            return inserted;
        }
        catch (Exception ex)
        {
            // As with passengers, an exception partway through returns 0 even when earlier
            // segments were already written.
            _logger.LogWarning(ex, "SaveItinerary (Offline Flight) failed for FlightBookingId={Id}", req.FlightBookingId);
            return 0;
        }
    }
}
