/*
 * Contract for loyalty points rows. Listing takes branch, agency, transaction type, showCurrent
 * and showPrevious flags, loyalty type and caller scope, and disable is a separate call from
 * delete.
 */
using Admin.DTO;

namespace Admin.Services.LoyaltyPoints;

public interface ILoyaltyPointsService
{
    Task<List<LoyaltyPointsRow>> GetList(int iataBranchId, int agencyId, int transactionTypeId, bool showCurrent, bool showPrevious, int loyaltyType, int? userIataBranchId, bool isTravelAgent);
    Task<LoyaltyPointsRow?> GetById(long id);
    Task<LoyaltySaveResult> Save(SaveLoyaltyPointsRequest req, int? userIataBranchId, bool isSuperAdmin);
    Task<bool> Disable(long id);
    Task<bool> Delete(long id);
}
