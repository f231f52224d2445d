/*
 * Provides the admin services for package categories, cities and styles, plus the shared helpers
 * and request and result types they use. Each Save validates the names and keeps the existing
 * image reference unless a new stream with a file name arrives. A new image is written through
 * ImageStorage.SaveImageAsync into that master's own storage folder. The service then hands a DTO
 * or arguments to its repository and maps the outcome to a SimpleSaveResult. The list methods read
 * from the repositories, rewrite each ImageUrl with the matching public route from the options,
 * and sort by name.
 */
using Admin.DTO;
using Admin.Repository.PackageMasters;
using Admin.Services.Storage;
using Microsoft.Extensions.Logging;

namespace Admin.Services.PackageMasters
{
    // ============================================================
    //  Common helpers — used by every Master service.
    // ============================================================

    internal static class ImageStorage
    {
        /// <summary>
        /// Checks the extension case-insensitively and names the file with the prefix, an
        /// underscore, a millisecond UTC stamp and the lower-cased extension, e.g. "category_" then
        /// 17 digits and ".png". It returns whatever the storage returns as the reference. A
        /// disallowed extension throws InvalidOperationException, which every caller here turns
        /// into a "Failed to save image" result.
        /// </summary>
        public static async Task<string> SaveImageAsync(
            IImageStorage storage,
            Stream stream,
            string originalName,
            string s3Folder,
            string prefix,
            CancellationToken ct = default)
        {
            var ext = Path.GetExtension(originalName).ToLowerInvariant();
            if (ext is not (".png" or ".jpg" or ".jpeg"))
                throw new InvalidOperationException("Only PNG/JPG images are allowed");

            var stamp = DateTime.UtcNow.ToString("yyyyMMddHHmmssfff");
            var fileName = $"{prefix}_{stamp}{ext}";

            return await storage.SaveAsync(stream, fileName, s3Folder, ct);
        }

        /// <summary>
        /// Prepend the public route to a bare reference. Absolute URLs and
        /// rooted paths are returned unchanged.
        /// </summary>
        public static string PrefixUrl(string? raw, string publicRoute)
        {
            // Null or empty gives an empty string, and "http" or "/" prefixes pass through. Other
            // values get the route joined with a single slash, so "c.png" with the default city
            // route becomes "/uploads/packagecity/c.png".
            if (string.IsNullOrEmpty(raw)) return string.Empty;
            if (raw.StartsWith("http", StringComparison.OrdinalIgnoreCase) || raw.StartsWith("/")) return raw;
            return publicRoute.TrimEnd('/') + "/" + raw.TrimStart('/');
        }
    }

    /// <summary>
    /// Returned by every master Save. ImageUrl carries the stored reference, which is bare when
    /// newly uploaded, not the prefixed public path; Fail leaves it null.
    /// </summary>
    public class SimpleSaveResult
    {
        public bool Success { get; set; }
        public string? Message { get; set; }
        public string? ImageUrl { get; set; }

        public static SimpleSaveResult Ok(string msg, string? img = null) => new() { Success = true, Message = msg, ImageUrl = img };
        public static SimpleSaveResult Fail(string msg)          => new() { Success = false, Message = msg };
    }

    public class SaveStyleRequest
    {
        public long   Id { get; set; }
        /// <summary>
        /// Starts at 1 when the caller does not set it, and is passed to the repository as the
        /// style's category.
        /// </summary>
        public int    CategoryId { get; set; } = 1;
        public string Name { get; set; } = string.Empty;
        public string ArabicName { get; set; } = string.Empty;
        /// <summary>
        /// Kept as the reference when no new upload arrives. A new upload needs both ImageStream
        /// and ImageOriginalName; with either missing the stream is ignored.
        /// </summary>
        public string? ExistingImageUrl { get; set; }
        public Stream? ImageStream { get; set; }
        public string? ImageOriginalName { get; set; }
    }

    public class SaveThemeRequest
    {
        public long   Id { get; set; }
        public string Name { get; set; } = string.Empty;
        public string ArabicName { get; set; } = string.Empty;
    }

