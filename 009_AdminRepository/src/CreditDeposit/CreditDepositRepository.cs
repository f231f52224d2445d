/*
 * Records a credit deposit for a partner agency through the UpdateAgencyDeposit stored procedure.
 * Each call uses a fresh connection from the injected factory, and any exception is logged as a
 * warning.
 */
using Dapper;
using Admin.DTO;
using Admin.Repository.Connection;
using Microsoft.Extensions.Logging;

namespace Admin.Repository.CreditDeposit;

public class CreditDepositRepository : ICreditDepositRepository
{
    private readonly IDbConnectionFactory _cf;
    private readonly ILogger<CreditDepositRepository> _logger;
    public CreditDepositRepository(IDbConnectionFactory cf, ILogger<CreditDepositRepository> logger) { _cf = cf; _logger = logger; }

    /// <summary>
    /// Type is always "Deposit", the supplier PNR is empty and the outstanding amount is zero,
    /// while req.Remarks is sent as both Details and Remarks. Returns the affected-row count from
    /// ExecuteAsync, or 0 when the call throws.
    /// </summary>
    public async Task<int> Save(CreditDepositSaveRequest req, string userName)
    {
        try
        {
            using var con = _cf.Create();
            var p = new DynamicParameters();
            p.Add("@AgencyId", req.AgencyId, System.Data.DbType.Int32);
            p.Add("@Type", "Deposit", System.Data.DbType.String);
            p.Add("@Date", DateTime.Now, System.Data.DbType.DateTime);
            p.Add("@TransactionType", req.TransactionMode ?? string.Empty, System.Data.DbType.String);
            // Amount and the 0m outstanding value are sent as Decimal, and TransactionId as Int64,
            // unlike the double amounts used for direct payments.
            p.Add("@Amount", req.Amount, System.Data.DbType.Decimal);
            p.Add("@Details", req.Remarks ?? string.Empty, System.Data.DbType.String);
            p.Add("@SupplierPNR", string.Empty, System.Data.DbType.String);
            p.Add("@TransactionId", req.TransactionId, System.Data.DbType.Int64);
            p.Add("@OutStandingAmount", 0m, System.Data.DbType.Decimal);
            p.Add("@UserName", userName ?? string.Empty, System.Data.DbType.String);
            p.Add("@Remarks", req.Remarks ?? string.Empty, System.Data.DbType.String);
            return await con.ExecuteAsync("UpdateAgencyDeposit", p, commandType: System.Data.CommandType.StoredProcedure);
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "UpdateAgencyDeposit failed for AgencyId={AgencyId}", req.AgencyId);
            return 0;
        }
    }

}
