/*
 * Declares saving a wallet deduction under a user id and name, and reading an agency's balance by
 * int id.
 */
using Admin.DTO;

namespace Admin.Services.WalletDeduction;

public interface IWalletDeductionService
{
    Task<WalletDeductionSaveResult> SaveDeduction(WalletDeductionSaveRequest req, long currentUserId, string userName);
    Task<AgencyWalletBalance?>      GetBalance(int agencyId);
}
