/*
 * Reads offline activity bookings from a shared transaction-queue report and writes activity
 * booking headers, both through stored procedures on a connection taken from the injected factory
 * for each call. ListOfflineBookings builds the report filters, runs the procedure and turns each
 * dynamic row into an OfflineBookingListRow through Map. SaveHeader sends the request fields plus
 * audit values and returns the scalar the procedure selects. Both methods catch every exception,
 * log it as a warning and return an empty list or zero instead of throwing.
 */
using System.Data;
using Admin.DTO;
using Admin.Repository.Connection;
using Dapper;
using Microsoft.Extensions.Logging;

namespace Admin.Repository.OfflineActivityBooking;

/// <summary>
/// Offline activity (B2C) booking repository.
///
/// LIST: SelectOfflineTransactionQueueReport with @TransactionType = 5.
///
/// INSERT: InsertActivityBookingDetail — 24 parameters.
/// </summary>
public class OfflineActivityBookingRepository : IOfflineActivityBookingRepository
{
    /// <summary>
    /// Gives a new connection on each call, and every method disposes its own connection with a
    /// using declaration, so no connection is shared between calls.
    /// </summary>
    private readonly IDbConnectionFactory _cf;
    private readonly ILogger<OfflineActivityBookingRepository> _logger;

    public OfflineActivityBookingRepository(IDbConnectionFactory cf, ILogger<OfflineActivityBookingRepository> logger)
    { _cf = cf; _logger = logger; }

