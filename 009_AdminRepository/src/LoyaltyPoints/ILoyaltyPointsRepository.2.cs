/*
 * Loyalty points contract: a list filtered by branch, agency, transaction type, loyalty type and
 * current or previous flags, load, save returning a long, and a delete taking a disableOnly flag.
 */
using Admin.DTO;

namespace Admin.Repository.LoyaltyPoints;

public interface ILoyaltyPointsRepository
{
    Task<List<LoyaltyPointsRow>> GetList(
        int iataBranchId,
        int agencyId,
        int transactionTypeId,
        bool showCurrent,
        bool showPrevious,
        int loyaltyType);

    Task<LoyaltyPointsRow?> GetById(long loyaltyId);
    Task<long> Save(SaveLoyaltyPointsRequest req);
    Task<int> DeleteOrDisable(long id, bool disableOnly);
}
