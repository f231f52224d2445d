/*
 * Reads agency balances and pending payment transactions and records payment allocations through
 * three stored procedures. Every method catches exceptions, logs a warning and returns an empty
 * list or 0, so a failure looks like an empty result. Both transaction lookups go through
 * QueryTransactions, which binds one of agency id or transaction id and leaves the other null.
 * Rows come back as dynamic dictionaries and are mapped column by column through RowAccess.
 */
using Admin.DTO;
using Admin.Repository.Connection;
using Dapper;
using Microsoft.Extensions.Logging;
using System.Data;

namespace Admin.Repository.PendingPayment
{
    public class PendingPaymentRepository : IPendingPaymentRepository
    {
        private readonly IDbConnectionFactory _cf;
        private readonly ILogger<PendingPaymentRepository> _logger;

        public PendingPaymentRepository(IDbConnectionFactory cf, ILogger<PendingPaymentRepository> logger)
        {
            _cf = cf;
            _logger = logger;
        }

        // SelectPendingPaymentDetails(@AgencyId).
        public async Task<List<PendingPaymentAgencyItem>> GetAgencyBalances(int? agencyId)
        {
            try
            {
                using var conn = _cf.Create();
                var p = new DynamicParameters();
                // A null agencyId is bound as a database NULL rather than skipped.
                p.Add("@AgencyId", agencyId, DbType.Int32);

                var rows = await conn.QueryAsync(
                    "SelectPendingPaymentDetails", p,
                    commandType: System.Data.CommandType.StoredProcedure);

                // Produces one item per returned row. The projection runs inside ToList within the
                // try, so errors while mapping are also caught.
                return rows.Select(row =>
                {
                    // The cast gives lookup by column name on Dapper's dynamic row.
                    var d = row as IDictionary<string, object?>;
                    // The two flags are true only when the column reads exactly 1, and any other
                    // value gives false.
                    return new PendingPaymentAgencyItem
                    {
                        AgencyId = RowAccess.GetInt(d, "AgencyId"),
                        AgencyName = RowAccess.GetString(d, "AgencyName"),
                        AccountNumber = RowAccess.GetString(d, "AccountNumber"),
                        AvailableCreditBalance = RowAccess.GetDecimal(d, "AvailableCreditBalance"),
                        AvailableDepositBalance = RowAccess.GetDecimal(d, "AvailableDepositBalance"),
                        AvailableOutstandingBalance = RowAccess.GetDecimal(d, "AvailableOutstandingBalance"),
                        IsActiveCreditLimit = (RowAccess.GetInt(d, "IsActiveCreditLimit") == 1),
                        IsActiveDebitLimit = (RowAccess.GetInt(d, "IsActiveDebitLimit") == 1),
                    };
                }).ToList();
            }
            catch (Exception ex)
            {
                _logger.LogWarning(ex,
                    "SelectPendingPaymentDetails failed for AgencyId={AgencyId}", agencyId);
                // Same empty list as a query with no rows.
                return new List<PendingPaymentAgencyItem>();
            }
        }

        // SelectPendingPaymentTransactionDetails, @AgencyId path.
        public Task<List<PendingPaymentTransactionItem>> GetTransactionsByAgency(int agencyId)
            => QueryTransactions(agencyId: agencyId, transactionId: null);

        // SelectPendingPaymentTransactionDetails, @TransactionId path.
        public Task<List<PendingPaymentTransactionItem>> GetTransactionById(int transactionId)
            => QueryTransactions(agencyId: null, transactionId: transactionId);

