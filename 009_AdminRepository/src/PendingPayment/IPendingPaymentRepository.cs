/*
 * Contract for pending payments: agency balances for all agencies or one, transactions per agency
 * or by transaction id, and allocation, which records a user name.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Admin.DTO;

namespace Admin.Repository.PendingPayment;

public interface IPendingPaymentRepository
{
    Task<List<PendingPaymentAgencyItem>> GetAgencyBalances(int? agencyId);
    Task<List<PendingPaymentTransactionItem>> GetTransactionsByAgency(int agencyId);
    /// <summary>
    /// Returns a list even though it is keyed by a single transaction id.
    /// </summary>
    Task<List<PendingPaymentTransactionItem>> GetTransactionById(int transactionId);
    Task<int> Allocate(AllocatePendingPaymentRequest req, string userName);
}
