/*
 * Manages destination regions and their images. Listing returns regions sorted by name, with
 * relative image paths turned into public routes. Saving validates both names, stores any newly
 * uploaded image through the image storage, then writes the region with the resulting URL. Disable
 * and delete pass straight to the repository and turn exceptions into a logged false. The storage
 * options supply the route prefix.
 */
using Microsoft.Extensions.Logging;
using Admin.DTO;
using Admin.Repository.Region;
using Admin.Services.Storage;

namespace Admin.Services.Region;

public class RegionService : IRegionService
{
    private readonly IRegionRepository _repository;
    private readonly ILogger<RegionService> _logger;
    private readonly IRegionStorageOptions _storage;
    private readonly IImageStorage _imageStorage;

    public RegionService(
        IRegionRepository repository,
        ILogger<RegionService> logger,
        IRegionStorageOptions storage,
        IImageStorage imageStorage)
    {
        _repository = repository;
        _logger = logger;
        _storage = storage;
        _imageStorage = imageStorage;
    }

    public async Task<List<RegionNameDTO>> GetRegions()
    {
        // The argument 0 is passed as given; exceptions here are not caught, so a repository
        // failure reaches the caller.
        var result = await _repository.GetRegions(0);

        // Normalize image URLs
        foreach (var r in result)
        {
            // Values starting with http or / are left as they are; anything else is joined to
            // PublicRoute with exactly one slash, e.g. route /uploads/region/ and value img/a.png
            // give /uploads/region/img/a.png.
            if (!string.IsNullOrEmpty(r.ImageUrl) && !r.ImageUrl.StartsWith("http", StringComparison.OrdinalIgnoreCase) && !r.ImageUrl.StartsWith("/", StringComparison.Ordinal))
                r.ImageUrl = _storage.PublicRoute.TrimEnd('/') + "/" + r.ImageUrl.TrimStart('/');
        }

        // Sorting happens after normalizing, by RegionName with the default string comparer.
        return result.OrderBy(x => x.RegionName).ToList();
    }

    public async Task<SaveRegionResult> SaveRegion(SaveRegionRequest request)
    {
        if (string.IsNullOrWhiteSpace(request.RegionName))
            return new SaveRegionResult { Success = false, Message = "Region Name is required" };

        if (string.IsNullOrWhiteSpace(request.ArabicName))
            return new SaveRegionResult { Success = false, Message = "Arabic Name is required" };

        // Without a new upload the existing image URL is kept, so an update need not resend the
        // file.
        string fileName = request.ExistingImageUrl ?? string.Empty;

        // New image upload
        if (request.ImageStream != null && !string.IsNullOrEmpty(request.ImageOriginalName))
        {
            try
            {
                // The image is stored before the region is written so its URL can go into the DTO;
                // a rejected extension throws and ends in the catch below.
                fileName = await SaveImageAsync(request.ImageStream, request.ImageOriginalName);
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Failed to save region image");
                return new SaveRegionResult { Success = false, Message = "Failed to save image" };
            }
        }

        // Reached when there is neither a new upload nor an existing URL.
        if (string.IsNullOrEmpty(fileName))
            return new SaveRegionResult { Success = false, Message = "Please choose an image" };

        try
        {
            var dto = new RegionNameDTO
            {
                RegionID = request.RegionID,
                RegionName = request.RegionName.Trim(),
                ArabicName = request.ArabicName.Trim(),
                ImageUrl = fileName
            };

            int result = await _repository.SaveRegion(dto);

            // -1 is the repository's duplicate-name signal; any other value is reported as
            // success.
            if (result == -1)
                return new SaveRegionResult { Success = false, Message = "Region name already exists" };

            var msg = request.RegionID > 0 ? "Updated successfully" : "Saved successfully";
            return new SaveRegionResult { Success = true, Message = msg, ImageUrl = fileName };
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "SaveRegion failed");
            return new SaveRegionResult { Success = false, Message = "Error occurred while saving" };
        }
    }

    public async Task<bool> DisableRegion(long regionId)
    {
        try { return await _repository.DeleteRegion(regionId, disableOnly: true); }
        catch (Exception ex) { _logger.LogError(ex, "DisableRegion failed for {Id}", regionId); return false; }
    }

    public async Task<bool> DeleteRegion(long regionId)
    {
        try { return await _repository.DeleteRegion(regionId, disableOnly: false); }
        catch (Exception ex) { _logger.LogError(ex, "DeleteRegion failed for {Id}", regionId); return false; }
    }

    private async Task<string> SaveImageAsync(Stream stream, string originalName)
    {
        // The extension comes from the original name and is lower-cased, so Photo.JPG passes as
        // .jpg; anything other than png, jpg or jpeg throws.
        var ext = Path.GetExtension(originalName).ToLowerInvariant();
        if (ext != ".png" && ext != ".jpg" && ext != ".jpeg")
            throw new InvalidOperationException("Only PNG/JPG images are allowed");

        // The stored name is region_ plus the UTC time to the millisecond and the extension; the
        // URL the storage returns is what gets saved with the region.
        var stamp = DateTime.UtcNow.ToString("yyyyMMddHHmmssfff");
        var fileName = $"region_{stamp}{ext}";
        return await _imageStorage.SaveAsync(stream, fileName, "StaticPackageRegion");
    }
}
