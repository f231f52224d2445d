/*
 * Reads and writes offline holiday-package bookings through stored procedures, each call opening
 * its own connection from the injected factory. Listing sends date range, employee, branch and
 * agency filters to a shared transaction-queue report, then turns each dynamic result row into an
 * OfflineBookingListRow via Map. Saving passes every header field of a request to an insert
 * procedure and returns the id it yields. Both methods catch every exception, log a warning and
 * return an empty list or 0 instead of throwing, so callers see failure only through those values.
 */
using System.Data;
using Admin.DTO;
using Admin.Repository.Connection;
using Dapper;
using Microsoft.Extensions.Logging;

namespace Admin.Repository.OfflinePackageBooking;

public class OfflinePackageBookingRepository : IOfflinePackageBookingRepository
{
    /// <summary>
    /// Each method takes a fresh connection from this factory and disposes it through the using
    /// declaration when the method exits, so no connection is shared between calls.
    /// </summary>
    private readonly IDbConnectionFactory _cf;
    private readonly ILogger<OfflinePackageBookingRepository> _logger;
    public OfflinePackageBookingRepository(IDbConnectionFactory cf, ILogger<OfflinePackageBookingRepository> logger)
    {
        _cf = cf;
        _logger = logger;
    }

    /// <summary>
    /// An empty list comes back both when the report has no rows and when the call fails, so
    /// callers cannot tell the two apart.
    /// </summary>
    public async Task<List<OfflineBookingListRow>> ListOfflineBookings(
        DateTime fromDate, DateTime toDate, string employee, int iataBranchId, int agencyId)
    {
        try
        {
            using var c = _cf.Create();
            var p = new DynamicParameters();
            p.Add("@FromDate", fromDate, DbType.DateTime);
            p.Add("@EndDate", toDate, DbType.DateTime);
            // Null, empty or whitespace-only employee values are sent as "All", so a blank filter
            // such as "  " becomes "All".
            p.Add("@Employee", string.IsNullOrWhiteSpace(employee) ? "All" : employee, DbType.String);
            p.Add("@IATABranchId", iataBranchId, DbType.Int32);
            // The transaction type is fixed here rather than taken from the caller, so this shared
            // report always runs with the same type value.
            p.Add("@TransactionType", 8, DbType.Int32);
            p.Add("@AgencyId", agencyId, DbType.Int32);

            // Dapper's untyped query yields dynamic rows; casting each to a dictionary lets Map
            // read columns by their exact names, including "Booking No" with its space.
            var rows = (await c.QueryAsync("SelectOfflineTransactionQueueReport", p,
                commandType: CommandType.StoredProcedure))
                .Cast<IDictionary<string, object>>().ToList();
            // Map is called once per row, and every field is read through a RowAccess helper keyed
            // by the report's column name.
            return rows.Select(Map).ToList();
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "SelectOfflineTransactionQueueReport (Package) failed");
            return new List<OfflineBookingListRow>();
        }
    }

    /// <summary>
    /// Returns the id produced by the insert procedure, or 0 when it yields nothing or the call
    /// fails; modifiedBy is supplied by the caller, not taken from the request.
    /// </summary>
    public async Task<long> SaveHeader(OfflinePackageBookingSaveRequest req, string modifiedBy)
    {
        try
        {
            using var c = _cf.Create();
            var p = new DynamicParameters();
            p.Add("@PackageBookingId", req.PackageBookingId, DbType.Int64);
            p.Add("@PackageId", req.PackageId, DbType.Int64);
            // Null text fields in the request are sent as empty strings, never as database nulls.
            p.Add("@PackageName", req.PackageName ?? string.Empty, DbType.String);
            p.Add("@Destination", req.Destination ?? string.Empty, DbType.String);
            p.Add("@SupplierReference", req.SupplierReference ?? string.Empty, DbType.String);
            p.Add("@ConfirmationNumber", req.ConfirmationNumber ?? string.Empty, DbType.String);
            p.Add("@StartDate", req.StartDate, DbType.DateTime);
            p.Add("@EndDate", req.EndDate, DbType.DateTime);
            p.Add("@NoOfNights", req.NoOfNights, DbType.Int32);
            p.Add("@NoOfAdult", req.NoOfAdult, DbType.Int32);
            p.Add("@NoOfChild", req.NoOfChild, DbType.Int32);
            p.Add("@NoOfInfant", req.NoOfInfant, DbType.Int32);
            p.Add("@PackagePrice", req.PackagePrice, DbType.Decimal);
            p.Add("@Extras", req.Extras, DbType.Decimal);
            p.Add("@TotalAmount", req.TotalAmount, DbType.Decimal);
            p.Add("@CurrencyCode", req.CurrencyCode ?? string.Empty, DbType.String);
            p.Add("@BookingStatus", req.BookingStatus, DbType.Int32);
            p.Add("@ApiId", req.ApiId, DbType.Int32);
            p.Add("@CustomerCode", req.CustomerCode ?? string.Empty, DbType.String);
            p.Add("@CustomerName", req.CustomerName ?? string.Empty, DbType.String);
            p.Add("@CustomerEmail", req.CustomerEmail ?? string.Empty, DbType.String);
            p.Add("@CustomerPhone", req.CustomerPhone ?? string.Empty, DbType.String);
            p.Add("@Remarks", req.Remarks ?? string.Empty, DbType.String);
            p.Add("@ModifiedBy", modifiedBy ?? string.Empty, DbType.String);
            // The modification time is taken from the server's local clock at save time, not from
            // the request.
            p.Add("@ModifiedDate", DateTime.Now, DbType.DateTime);
            // Every header saved through this method is flagged as an offline entry.
            p.Add("@IsOfflineEntry", true, DbType.Boolean);

            // ExecuteScalarAsync reads the first column of the first row returned; with no row or
            // a null value it gives null, which the next line turns into 0.
            var id = await c.ExecuteScalarAsync<long?>("InsertPackageBookingDetail", p,
                commandType: CommandType.StoredProcedure);
            return id ?? 0;
        }
        catch (Exception ex)
        {
            // The booking id from the request is logged so the failed save can be matched to the
            // booking it was for.
            _logger.LogWarning(ex, "InsertPackageBookingDetail failed for PackageBookingId={Id}", req.PackageBookingId);
            return 0;
        }
    }

    // ----- Row mapping -----
    private static OfflineBookingListRow Map(IDictionary<string, object?> d) => new()
    {
        TransactionType = RowAccess.GetString(d, "TransactionType"),
        TransactionId = RowAccess.GetLong(d, "TransactionId"),
        UserTransactionId = RowAccess.GetString(d, "UserTransactionId"),
        BookingNo = RowAccess.GetLong(d, "Booking No"),
        Types = RowAccess.GetString(d, "Types"),
        ApiId = RowAccess.GetInt(d, "APIId"),
        BookingStatus = RowAccess.GetInt(d, "BookingStatus"),
        TransactionName = RowAccess.GetString(d, "TransactionName"),
        TransactionNameStatus = RowAccess.GetString(d, "TransactionNameStatus"),
        Employee = RowAccess.GetString(d, "Employee"),
        Customer = RowAccess.GetString(d, "Customer"),
        Date = RowAccess.GetString(d, "Date"),
        Fare = RowAccess.GetDecimal(d, "Fare"),
        Tax = RowAccess.GetDecimal(d, "Tax"),
        Charges = RowAccess.GetDecimal(d, "Charges"),
        Discount = RowAccess.GetDecimal(d, "Discount"),
        Total = RowAccess.GetDecimal(d, "Total"),
        TransactionDate = RowAccess.GetDateTime(d, "TransactionDate"),
        TransactionTypeDetailId = RowAccess.GetLong(d, "TransactionTypeDetailId"),
        TransactionTypeId = RowAccess.GetInt(d, "TransactionTypeId"),
        AgencyId = RowAccess.GetInt(d, "AgencyId"),
        TotalAmount = RowAccess.GetString(d, "TotalAmount"),
        User = RowAccess.GetString(d, "User"),
        ConfirmationNumber = RowAccess.GetString(d, "ConfirmationNumber"),
        AgencyName = RowAccess.GetString(d, "AgencyName"),
        UserProviderName = RowAccess.GetString(d, "UserProviderName"),
        UserProviderCode = RowAccess.GetString(d, "UserProviderCode"),
    };
}
