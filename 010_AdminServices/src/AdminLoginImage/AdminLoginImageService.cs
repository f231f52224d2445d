/*
 * Manages two lists for the admin login page, images and banner deals, through one injected
 * repository. Images are saved only after a duplicate check on the name, and banners only after
 * three required text fields pass. Both kinds are deleted by a positive id, and any positive row
 * count counts as success. Reads return the repository lists unchanged.
 */
using Admin.DTO;
using Admin.Repository.AdminLoginImage;

namespace Admin.Services.AdminLoginImage;

public class AdminLoginImageService : IAdminLoginImageService
{
    private readonly IAdminLoginImageRepository _repository;

    public AdminLoginImageService(IAdminLoginImageRepository repository)
    {
        _repository = repository;
    }

    public async Task<List<AdminLoginImageDTO>> GetImages()
    {
        return await _repository.GetImages();
    }

    public async Task<AdminLoginImageSaveResult> SaveImage(AdminLoginImageSaveRequest? req)
    {
        if (req == null)
            return new AdminLoginImageSaveResult { Success = false, Message = "Request is required." };
        if (string.IsNullOrWhiteSpace(req.ImageName))
            return new AdminLoginImageSaveResult { Success = false, Message = "Image filename / URL is required." };

        // The lookup uses the same ImageName that is about to be saved. A second save of an
        // existing name therefore stops here with a failure instead of reaching SaveImage.
        bool exists = await _repository.ImageExists(req.ImageName);
        if (exists)
            return new AdminLoginImageSaveResult { Success = false, Message = "This image is already saved." };

        bool ok = await _repository.SaveImage(req);
        // The success result has no ID because SaveImage only answers true or false.
        return ok
            ? new AdminLoginImageSaveResult { Success = true, Message = "Image added." }
            : new AdminLoginImageSaveResult { Success = false, Message = "Save failed." };
    }

    public async Task<AdminLoginImageSaveResult> DeleteImage(long id)
    {
        if (id <= 0)
            return new AdminLoginImageSaveResult { Success = false, Message = "Invalid id." };

        int rows = await _repository.DeleteImage(id);
        return rows > 0
            ? new AdminLoginImageSaveResult { Success = true, ID = id, Message = "Deleted." }
            : new AdminLoginImageSaveResult { Success = false, Message = "Nothing deleted." };
    }

    public async Task<List<AdminLoginDealDTO>> GetDeals()
    {
        return await _repository.GetDeals();
    }

    public async Task<AdminLoginDealSaveResult> SaveDeal(AdminLoginDealSaveRequest? req)
    {
        if (req == null)
            return new AdminLoginDealSaveResult { Success = false, Message = "Request is required." };
        if (string.IsNullOrWhiteSpace(req.HomeHeading))
            return new AdminLoginDealSaveResult { Success = false, Message = "Home Heading is required." };
        if (string.IsNullOrWhiteSpace(req.HomeDetail))
            return new AdminLoginDealSaveResult { Success = false, Message = "Home Detail is required." };
        if (string.IsNullOrWhiteSpace(req.ImageUrl))
            return new AdminLoginDealSaveResult { Success = false, Message = "Image URL is required." };

        // Zeroing Id means every banner save reaches the repository with Id 0, whatever the client
        // sent. The caller's request object keeps that change after the call.
        req.Id = 0;
        bool ok = await _repository.SaveDeal(req);
        // Accordingly, the success message says the banner was added, never updated.
        return ok
            ? new AdminLoginDealSaveResult { Success = true, Message = "Login banner added." }
            : new AdminLoginDealSaveResult { Success = false, Message = "Save failed." };
    }

    public async Task<AdminLoginDealSaveResult> DeleteDeal(long id)
    {
        // As with DeleteImage, ids of 0 or below return a failure without a repository call.
        if (id <= 0)
            return new AdminLoginDealSaveResult { Success = false, Message = "Invalid id." };

        int rows = await _repository.DeleteDeal(id);
        return rows > 0
            ? new AdminLoginDealSaveResult { Success = true, Id = id, Message = "Deleted." }
            : new AdminLoginDealSaveResult { Success = false, Message = "Nothing deleted." };
    }
}
