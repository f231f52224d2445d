/*
 * Destination-wise discount contract: a list filtered by mode, agency, branch, API, transaction
 * type and name, load by id, save with a user name, an active toggle and a soft delete.
 */
using Admin.DTO;
namespace Admin.Repository.DestinationWiseDiscount;
public interface IDestinationWiseDiscountRepository
{
    Task<List<DestinationWiseDiscountListRow>> GetList(int mode, int agencyId, int iataBranchId, int apiId, int transactionTypeId, string filterName);
    Task<DestinationWiseDiscountDetail?> GetById(int discountId);
    Task<int> Save(SaveDestinationWiseDiscountRequest req, string userName);
    Task<int> ToggleActive(int discountId);
    Task<int> SoftDelete(int discountId);
}