    public class SaveCategoryRequest
    {
        public int    Id { get; set; }
        public int    IataBranchId { get; set; }
        public string Name { get; set; } = string.Empty;
        public string ArabicName { get; set; } = string.Empty;
        /// <summary>
        /// Defaults to true, so a request that omits it saves an active category.
        /// </summary>
        public bool   IsActive { get; set; } = true;
        public string? ExistingImageUrl { get; set; }
        public Stream? ImageStream { get; set; }
        public string? ImageOriginalName { get; set; }
    }

    public class SaveCityRequest
    {
        public int    CityId { get; set; }
        public int    IataBranchId { get; set; }
        public string CityName { get; set; } = string.Empty;
        public string CityNameArabic { get; set; } = string.Empty;
        public string? ExistingImageUrl { get; set; }
        public Stream? ImageStream { get; set; }
        public string? ImageOriginalName { get; set; }
    }

    // ============================================================
    //  Storage helpers for the master images
    // ============================================================
    public class PackageMasterStorageOptions : IPackageMasterStorageOptions
    {
        public string StyleRoot    { get; set; } = string.Empty;
        public string ThemeRoot    { get; set; } = string.Empty;
        public string CategoryRoot { get; set; } = string.Empty;
        public string CityRoot     { get; set; } = string.Empty;
        /// <summary>
        /// These public routes are what the list methods prepend to bare image references.
        /// </summary>
        public string StylePublic    { get; set; } = "/uploads/packagestyle";
        public string CategoryPublic { get; set; } = "/uploads/packagecategory";
        public string CityPublic     { get; set; } = "/uploads/packagecity";
    }

    // ============================================================
    //  Category service
    // ============================================================
    public class PackageCategoryService : IPackageCategoryService
    {
        private readonly IPackageCategoryRepository _repository;
        private readonly IPackageMasterStorageOptions _storage;
        private readonly IImageStorage _imageStorage;
        private readonly ILogger<PackageCategoryService> _logger;

        public PackageCategoryService(
            IPackageCategoryRepository repository,
            IPackageMasterStorageOptions storage,
            IImageStorage imageStorage,
            ILogger<PackageCategoryService> logger)
        {
            _repository = repository;
            _storage = storage;
            _imageStorage = imageStorage;
            _logger = logger;
        }

        /// <summary>
        /// The branch filter applies only when at least one category belongs to that branch;
        /// otherwise every category is returned. For example, asking for branch 7 when no category
        /// has branch 7 returns the whole list.
        /// </summary>
        public async Task<List<CategoryNameDTO>> GetAll(int? iataBranchId)
        {
            var all = await _repository.GetCategories(0);
            var filtered = iataBranchId != null && all.Any(x => x.IataBranchID == iataBranchId.Value)
                ? all.Where(x => x.IataBranchID == iataBranchId.Value).ToList()
                : all;

            // ImageUrl is rewritten on the returned objects themselves, before sorting by Name.
            foreach (var c in filtered)
                c.ImageUrl = ImageStorage.PrefixUrl(c.ImageUrl, _storage.CategoryPublic);

            return filtered.OrderBy(x => x.Name).ToList();
        }