    /// <summary>
    /// Returns one item per report row. A failure anywhere (connection, procedure or mapping)
    /// yields an empty list, so callers cannot tell an error from a range with no bookings.
    /// </summary>
    public async Task<List<OfflineBookingListRow>> ListOfflineBookings(
        DateTime fromDate, DateTime toDate, string? employee, int iataBranchId, int agencyId)
    {
        try
        {
            using var c = _cf.Create();
            var p = new DynamicParameters();
            p.Add("@FromDate",      fromDate,                                          DbType.DateTime);
            p.Add("@EndDate",       toDate,                                            DbType.DateTime);
            // A null, empty or whitespace employee is sent as the literal "All". For example "  "
            // becomes "All", while a typed name is passed through unchanged.
            p.Add("@Employee",      string.IsNullOrWhiteSpace(employee) ? "All" : employee, DbType.String);
            p.Add("@IATABranchId",  iataBranchId,                                      DbType.Int32);
            // This value is fixed rather than taken from the caller, so this method only ever asks
            // the shared report for this one transaction type.
            p.Add("@TransactionType", 5,                                               DbType.Int32);
            p.Add("@AgencyId",      agencyId,                                          DbType.Int32);

            var rows = await c.QueryAsync("SelectOfflineTransactionQueueReport", p, commandType: CommandType.StoredProcedure);
            // Dapper's non-generic QueryAsync yields dynamic rows that also implement
            // IDictionary<string, object>, so the cast lets Map read columns by name. The mapped
            // list is fully built before the connection is disposed.
            return rows.Cast<IDictionary<string, object?>>().ToList().Select(Map).ToList();
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "SelectOfflineTransactionQueueReport (Activity) failed");
            return new List<OfflineBookingListRow>();
        }
    }

    /// <summary>
    /// Returns the scalar the procedure selects, or 0 when it selects nothing or any step throws. 0
    /// is therefore the only failure signal the caller receives.
    /// </summary>
    public async Task<long> SaveHeader(OfflineActivityBookingSaveRequest req, string? modifiedBy)
    {
        try
        {
            using var conn = _cf.Create();
            var p = new DynamicParameters();
            p.Add("@ActivityBookingId",    req.ActivityBookingId,           DbType.Int64);
            p.Add("@ActivityId",           req.ActivityId,                  DbType.Int64);
            // A null text field is sent as an empty string rather than database NULL, here and for
            // every string parameter below except the ones from the request that have no fallback.
            p.Add("@ActivityName",         req.ActivityName ?? string.Empty, DbType.String);
            p.Add("@SupplierReference",    req.SupplierReference ?? string.Empty, DbType.String);
            p.Add("@ConfirmationNumber",   req.ConfirmationNumber ?? string.Empty, DbType.String);
            p.Add("@ActivityDate",         req.ActivityDate,                DbType.DateTime);
            p.Add("@City",                 req.City ?? string.Empty,        DbType.String);
            p.Add("@NoOfAdult",            req.NoOfAdult,                   DbType.Int32);
            p.Add("@NoOfChild",            req.NoOfChild,                   DbType.Int32);
            p.Add("@NoOfInfant",           req.NoOfInfant,                  DbType.Int32);
            p.Add("@AdultPrice",           req.AdultPrice,                  DbType.Decimal);
            p.Add("@ChildPrice",           req.ChildPrice,                  DbType.Decimal);
            p.Add("@TotalAmount",          req.TotalAmount,                 DbType.Decimal);
            p.Add("@CurrencyCode",         req.CurrencyCode ?? string.Empty, DbType.String);
            p.Add("@BookingStatus",        req.BookingStatus,               DbType.Int32);
            p.Add("@ApiId",                req.ApiId,                       DbType.Int32);
            p.Add("@CustomerCode",         req.CustomerCode ?? string.Empty, DbType.String);
            p.Add("@CustomerName",         req.CustomerName ?? string.Empty, DbType.String);
            p.Add("@CustomerEmail",        req.CustomerEmail ?? string.Empty, DbType.String);
            p.Add("@CustomerPhone",        req.CustomerPhone ?? string.Empty, DbType.String);
            p.Add("@Remarks",              req.Remarks ?? string.Empty,     DbType.String);
            p.Add("@ModifiedBy",           modifiedBy ?? string.Empty,      DbType.String);
            // Stamped from the server's local clock at call time, not taken from the request.
            p.Add("@ModifiedDate",         DateTime.Now,                    DbType.DateTime);
            // Always true, so every header saved through this method is marked as an offline
            // entry.
            p.Add("@IsOfflineEntry",       true,                            DbType.Boolean);

            var id = await conn.ExecuteScalarAsync<long?>(
                "InsertActivityBookingDetail", p, commandType: CommandType.StoredProcedure);
            // A null scalar (no row, or a NULL first column) maps to 0, the same value returned on
            // failure.
            return id ?? 0;
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "InsertActivityBookingDetail failed for ActivityBookingId={Id}", req.ActivityBookingId);
            return 0;
        }
    }

    /// <summary>
    /// Maps one report row by column name. The names must match the procedure's result set exactly,
    /// including the space in "Booking No" and the casing of "APIId". Fare, Tax, Charges, Discount
    /// and Total are read as decimals, while TotalAmount and Date are read as strings.
    /// </summary>
    private static OfflineBookingListRow Map(IDictionary<string, object?> d) => new()
    {
        TransactionType         = RowAccess.GetString(d, "TransactionType"),
        TransactionId           = RowAccess.GetLong(d, "TransactionId"),
        UserTransactionId       = RowAccess.GetString(d, "UserTransactionId"),
        BookingNo               = RowAccess.GetLong(d, "Booking No"),
        Types                   = RowAccess.GetString(d, "Types"),
        ApiId                   = RowAccess.GetInt(d, "APIId"),
        BookingStatus           = RowAccess.GetInt(d, "BookingStatus"),
        TransactionName         = RowAccess.GetString(d, "TransactionName"),
        TransactionNameStatus   = RowAccess.GetString(d, "TransactionNameStatus"),
        Employee                = RowAccess.GetString(d, "Employee"),
        Customer                = RowAccess.GetString(d, "Customer"),
        Date                    = RowAccess.GetString(d, "Date"),
        Fare                    = RowAccess.GetDecimal(d, "Fare"),
        Tax                     = RowAccess.GetDecimal(d, "Tax"),
        Charges                 = RowAccess.GetDecimal(d, "Charges"),
        Discount                = RowAccess.GetDecimal(d, "Discount"),
        Total                   = RowAccess.GetDecimal(d, "Total"),
        TransactionDate         = RowAccess.GetDateTime(d, "TransactionDate"),
        TransactionTypeDetailId = RowAccess.GetLong(d, "TransactionTypeDetailId"),
        TransactionTypeId       = RowAccess.GetInt(d, "TransactionTypeId"),
        AgencyId                = RowAccess.GetInt(d, "AgencyId"),
        TotalAmount             = RowAccess.GetString(d, "TotalAmount"),
        User                    = RowAccess.GetString(d, "User"),
        ConfirmationNumber      = RowAccess.GetString(d, "ConfirmationNumber"),
        AgencyName              = RowAccess.GetString(d, "AgencyName"),
        UserProviderName        = RowAccess.GetString(d, "UserProviderName"),
        UserProviderCode        = RowAccess.GetString(d, "UserProviderCode"),
    };
}
