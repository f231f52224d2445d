/*
 * Wraps four stored procedures for direct customer payment requests. Insert creates a record and
 * returns the scalar the procedure yields. UpdatePaymentUrl attaches a link to an existing id.
 * Delete passes an id to UpdateDirectPayments. List reads unpaid rows and maps at most 100 of
 * them. Each method opens its own connection from the injected factory and disposes it on exit, so
 * calls share only the factory and the logger. Any exception is logged as a warning and becomes 0
 * or an empty list, so callers cannot tell a failure from an empty result.
 */
using Dapper;
using Admin.DTO;
using Admin.Repository.Connection;
using Microsoft.Data.SqlClient;
using Microsoft.Extensions.Logging;

namespace Admin.Repository.GenerateDirectPayment;

public class GenerateDirectPaymentRepository : IGenerateDirectPaymentRepository
{
    private readonly IDbConnectionFactory _cf;
    private readonly ILogger<GenerateDirectPaymentRepository> _logger;
    public GenerateDirectPaymentRepository(IDbConnectionFactory cf, ILogger<GenerateDirectPaymentRepository> logger) { _cf = cf; _logger = logger; }

    /// <summary>
    /// Amount, currency and conversion rate come from the caller, not from req, and null strings
    /// are sent as empty strings. The result is the scalar the procedure returns, converted to int,
    /// or 0 when it returns nothing or throws.
    /// </summary>
    public async Task<int> Insert(GenerateDirectPaymentRequest req, string employeeName,
        double convertionRate, double amount, string currency)
    {
        try
        {
            using var con = _cf.Create();
            var p = new DynamicParameters();
            p.Add("@PaymentId", req.PaymentId, System.Data.DbType.Int32);
            p.Add("@CustomerName", req.CustomerName ?? string.Empty, System.Data.DbType.String);
            p.Add("@Email", req.Email ?? string.Empty, System.Data.DbType.String);
            p.Add("@PhoneNumber", req.Phone ?? string.Empty, System.Data.DbType.String);
            p.Add("@Amount", amount, System.Data.DbType.Double);
            p.Add("@Currency", currency ?? string.Empty, System.Data.DbType.String);
            p.Add("@ConvertionRate", convertionRate, System.Data.DbType.Double);
            p.Add("@ServiceType", req.ServiceType ?? string.Empty, System.Data.DbType.String);
            p.Add("@TransactionID", req.TransactionId ?? string.Empty, System.Data.DbType.String);
            p.Add("@Details", req.Details ?? string.Empty, System.Data.DbType.String);
            p.Add("@IsAmountVisible", true, System.Data.DbType.Boolean);
            // The language comes from the flag alone: IsArabic true sends "ar", and anything else
            // sends "en".
            p.Add("@Languages", req.IsArabic ? "ar" : "en", System.Data.DbType.String);
            p.Add("@EmployeeName", employeeName ?? string.Empty, System.Data.DbType.String);
            // The created and modified dates are local times taken by two separate DateTime.Now
            // reads, so they can differ slightly.
            p.Add("@CreatedDate", DateTime.Now, System.Data.DbType.DateTime);
            p.Add("@ModifiedDate", DateTime.Now, System.Data.DbType.DateTime);
            p.Add("@PurchasePrice", req.PurchasePrice, System.Data.DbType.Double);
            p.Add("@VenderName", req.VenderName ?? string.Empty, System.Data.DbType.String);
            p.Add("@TicketNo", req.TicketNo ?? string.Empty, System.Data.DbType.String);
            p.Add("@ExpiryTime", req.ExpiryTime, System.Data.DbType.Int32);
            // A record counts as filled only when the transaction id parses as a positive long:
            // "12345" gives true, while "0", "-5", "ABC" or null give false.
            var isFilled = !string.IsNullOrEmpty(req.TransactionId)
                && long.TryParse(req.TransactionId, out var txn)
                && txn > 0;
            p.Add("@IsFilled", isFilled, System.Data.DbType.Boolean);
            var v = await con.ExecuteScalarAsync<object?>("InsertDirectPaymentDetails", p, commandType: System.Data.CommandType.StoredProcedure);
            // Convert.ToInt32 also accepts decimal or long scalars. A value outside the int range
            // throws, is caught below, and yields 0.
            return v == null ? 0 : Convert.ToInt32(v);
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "InsertDirectPaymentDetails failed");
            return 0;
        }
    }

    public async Task<int> UpdatePaymentUrl(int paymentId, string paymentUrl)
    {
        // Non-positive ids and null or empty URLs are rejected before any connection opens,
        // returning 0 just as a failure does.
        if (paymentId <= 0 || string.IsNullOrEmpty(paymentUrl)) return 0;
        try
        {
            using var con = _cf.Create();
            var p = new DynamicParameters();
            p.Add("@PaymentId", paymentId, System.Data.DbType.Int32);
            p.Add("@PaymentUrl", paymentUrl, System.Data.DbType.String);
            var v = await con.ExecuteScalarAsync<object?>("UpdateDirectPaymentUrl", p, commandType: System.Data.CommandType.StoredProcedure);
            return v == null ? 0 : Convert.ToInt32(v);
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "UpdateDirectPaymentUrl failed for {PaymentId}", paymentId);
            return 0;
        }
    }

    public async Task<int> Delete(int paymentId)
    {
        if (paymentId <= 0) return 0;
        try
        {
            using var con = _cf.Create();
            var p = new DynamicParameters();
            p.Add("@PaymentID", paymentId, System.Data.DbType.Int32);
            // Returns the affected-row count that ExecuteAsync reports for UpdateDirectPayments,
            // or 0 after an invalid id or an exception.
            return await con.ExecuteAsync("UpdateDirectPayments", p, commandType: System.Data.CommandType.StoredProcedure);
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "UpdateDirectPayments (delete) failed for {PaymentId}", paymentId);
            return 0;
        }
    }

    public async Task<List<DirectPaymentListItem>> List()
    {
        try
        {
            using var con = _cf.Create();
            var p = new DynamicParameters();
            p.Add("@CustomerName", null, System.Data.DbType.String);
            p.Add("@EmployeeName", null, System.Data.DbType.String);
            p.Add("@Email", null, System.Data.DbType.String);
            p.Add("@FromDate", null, System.Data.DbType.DateTime);
            p.Add("@ToDate", null, System.Data.DbType.DateTime);
            // Name, email and date filters are sent as null, so the only filter value supplied is
            // IsPaid = false.
            p.Add("@IsPaid", false, System.Data.DbType.Boolean);
            var raw = await con.QueryAsync("SelectAllDirectPayments", p, commandType: System.Data.CommandType.StoredProcedure);
            // ToList buffers the whole result before Take(100) keeps the first 100 rows in the
            // procedure's order. Each Dapper dynamic row is cast to its dictionary form so Map can
            // read columns by name.
            return raw.Cast<IDictionary<string, object?>>().ToList().Take(100).Select(Map).ToList();
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "SelectAllDirectPayments failed");
            return new List<DirectPaymentListItem>();
        }
    }

    /// <summary>
    /// Reads each column by name through RowAccess, passing false as the fallback for IsFilled.
    /// </summary>
    private static DirectPaymentListItem Map(IDictionary<string, object?> d) => new()
    {
        PaymentId = RowAccess.GetInt(d, "PaymentId"),
        CustomerName = RowAccess.GetString(d, "CustomerName"),
        Email = RowAccess.GetString(d, "Email"),
        PhoneNumber = RowAccess.GetString(d, "PhoneNumber"),
        Amount = RowAccess.GetDouble(d, "Amount"),
        Currency = RowAccess.GetString(d, "Currency"),
        ServiceType = RowAccess.GetString(d, "ServiceType"),
        TransactionID = RowAccess.GetString(d, "TransactionID"),
        PaymentUrl = RowAccess.GetString(d, "PaymentUrl"),
        EmployeeName = RowAccess.GetString(d, "EmployeeName"),
        CreatedDate = RowAccess.GetDateTime(d, "CreatedDate"),
        IsFilled = RowAccess.GetBoolOr(d, "IsFilled", false)
    };
}
