/*
 * Records wallet deductions and reads one agency's wallet balances through two stored procedures.
 * Each method catches every exception, logs a warning with the agency id and returns 0 or null
 * instead of throwing, so callers must check the result. SaveDeduction sends fixed type labels and
 * a forced negative amount. GetBalance maps three balance columns from the first row returned.
 */
using Admin.DTO;
using Admin.Repository.Connection;
using Dapper;
using Microsoft.Extensions.Logging;
using System.Data;

namespace Admin.Repository.WalletDeduction
{
    public class WalletDeductionRepository : IWalletDeductionRepository
    {
        private readonly IDbConnectionFactory _cf;
        /// <summary>
        /// Used only in the catch blocks to log failures.
        /// </summary>
        private readonly ILogger<WalletDeductionRepository> _logger;

        public WalletDeductionRepository(IDbConnectionFactory cf, ILogger<WalletDeductionRepository> logger)
        {
            _cf = cf;
            _logger = logger;
        }

        // UpdateAgencyDeposit with Type = "Deduction".
        // The SP manages its own transaction; the repository only executes.
        public async Task<int> SaveDeduction(WalletDeductionSaveRequest req, string userName)
        {
            // The try also covers creating the connection, so a connection failure returns 0 as
            // well.
            try
            {
                using var conn = _cf.Create();
                var p = new DynamicParameters();
                p.Add("@AgencyId", req.AgencyId, DbType.Int32);
                p.Add("@Type", "Deduction", DbType.String);
                p.Add("@Date", DateTime.Now, DbType.DateTime);
                p.Add("@TransactionType", "Wallet Deduction", DbType.String);
                // The sign is forced, so 250 and -250 both go out as -250, and 0 stays 0.
                p.Add("@Amount", -Math.Abs(req.Amount), DbType.Decimal);
                // The same remarks text fills both @Details and @Remarks.
                p.Add("@Details", req.Remarks ?? string.Empty, DbType.String);
                // A deduction always sends a blank SupplierPNR and a zero outstanding amount.
                p.Add("@SupplierPNR", string.Empty, DbType.String);
                p.Add("@TransactionId", req.TransactionId, DbType.Int64);
                p.Add("@OutStandingAmount", 0m, DbType.Decimal);
                p.Add("@UserName", userName ?? string.Empty, DbType.String);
                p.Add("@Remarks", req.Remarks ?? string.Empty, DbType.String);

                // Returns the reported row count, and 0 is also the failure value, so a 0 does not
                // by itself show which happened.
                return await conn.ExecuteAsync(
                    "UpdateAgencyDeposit", p, commandType: System.Data.CommandType.StoredProcedure);
            }
            catch (Exception ex)
            {
                _logger.LogWarning(ex,
                    "UpdateAgencyDeposit (deduction) failed for AgencyId={AgencyId}",
                    req.AgencyId);
                return 0;
            }
        }

        // Reads the agency's balance amounts from SelectPendingPaymentDetails.
        public async Task<AgencyWalletBalance?> GetBalance(int agencyId)
        {
            // A zero or negative id returns null without touching the database.
            if (agencyId <= 0)
                return null;

            try
            {
                using var conn = _cf.Create();
                var p = new DynamicParameters();
                p.Add("@AgencyId", agencyId, DbType.Int32);

                // ToList materializes the dynamic rows so Count and indexing work below.
                var rows = (await conn.QueryAsync(
                    "SelectPendingPaymentDetails", p,
                    commandType: System.Data.CommandType.StoredProcedure)).ToList();

                // No row gives a balance with only AgencyId set and the amounts at their defaults,
                // unlike null, which means a bad id or a failure.
                if (rows.Count == 0)
                    return new AgencyWalletBalance { AgencyId = agencyId };

                // Dapper's dynamic rows expose their columns as a dictionary keyed by column name;
                // only the first row is read.
                var d = rows[0] as IDictionary<string, object?>;

                return new AgencyWalletBalance
                {
                    AgencyId = agencyId,
                    AvailableCreditBalance = RowAccess.GetDecimal(d, "AvailableCreditBalance"),
                    AvailableDepositBalance = RowAccess.GetDecimal(d, "AvailableDepositBalance"),
                    AvailableOutstandingBalance = RowAccess.GetDecimal(d, "AvailableOutstandingBalance")
                };
            }
            catch (Exception ex)
            {
                _logger.LogWarning(ex,
                    "SelectPendingPaymentDetails (balance read) failed for AgencyId={AgencyId}",
                    agencyId);
                return null;
            }
        }
    }
}