        public async Task<SimpleSaveResult> Save(SaveCategoryRequest req)
        {
            if (string.IsNullOrWhiteSpace(req.Name))
                return SimpleSaveResult.Fail("Category name is required");

            // Category images are optional: with no new upload, the existing reference or an empty
            // string is saved as is.
            var fileName = req.ExistingImageUrl ?? string.Empty;

            if (req.ImageStream != null && !string.IsNullOrEmpty(req.ImageOriginalName))
            {
                try
                {
                    // Uploads go to the "StaticPackageCategory" folder with the "category" name
                    // prefix, and a failure returns before anything reaches the repository.
                    fileName = await ImageStorage.SaveImageAsync(_imageStorage,
                        req.ImageStream, req.ImageOriginalName, "StaticPackageCategory", "category");
                }
                catch (Exception ex)
                {
                    _logger.LogError(ex, "Category image save failed");
                    return SimpleSaveResult.Fail("Failed to save image");
                }
            }

            // Names are trimmed and a null Arabic name becomes empty. Unlike the city save, an
            // exception from SaveCategory is not caught here and reaches the caller.
            var ok = await _repository.SaveCategory(new CategoryNameDTO
            {
                CategoryID   = req.Id,
                Name         = req.Name.Trim(),
                ArabicName   = req.ArabicName?.Trim() ?? string.Empty,
                ImageUrl     = fileName,
                IsActive     = req.IsActive,
                IataBranchID = req.IataBranchId,
            });

            // A false result from the repository is always reported as a duplicate name, and an Id
            // above zero picks the update message.
            return ok
                ? SimpleSaveResult.Ok(req.Id > 0 ? "Updated successfully" : "Saved successfully", fileName)
                : SimpleSaveResult.Fail("Category name already exists");
        }
    }

    // ============================================================
    //  City service
    // ============================================================
    public class PackageCityService : IPackageCityService
    {
        private readonly IPackageCityRepository _repository;
        private readonly IPackageMasterStorageOptions _storage;
        private readonly IImageStorage _imageStorage;
        private readonly ILogger<PackageCityService> _logger;

        public PackageCityService(
            IPackageCityRepository repository,
            IPackageMasterStorageOptions storage,
            IImageStorage imageStorage,
            ILogger<PackageCityService> logger)
        {
            _repository = repository;
            _storage = storage;
            _imageStorage = imageStorage;
            _logger = logger;
        }

        public async Task<List<PackageCityDTO>> GetSavedCities(int? iataBranchId)
        {
            // Uses the same fallback as categories: cities are filtered by branch only when some
            // city has that branch id; otherwise all are returned with prefixed image URLs, sorted
            // by CityName.
            var all = await _repository.GetCities(true);
            var filtered = iataBranchId != null && all.Any(x => x.IataBranchID == iataBranchId.Value)
                ? all.Where(x => x.IataBranchID == iataBranchId.Value).ToList()
                : all;

            foreach (var c in filtered)
                c.ImageUrl = ImageStorage.PrefixUrl(c.ImageUrl, _storage.CityPublic);

            return filtered.OrderBy(x => x.CityName).ToList();
        }

        /// <summary>
        /// Either updates the existing row (CityId &gt; 0) or inserts a new one.
        /// </summary>
        public async Task<SimpleSaveResult> Save(SaveCityRequest req)
        {
            if (string.IsNullOrWhiteSpace(req.CityName))
                return SimpleSaveResult.Fail("City name is required");

            var fileName = req.ExistingImageUrl ?? string.Empty;

            if (req.ImageStream != null && !string.IsNullOrEmpty(req.ImageOriginalName))
            {
                try
                {
                    fileName = await ImageStorage.SaveImageAsync(_imageStorage,
                        req.ImageStream, req.ImageOriginalName, "StaticPackageCity", "city");
                }
                catch (Exception ex)
                {
                    _logger.LogError(ex, "City image save failed");
                    return SimpleSaveResult.Fail("Failed to save image");
                }
            }

            // A city must end up with an image, either the kept reference or a newly saved one;
            // this is checked only after any upload.
            if (string.IsNullOrEmpty(fileName))
                return SimpleSaveResult.Fail("Please choose an image");

            try
            {
                // The returned id carries the outcome: -1 means the name already exists, any other
                // value at or below zero is a general failure, and a positive id is success.
                var resultId = await _repository.InsertOrUpdate(
                    req.CityName.Trim(), fileName, req.CityId,
                    req.CityNameArabic?.Trim() ?? string.Empty, req.IataBranchId);

                if (resultId == -1)
                    return SimpleSaveResult.Fail("City name already exists");
                if (resultId <= 0)
                    return SimpleSaveResult.Fail("Error occurred while saving");

                // A CityId above zero picks the update message, and the returned ImageUrl is the
                // bare reference that was saved.
                return SimpleSaveResult.Ok(
                    req.CityId > 0 ? "Updated successfully" : "Added successfully",
                    fileName);
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Save city failed");
                return SimpleSaveResult.Fail("Error occurred while saving");
            }
        }

