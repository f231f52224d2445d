/*
 * Applies a credit deposit to an agency in a single call that takes the request and the acting
 * user's name.
 */
using Admin.DTO;

namespace Admin.Repository.CreditDeposit;

public interface ICreditDepositRepository
{
    /// <summary>
    /// Atomic credit top-up for an agency. Inserts a BankPaymentDetail row
    /// (flag=1, OnlinePayment=2) and updates Tbl_Agency.CreditSettings —
    /// both inside a single TransactionScope.
    /// </summary>
    Task<int> Save(CreditDepositSaveRequest req, string userName);
}
