/*
 * Keeps two parallel settings sets for app downloads, loyalty and discount. Each set has list,
 * fetch, save and delete, and the same DTO is used for reading and saving.
 */
using Admin.DTO;

namespace Admin.Repository.ApplicationDownloadManagement;

public interface IApplicationDownloadManagementRepository
{
    Task<List<AppDownloadLoyaltyDTO>> ListLoyalty();
    Task<AppDownloadLoyaltyDTO?> GetLoyaltyById(long id);
    Task<int> SaveLoyalty(AppDownloadLoyaltyDTO dto);
    Task<int> DeleteLoyalty(long id);

    Task<List<AppDownloadDiscountDTO>> ListDiscount();
    Task<AppDownloadDiscountDTO?> GetDiscountById(long id);
    Task<int> SaveDiscount(AppDownloadDiscountDTO dto);
    Task<int> DeleteDiscount(long id);
}