        /// <summary>
        /// The public callers always set exactly one of the two arguments.
        /// </summary>
        private async Task<List<PendingPaymentTransactionItem>> QueryTransactions(int? agencyId, int? transactionId)
        {
            try
            {
                using var conn = _cf.Create();
                var p = new DynamicParameters();
                p.Add("@AgencyId", agencyId, DbType.Int32);
                // Both parameters are always bound, with the unused one sent as NULL.
                p.Add("@TransactionId", transactionId, DbType.Int32);

                var rows = await conn.QueryAsync(
                    "SelectPendingPaymentTransactionDetails", p,
                    commandType: System.Data.CommandType.StoredProcedure);

                return rows.Select(row =>
                {
                    var d = row as IDictionary<string, object?>;
                    // Each date is read once so the HasValue check and the formatting use the same
                    // value.
                    var tripDate = RowAccess.GetDateTime(d, "TripDate");
                    var txDate = RowAccess.GetDateTime(d, "TransactionDate");
                    // AgencyId comes from the argument, not the row, so items from
                    // GetTransactionById carry 0. OutstandingBalance is made positive, so -120.50
                    // becomes 120.50. Dates are formatted day/month/four-digit year with the
                    // invariant culture so separators do not follow the server locale, and a
                    // missing date gives null. TotalAmount, the conversion rate and the deposit
                    // balance are read as double, while the outstanding balance is decimal.
                    return new PendingPaymentTransactionItem
                    {
                        TransactionId = RowAccess.GetInt(d, "TransactionId"),
                        AgencyId = agencyId ?? 0,
                        BookingRefNumber = RowAccess.GetString(d, "BookingRefNumber"),
                        OutstandingBalance = Math.Abs(RowAccess.GetDecimal(d, "OutstandingBalance")),
                        TripDate = tripDate.HasValue ? tripDate.Value.ToString("dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture) : null,
                        EndPoint = RowAccess.GetString(d, "EndPoint"),
                        TransactionDate = txDate.HasValue ? txDate.Value.ToString("dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture) : null,
                        TransactionStatus = RowAccess.GetInt(d, "TransactionStatus"),
                        TotalAmount = RowAccess.GetDouble(d, "TotalAmount"),
                        Currency = RowAccess.GetString(d, "Currency"),
                        DecimalPoints = RowAccess.GetInt(d, "DecimalPoints"),
                        BookedCurrency = RowAccess.GetString(d, "BookedCurrency"),
                        BookedConvertionRate = RowAccess.GetDouble(d, "BookedConvertionRate"),
                        ServiceType = RowAccess.GetString(d, "ServiceType"),
                        SupplierPNR = RowAccess.GetString(d, "SupplierPNR"),
                        AvailableDepositBalance = RowAccess.GetDouble(d, "AvailableDepositBalance"),
                    };
                }).ToList();
            }
            catch (Exception ex)
            {
                _logger.LogWarning(ex,
                    "SelectPendingPaymentTransactionDetails failed for AgencyId={AgencyId},TxId={TxId}",
                    agencyId, transactionId);
                // Failure returns the same empty list as no matching transactions.
                return new List<PendingPaymentTransactionItem>();
            }
        }

        // UpdatePendingPayments(@AgencyId, @TransactionId, @AllocatedAmount, @PayCurrency,
        //     @ReferenceNumber, @UserName, @Remarks, @Date).
        public async Task<int> Allocate(AllocatePendingPaymentRequest req, string userName)
        {
            try
            {
                using var conn = _cf.Create();
                var p = new DynamicParameters();
                p.Add("@AgencyId", req.AgencyId, DbType.Int32);
                p.Add("@TransactionId", req.TransactionId, DbType.Int32);
                // The amount is passed as given, with no sign forcing, unlike a wallet deduction.
                p.Add("@AllocatedAmount", req.AllocatedAmount, DbType.Decimal);
                // Null text fields are sent as empty strings, not database NULLs.
                p.Add("@PayCurrency", req.PayCurrency ?? string.Empty, DbType.String);
                p.Add("@ReferenceNumber", req.ReferenceNumber ?? string.Empty, DbType.String);
                p.Add("@UserName", userName ?? string.Empty, DbType.String);
                p.Add("@Remarks", req.Remarks ?? string.Empty, DbType.String);
                // The allocation date is the server's local time, not a value from the request.
                p.Add("@Date", DateTime.Now, DbType.DateTime);

                // Returns the reported row count, and 0 also signals failure.
                return await conn.ExecuteAsync(
                    "UpdatePendingPayments", p,
                    commandType: System.Data.CommandType.StoredProcedure);
            }
            catch (Exception ex)
            {
                // Only the transaction id is logged, not the agency id or the amount.
                _logger.LogWarning(ex,
                    "UpdatePendingPayments failed for TxId={TxId}", req.TransactionId);
                return 0;
            }
        }
    }
}
