/*
 * Keeps the admin login screen's slider images and its deals as two separate sets with their own
 * list, save and delete.
 */
using Admin.DTO;

namespace Admin.Repository.AdminLoginImage;

public interface IAdminLoginImageRepository
{
    // Image sliders
    Task<List<AdminLoginImageDTO>> GetImages();
    /// <summary>
    /// Lets a caller check an image name before calling SaveImage; SaveImage takes no such check
    /// itself.
    /// </summary>
    Task<bool> ImageExists(string imageName);
    Task<bool> SaveImage(AdminLoginImageSaveRequest req);
    Task<int> DeleteImage(long id);

    // Deals
    Task<List<AdminLoginDealDTO>> GetDeals();
    Task<bool> SaveDeal(AdminLoginDealSaveRequest req);
    Task<int> DeleteDeal(long id);
}
