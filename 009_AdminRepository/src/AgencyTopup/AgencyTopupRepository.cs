/*
 * Records agency bank-transfer top-ups and their approval decisions through one stored procedure,
 * and reads them back as list items through two query procedures. Every public method opens its
 * own connection from the factory and disposes it when the method ends. Any exception becomes a
 * logged warning plus a neutral result (0, an empty list or null), so callers cannot tell a
 * failure from an empty outcome. Save and Approve both build their arguments with BuildParams, and
 * List and GetById both turn rows into AgencyTopupListItem through Map.
 */
using System.Data;
using Admin.DTO;
using Admin.Repository.Connection;
using Dapper;
using Microsoft.Extensions.Logging;

namespace Admin.Repository.AgencyTopup;

public class AgencyTopupRepository : IAgencyTopupRepository
{
    private readonly IDbConnectionFactory _cf;
    private readonly ILogger<AgencyTopupRepository> _logger;
    /// <summary>
    /// Shared by Save and Approve, so inserting a request and changing its status go through the
    /// same call.
    /// </summary>
    private const string Sp = "UpdateAgencyTopupBankPayments";
    private const string ListSp = "GetBankTransferDetailsByAgencies";
    private const string GetByIdSp = "GetBankTransferDetailsById";

    public AgencyTopupRepository(IDbConnectionFactory cf, ILogger<AgencyTopupRepository> logger)
    { _cf = cf; _logger = logger; }

    /// <summary>
    /// Returns the affected-row count from ExecuteAsync, or 0 on any exception. DepositId is always
    /// sent as 0. Null ReceiptURL and Remark become empty strings, and a null PaymentMode becomes
    /// "Bank Transfer".
    /// </summary>
    public async Task<int> Save(AgencyTopupSaveRequest req, string approvedBy)
    {
        try
        {
            using var c = _cf.Create();
            var p = BuildParams(depositId: 0, bankPaymentId: req.BankPaymentId,
                agencyId: req.AgencyId, bankInfoId: req.BankInfoId,
                receiptUrl: req.ReceiptURL ?? string.Empty, amount: req.Amount,
                currency: req.Currency, status: req.Status, remark: req.Remark ?? string.Empty,
                amountInBaseCurrency: req.AmountInBaseCurrency, approvedBy: approvedBy,
                paymentMode: req.PaymentMode ?? "Bank Transfer",
                iataBranchId: req.IATABranchId, branchUnitId: req.BranchUnitId);
            return await c.ExecuteAsync(Sp, p, commandType: CommandType.StoredProcedure);
        }
        catch (Exception ex)
        {
            // The exception is logged and not rethrown, so a caller sees 0 here just as when no
            // row was touched.
            _logger.LogWarning(ex, "UpdateAgencyTopupBankPayments (save) failed for AgencyId={AgencyId}", req.AgencyId);
            return 0;
        }
    }