        public async Task<bool> ToggleActive(int cityId)
        {
            // Inverse toggle: read the current state, then send the new one.
            var current = (await _repository.GetCities(true))
                .FirstOrDefault(x => x.CityId == cityId.ToString());
            if (current == null) return false;

            // Sends the opposite of the current IsActive, so an active city is switched off and an
            // inactive one on; the result is true only when a positive count comes back.
            var rows = await _repository.DisableCity(cityId, !current.IsActive);
            return rows > 0;
        }
    }

    // ============================================================
    //  Style service
    // ============================================================
    public class PackageStyleService : IPackageStyleService
    {
        private readonly IPackageStyleRepository _repository;
        private readonly IPackageMasterStorageOptions _storage;
        private readonly IImageStorage _imageStorage;
        private readonly ILogger<PackageStyleService> _logger;

        public PackageStyleService(
            IPackageStyleRepository repository,
            IPackageMasterStorageOptions storage,
            IImageStorage imageStorage,
            ILogger<PackageStyleService> logger)
        {
            _repository = repository;
            _storage = storage;
            _imageStorage = imageStorage;
            _logger = logger;
        }

        public async Task<List<StaticPackageStyleDTO>> GetAll()
        {
            // Styles have no branch filter; every style gets the style public route, and the list
            // is sorted by StaticPackageStyleName.
            var list = await _repository.GetStyles(0, false);
            foreach (var s in list)
                s.ImageUrl = ImageStorage.PrefixUrl(s.ImageUrl, _storage.StylePublic);

            return list.OrderBy(x => x.StaticPackageStyleName).ToList();
        }

        public async Task<SimpleSaveResult> Save(SaveStyleRequest req)
        {
            // Both English and Arabic names are required, and, as with cities, a style needs an
            // image, existing or new, before the repository is called.
            if (string.IsNullOrWhiteSpace(req.Name))
                return SimpleSaveResult.Fail("Style name is required");
            if (string.IsNullOrWhiteSpace(req.ArabicName))
                return SimpleSaveResult.Fail("Arabic name is required");

            var fileName = req.ExistingImageUrl ?? string.Empty;

            if (req.ImageStream != null && !string.IsNullOrEmpty(req.ImageOriginalName))
            {
                try
                {
                    fileName = await ImageStorage.SaveImageAsync(_imageStorage,
                        req.ImageStream, req.ImageOriginalName, "StaticPackageStyle", "style");
                }
                catch (Exception ex)
                {
                    _logger.LogError(ex, "Style image save failed");
                    return SimpleSaveResult.Fail("Failed to save image");
                }
            }

            if (string.IsNullOrEmpty(fileName))
                return SimpleSaveResult.Fail("Please choose an image");

            // A false result from SaveStyle is reported as a duplicate name, and exceptions from
            // the repository are not caught here.
            var ok = await _repository.SaveStyle(new StaticPackageStyleDTO
            {
                StaticPackageStyleId       = req.Id,
                StaticPackageStyleCategoryId = req.CategoryId,
                StaticPackageStyleName     = req.Name.Trim(),
                StaticPackageStyleNameAr   = req.ArabicName.Trim(),
                ImageUrl                   = fileName,
            });

            return ok
                ? SimpleSaveResult.Ok(req.Id > 0 ? "Updated successfully" : "Saved successfully", fileName)
                : SimpleSaveResult.Fail("Style name already exists");
        }

        /// <summary>
        /// Disable and Delete call the same DeleteStyle method and differ only in the flag, true
        /// here and false in Delete; both return the repository's result directly.
        /// </summary>
        public async Task<bool> Disable(long id)
        {
            return await _repository.DeleteStyle(id, true);
        }

        public async Task<bool> Delete(long id)
        {
            return await _repository.DeleteStyle(id, false);
        }
    }
}
