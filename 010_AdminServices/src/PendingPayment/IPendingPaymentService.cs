/*
 * Contract for pending payments: agency balances, transactions by agency or by transaction id, and
 * an allocation that takes the user id and name.
 */
using Admin.DTO;

namespace Admin.Services.PendingPayment;

public interface IPendingPaymentService
{
    /// <summary>
    /// The agency id is optional.
    /// </summary>
    Task<List<PendingPaymentAgencyItem>> GetAgencyBalances(int? agencyId);

    Task<List<PendingPaymentTransactionItem>> GetTransactionsByAgency(int agencyId);

    /// <summary>
    /// A lookup by a single transaction id still returns a list.
    /// </summary>
    Task<List<PendingPaymentTransactionItem>> GetTransactionById(int transactionId);

    Task<AllocatePendingPaymentResult> Allocate(
        AllocatePendingPaymentRequest req, long currentUserId, string userName);
}