    public async Task<List<AgencyTopupListItem>> List(string agencyCsv, int status,
        DateTime fromDate, DateTime toDate)
    {
        try
        {
            using var c = _cf.Create();
            var p = new DynamicParameters();
            // '@AgencyInfo' expects a CSV of agency ids.
            p.Add("@AgencyInfo", string.IsNullOrEmpty(agencyCsv) ? "0" : agencyCsv, DbType.String);
            p.Add("@Status", status, DbType.Int32);
            p.Add("@FromDate", fromDate, DbType.DateTime);
            p.Add("@ToDate", toDate, DbType.DateTime);

            var rows = await c.QueryAsync(ListSp, p, commandType: CommandType.StoredProcedure);
            // Dapper's non-generic QueryAsync yields rows that implement IDictionary<string,
            // object>, and this cast lets Map read the columns by name.
            return rows.Cast<IDictionary<string, object>>().ToList().Select(Map).ToList();
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "GetBankTransferDetailsByAgencies failed");
            // A failed query returns an empty list, which looks the same as a query that matched
            // nothing.
            return new List<AgencyTopupListItem>();
        }
    }

    public async Task<AgencyTopupListItem?> GetById(long bankPaymentId)
    {
        // Ids of zero or less return null without opening a connection, the same result as a
        // missing payment.
        if (bankPaymentId <= 0) return null;
        try
        {
            using var c = _cf.Create();
            var p = new DynamicParameters();
            p.Add("@PaymentId", bankPaymentId, DbType.Int64);
            var rows = (await c.QueryAsync(GetByIdSp, p,
                commandType: CommandType.StoredProcedure)).Cast<IDictionary<string, object>>().ToList();
            // Only the first row is mapped and any further rows are ignored.
            return rows.Count > 0 ? Map(rows[0]) : null;
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "GetBankTransferDetailsById failed for {Id}", bankPaymentId);
            return null;
        }
    }

    /// <summary>
    /// Approve/Reject is the same stored procedure with a new Status and the
    /// actor stamped.
    /// </summary>
    public async Task<int> Approve(AgencyTopupApprovalRequest req, string approvedBy)
    {
        try
        {
            using var c = _cf.Create();
            // Uses the same arguments as Save, so an approval or rejection differs only by the
            // Status value and the approvedBy actor.
            var p = BuildParams(depositId: 0, bankPaymentId: req.BankPaymentId,
                agencyId: req.AgencyId, bankInfoId: req.BankInfoId,
                receiptUrl: req.ReceiptURL ?? string.Empty, amount: req.Amount,
                currency: req.Currency, status: req.Status, remark: req.Remark ?? string.Empty,
                amountInBaseCurrency: req.AmountInBaseCurrency, approvedBy: approvedBy,
                paymentMode: req.PaymentMode ?? "Bank Transfer",
                iataBranchId: req.IATABranchId, branchUnitId: req.BranchUnitId);
            return await c.ExecuteAsync(Sp, p, commandType: CommandType.StoredProcedure);
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "UpdateAgencyTopupBankPayments (approve) failed for BankPaymentId={Id}", req.BankPaymentId);
            return 0;
        }
    }

    /// <summary>
    /// Dapper binds these parameters by name, so the order of the Add calls does not matter to the
    /// procedure. Currency and ApprovedBy are null-coalesced here, and the callers already coalesce
    /// the other strings.
    /// </summary>
    private static DynamicParameters BuildParams(long depositId, long bankPaymentId,
        int agencyId, int bankInfoId, string receiptUrl, double amount, string currency,
        int status, string remark, double amountInBaseCurrency, string approvedBy, string paymentMode,
        int iataBranchId, int branchUnitId)
    {
        var p = new DynamicParameters();
        p.Add("@DepositId", depositId, DbType.Int64);
        p.Add("@BankInfoId", bankInfoId, DbType.Int32);
        p.Add("@ReceiptURL", receiptUrl, DbType.String);
        p.Add("@Amount", amount, DbType.Double);
        p.Add("@Currency", currency ?? string.Empty, DbType.String);
        p.Add("@Status", status, DbType.Int32);
        p.Add("@Remark", remark, DbType.String);
        p.Add("@AgencyId", agencyId, DbType.Int32);
        p.Add("@AmountInBaseCurrency", amountInBaseCurrency, DbType.Double);
        p.Add("@BankPaymentId", bankPaymentId, DbType.Int64);
        p.Add("@ApprovedBy", approvedBy ?? string.Empty, DbType.String);
        p.Add("@PaymentMode", paymentMode, DbType.String);
        p.Add("@IATABranchId", iataBranchId, DbType.Int32);
        p.Add("@BranchUnitId", branchUnitId, DbType.Int32);
        return p;
    }

    /// <summary>
    /// StatusText takes the procedure's DisplayStatus column and falls back to StatusToText only
    /// when RowAccess.GetString returns null for that column. For example, a row with a null
    /// DisplayStatus and Status 3 gets "Rejected".
    /// </summary>
    private static AgencyTopupListItem Map(IDictionary<string, object?> d) => new()
    {
        BankPaymentID = RowAccess.GetLong(d, "BankPaymentID"),
        AgencyId = RowAccess.GetInt(d, "AgencyId"),
        AgencyName = RowAccess.GetString(d, "AgencyName"),
        AccountCode = RowAccess.GetString(d, "AccountCode"),
        AccountNumber = RowAccess.GetString(d, "AccountNumber"),
        BankName = RowAccess.GetString(d, "BankName"),
        Amount = RowAccess.GetDouble(d, "Amount"),
        Currency = RowAccess.GetString(d, "Currency"),
        Status = RowAccess.GetInt(d, "Status"),
        StatusText = RowAccess.GetString(d, "DisplayStatus") ?? StatusToText(RowAccess.GetInt(d, "Status")),
        ReceiptURL = RowAccess.GetString(d, "ReceiptURL"),
        Remark = RowAccess.GetString(d, "Remark"),
        CreatedDate = RowAccess.GetDateTime(d, "CreatedDate"),
        IATABranchId = RowAccess.GetInt(d, "IATABranchId"),
        BranchUnitId = RowAccess.GetInt(d, "BranchUnitId"),
    };

    /// <summary>
    /// Any value other than 1, 2 or 3, including 0 or a negative number, maps to "Unknown".
    /// </summary>
    static string StatusToText(int s) => s switch
    {
        1 => "Authorization Pending",
        2 => "Authorized",
        3 => "Rejected",
        _ => "Unknown",
    };
}
