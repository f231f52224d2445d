/*
 * Manages package destination countries: it reads them with an optional branch filter and public
 * image URLs, saves them with an existing or newly uploaded image, flips their active state and
 * deletes them by name. SaveCountry settles the image first and writes to the repository only once
 * an image name exists. The public route is read from the options once, in the constructor, and is
 * put in front of relative image names on read.
 */
using System.Linq;
using Admin.DTO;
using Admin.Repository.PackageCountry;
using Admin.Services.Storage;
using Microsoft.Extensions.Logging;

namespace Admin.Services.PackageCountry
{
    public class SavePackageCountryRequest
    {
        public int CountryId { get; set; }

        public string CountryName { get; set; } = string.Empty;

        public string CountryNameArabic { get; set; } = string.Empty;

        public string? ExistingImageUrl { get; set; }

        public Stream? ImageStream { get; set; }

        public string? ImageOriginalName { get; set; }

        public int IataBranchId { get; set; }
    }

    public class SaveCountryResult
    {
        public bool Success { get; set; }

        public string? Message { get; set; }

        public string? ImageUrl { get; set; }
    }

    public class PackageCountryService : IPackageCountryService
    {
        private readonly IPackageCountryRepository _repository;
        private readonly ILogger<PackageCountryService> _logger;
        private readonly IImageStorage _imageStorage;
        private readonly string _publicRoute;

        public PackageCountryService(
            IPackageCountryRepository repository,
            ILogger<PackageCountryService> logger,
            IPackageCountryStorageOptions options,
            IImageStorage imageStorage)
        {
            _repository = repository;
            _logger = logger;
            _imageStorage = imageStorage;
            _publicRoute = options.PublicRoute;
        }

        public async Task<List<PackageCountryDTO>> GetSavedCountries(int? iataBranchId)
        {
            var countries = await _repository.GetPackageCountries(true);
            
             // The branch filter applies only if at least one country carries that branch id; for
             // branch 7 with no matching rows, the full unfiltered list is returned instead of an
             // empty one.
             var list = iataBranchId.HasValue && countries.Any(x => x.IataBranchID == iataBranchId.Value)
                ? countries.Where(x => x.IataBranchID == iataBranchId.Value).ToList()
                : countries;

            foreach (var country in list)
            {
                if (!string.IsNullOrEmpty(country.ImageUrl) &&
                    !country.ImageUrl.StartsWith("http", StringComparison.OrdinalIgnoreCase) &&
                    !country.ImageUrl.StartsWith("/", StringComparison.Ordinal))
                {
                    // Slashes are trimmed on both sides of the join, so route
                    // "/uploads/packagecountry/" and name "a.png" give
                    // "/uploads/packagecountry/a.png".
                    country.ImageUrl = $"{_publicRoute.TrimEnd('/')}/{country.ImageUrl.TrimStart('/')}";
                }
            }

            return list.OrderBy(x => x.CountryName).ToList();
        }

        public async Task<SaveCountryResult> SaveCountry(SavePackageCountryRequest request)
        {
            if (string.IsNullOrWhiteSpace(request.CountryName))
            {
                return new SaveCountryResult { Success = false, Message = "Country name is required" };
            }

            // Starting from the existing image lets an update without a new upload keep its
            // picture; a null existing value becomes empty and later fails the image check.
            var fileName = request.ExistingImageUrl ?? string.Empty;

            if (request.ImageStream != null && !string.IsNullOrEmpty(request.ImageOriginalName))
            {
                try
                {
                    // Any exception from saving, including the extension check in SaveImageAsync,
                    // is logged and reported as a failed image save before the repository is
                    // touched.
                    fileName = await SaveImageAsync(request.ImageStream, request.ImageOriginalName);
                }
                catch (Exception ex)
                {
                    _logger.LogError(ex, "Failed to save package country image");
                    return new SaveCountryResult { Success = false, Message = "Failed to save image" };
                }
            }

            if (string.IsNullOrEmpty(fileName))
            {
                return new SaveCountryResult { Success = false, Message = "Please choose an image" };
            }

            try
            {
                var result = await _repository.InsertOrUpdate(
                    request.CountryName.Trim(),
                    fileName,
                    request.CountryId,
                    request.CountryNameArabic ?? string.Empty,
                    request.IataBranchId);

                // The repository signals a duplicate name with -1; any other value of 0 or below
                // is a generic failure.
                if (result == -1)
                {
                    return new SaveCountryResult { Success = false, Message = "Country name already exists" };
                }

                if (result <= 0)
                {
                    return new SaveCountryResult { Success = false, Message = "Error occurred while saving" };
                }

                return new SaveCountryResult
                {
                    Success = true,
                    Message = request.CountryId > 0 ? "Updated successfully" : "Added successfully",
                    ImageUrl = fileName,
                };
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "SaveCountry failed");
                return new SaveCountryResult { Success = false, Message = "Error occurred while saving" };
            }
        }

        public async Task<bool> ToggleActive(int countryId)
        {
            // The country is matched by comparing its string CountryId with countryId.ToString()
            // ordinally, so a stored value such as "07" would not match 7.
            var existing = (await _repository.GetPackageCountries(true))
                .FirstOrDefault(x => string.Equals(x.CountryId, countryId.ToString(), StringComparison.Ordinal));

            if (existing == null)
            {
                return false;
            }

            // The new state is the opposite of the one just read; when no row is found, the method
            // returns false before any write.
            var newActive = !existing.IsActive;
            var rows = await _repository.DisablePackageCountry(countryId, newActive);
            return rows > 0;
        }

        public async Task<bool> DeleteCountry(string countryName)
        {
            if (string.IsNullOrWhiteSpace(countryName))
            {
                return false;
            }

            var rows = await _repository.DeletePackageCountry(countryName);
            return rows > 0;
        }

        private async Task<string> SaveImageAsync(Stream stream, string originalName)
        {
            // Lowercasing makes the check case-insensitive, so "Photo.JPG" passes as ".jpg"; a
            // name with no extension gives an empty string and is rejected.
            var ext = Path.GetExtension(originalName).ToLowerInvariant();
            if (ext != ".png" && ext != ".jpg" && ext != ".jpeg")
            {
                throw new InvalidOperationException("Only PNG/JPG images are allowed");
            }

            // The file name is the fixed prefix plus the UTC time to the millisecond, and the
            // string the storage call returns becomes the saved image name.
            var timestamp = DateTime.UtcNow.ToString("yyyyMMddHHmmssfff");
            var fileName = $"pkg_country_{timestamp}{ext}";
            return await _imageStorage.SaveAsync(stream, fileName, "StaticPackageCountry");
        }
    }

    public class PackageCountryStorageOptions : IPackageCountryStorageOptions
    {
        public string UploadRoot { get; set; } = string.Empty;

        public string PublicRoute { get; set; } = "/uploads/packagecountry";
    }
}
