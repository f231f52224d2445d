/*
 * Saves a wallet deduction with the acting user name and reads an agency's balance, which may be
 * null.
 */
using Admin.DTO;

namespace Admin.Repository.WalletDeduction;

public interface IWalletDeductionRepository
{
    Task<int> SaveDeduction(WalletDeductionSaveRequest req, string userName);

    Task<AgencyWalletBalance?> GetBalance(int agencyId);
}
