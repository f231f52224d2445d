/*
 * Serves the package admin screens: it lists packages filtered by branch and currency, loads one
 * package for editing, saves it with new images and renumbered itinerary days, deletes or toggles
 * it, and builds the form's lookup data. Image references take two forms. The database holds bare
 * storage references. GetById adds the public route through PrefixUrl, and Save removes it again
 * through StripPrefix, so a package loaded and saved unchanged keeps the same stored values. New
 * uploads are written through the image storage before the repository save, and their returned
 * references are added to the package's image list.
 */
using Admin.DTO;
using Admin.Repository.IATABranch;
using Admin.Repository.Package;
using Admin.Repository.PackageCountry;
using Admin.Repository.PackageMasters;
using Admin.Repository.Region;
using Admin.Services.Storage;
using Microsoft.Extensions.Logging;

namespace Admin.Services.Package
{
    /// <summary>
    /// Keeps no state beyond the injected repositories, storage options, image storage and logger,
    /// so each call works only on its arguments and what the repositories return.
    /// </summary>
    public class PackageService : IPackageService
    {
        private readonly IPackageRepository _packageRepository;
        private readonly IRegionRepository _regionRepository;
        private readonly IPackageThemeRepository _packageThemeRepository;
        private readonly IPackageStyleRepository _packageStyleRepository;
        private readonly IPackageCountryRepository _packageCountryRepository;
        private readonly IPackageCityRepository _packageCityRepository;
        private readonly IPackageCategoryRepository _packageCategoryRepository;
        private readonly IIATABranchRepository _iataBranchRepository;
        /// <summary>
        /// Supplies PublicRoute, the prefix that PrefixUrl adds and StripPrefix removes; both
        /// helpers read it on every call.
        /// </summary>
        private readonly IPackageStorageOptions _storage;
        private readonly IImageStorage _imageStorage;
        private readonly ILogger<PackageService> _logger;

        public PackageService(
            IPackageRepository packageRepository,
            IRegionRepository regionRepository,
            IPackageThemeRepository packageThemeRepository,
            IPackageStyleRepository packageStyleRepository,
            IPackageCountryRepository packageCountryRepository,
            IPackageCityRepository packageCityRepository,
            IPackageCategoryRepository packageCategoryRepository,
            IIATABranchRepository iataBranchRepository,
            IPackageStorageOptions storage,
            IImageStorage imageStorage,
            ILogger<PackageService> logger)
        {
            _packageRepository = packageRepository;
            _regionRepository = regionRepository;
            _packageThemeRepository = packageThemeRepository;
            _packageStyleRepository = packageStyleRepository;
            _packageCountryRepository = packageCountryRepository;
            _packageCityRepository = packageCityRepository;
            _packageCategoryRepository = packageCategoryRepository;
            _iataBranchRepository = iataBranchRepository;
            _storage = storage;
            _imageStorage = imageStorage;
            _logger = logger;
        }

        /// <summary>
        /// Loads every package and then filters in memory. A null, zero or negative branch id skips
        /// the branch filter, and a null or empty currency skips the currency filter. The result is
        /// always sorted by PackageId from highest to lowest.
        /// </summary>
        public async Task<List<PackageListItemDTO>> GetAll(int? iataBranchId, string? baseCurrency)
        {
            var raw = await _packageRepository.GetAllPackages();

            if (iataBranchId.HasValue && iataBranchId.Value > 0)
            {
                // A package matches when its main IataBranchID equals the id, or when the id
                // appears as a whole item in the comma-separated IATABranchIDs. So branch 5
                // matches "3,5,12" but not "15,25".
                var target = iataBranchId.Value.ToString();
                raw = raw.Where(x =>
                        x.IataBranchID == iataBranchId.Value ||
                        (x.IATABranchIDs != null && x.IATABranchIDs.Split(',').Contains(target)))
                    .ToList();
            }

            if (!string.IsNullOrEmpty(baseCurrency))
            {
                // The comparison ignores case, so a request for "kwd" keeps packages stored as
                // "KWD".
                raw = raw.Where(x => string.Equals(x.Currency, baseCurrency, StringComparison.OrdinalIgnoreCase))
                    .ToList();
            }

            return raw.OrderByDescending(x => x.PackageId).ToList();
        }

        public async Task<PackageItemDTO?> GetById(long id)
        {
            // A package the repository does not find gives null, and the caller treats that as not
            // found.
            var pkg = await _packageRepository.GetPackage(id);
            if (pkg == null) return null;

            // Repository returns raw filenames (or full URLs for legacy data).
            // Image "path" on the wire includes the public route prefix
            // so the UI can drop it straight into <img src=...>.
            for (var i = 0; i < pkg.PacakgeImage.Count; i++)
                pkg.PacakgeImage[i] = PrefixUrl(pkg.PacakgeImage[i]);

            return pkg;
        }

        /// <summary>
        /// Persist a package. New images arrive as base64 in
        /// <see cref="SavePackageRequest.NewImages"/>; the service decodes,
        /// writes them through the storage abstraction, and appends the
        /// returned references to the package's <see cref="PackageItemDTO.PacakgeImage"/>.
        /// </summary>
        public async Task<SavePackageResult> Save(SavePackageRequest req)
        {
            // The request's package object is changed in place before it reaches the repository:
            // image references are added and rewritten, UniqueImageId may be filled, and itinerary
            // day ids are overwritten.
            var pkg = req.Package;

            // Validation
            if (string.IsNullOrWhiteSpace(pkg.Packagename))
                return new SavePackageResult { Success = false, Message = "Package name is required" };
            if (string.IsNullOrWhiteSpace(pkg.Currency))
                return new SavePackageResult { Success = false, Message = "Currency is required" };
            // Checks run in order and the first failure is returned, so a request with neither
            // name nor currency reports only the missing name; a duration of 0 or below fails.
            if (pkg.Duration <= 0)
                return new SavePackageResult { Success = false, Message = "Duration must be at least 1 day" };

            // Save newly uploaded images; append resulting path into package.
            if (req.NewImages != null && req.NewImages.Count > 0)
            {
                // Images are saved one at a time in request order. The first failure stops the
                // loop and returns without calling the repository. Images written earlier in the
                // loop stay in storage, and their references exist only in the in-memory package.
                foreach (var img in req.NewImages)
                {
                    try
                    {
                        var reference = await SaveImageAsync(img);
                        pkg.PacakgeImage.Add(reference);
                    }
                    catch (Exception ex)
                    {
                        _logger.LogError(ex, "Failed to save package image {Name}", img.FileName);
                        return new SavePackageResult { Success = false, Message = $"Failed to save image '{img.FileName}'" };
                    }
                }
            }

            // The form may also pass back already-saved images that carry the
            // public-route prefix (e.g. "/uploads/..."). Strip that so the DB
            // stores only the storage reference.
            for (var i = 0; i < pkg.PacakgeImage.Count; i++)
                pkg.PacakgeImage[i] = StripPrefix(pkg.PacakgeImage[i]);

            // A zero UniqueImageId becomes Random.Shared.Next(1000, 9999), which gives 1000 to
            // 9998 because the upper bound is exclusive; any non-zero value from the form is kept.
            if (pkg.UniqueImageId == 0)
                pkg.UniqueImageId = Random.Shared.Next(1000, 9999);

            // Re-number itinerary days for consistency.
            if (pkg.Itineray?.Days != null && pkg.Itineray.Days.Count > 0)
            {
                // Day ids are overwritten from list position, so days arriving with ids 4, 2, 9
                // are stored as 1, 2, 3 in the same order.
                for (var i = 0; i < pkg.Itineray.Days.Count; i++)
                    pkg.Itineray.Days[i].DayId = i + 1;
            }

            try
            {
                // The returned id decides success: any value above zero is reported as the saved
                // PackageId. Zero or below, and any thrown exception, give the same generic
                // failure message.
                var id = await _packageRepository.SavePackage(pkg);
                return new SavePackageResult
                {
                    Success = id > 0,
                    PackageId = id,
                    Message = id > 0 ? "Saved successfully" : "Error occurred while saving"
                };
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "SavePackage failed");
                return new SavePackageResult { Success = false, Message = "Error occurred while saving" };
            }
        }

        public async Task<bool> Delete(long id)
        {
            // True only when DeletePackage returns a number above zero.
            return await _packageRepository.DeletePackage(id) > 0;
        }

        public async Task<bool> ToggleActive(long id)
        {
            // The id goes straight to ActivatePackage, and the new state is decided there, not
            // here; only a positive result counts as success.
            return await _packageRepository.ActivatePackage(id) > 0;
        }

        public async Task<PackageBootstrapDTO> GetBootstrap(int? iataBranchId)
        {
            // The currency list is fixed in code; each option's Key is the currency code and its
            // Value is the display label.
            var bootstrap = new PackageBootstrapDTO
            {
                Currencies = new List<CurrencyOption>
                {
                    new() { Key = "KWD", Value = "Kuwaiti Dinar (KWD)" },
                    new() { Key = "USD", Value = "US Dollar (USD)"      },
                    new() { Key = "AED", Value = "UAE Dirham (AED)"     },
                    new() { Key = "SAR", Value = "Saudi Riyal (SAR)"    },
                    new() { Key = "BHD", Value = "Bahraini Dinar (BHD)" },
                    new() { Key = "QAR", Value = "Qatari Riyal (QAR)"   },
                    new() { Key = "OMR", Value = "Omani Rial (OMR)"     },
                    new() { Key = "EUR", Value = "Euro (EUR)"           },
                    new() { Key = "GBP", Value = "British Pound (GBP)"  },
                }
            };

            // Each lookup is wrapped so a partial failure doesn't sink the page.
            try { bootstrap.Regions    = await _regionRepository.GetRegions(0); }           catch (Exception ex) { _logger.LogError(ex, "Bootstrap regions failed"); }
            // This lookup and the ones after it follow the same pattern: a failure only logs and
            // leaves that property as PackageBootstrapDTO initialised it, and the later lookups
            // still run.
            try { bootstrap.Themes     = await _packageThemeRepository.GetThemes(0, false); } catch (Exception ex) { _logger.LogError(ex, "Bootstrap themes failed"); }
            try { bootstrap.Styles     = await _packageStyleRepository.GetStyles(0, false); } catch (Exception ex) { _logger.LogError(ex, "Bootstrap styles failed"); }
            try { bootstrap.Countries  = await _packageCountryRepository.GetPackageCountries(true); } catch (Exception ex) { _logger.LogError(ex, "Bootstrap countries failed"); }
            try { bootstrap.Cities     = await _packageCityRepository.GetCities(true); }    catch (Exception ex) { _logger.LogError(ex, "Bootstrap cities failed"); }
            try { bootstrap.Categories = await _packageCategoryRepository.GetCategories(0); } catch (Exception ex) { _logger.LogError(ex, "Bootstrap categories failed"); }

            // A branch option is added only for a positive id that the repository finds.
            if (iataBranchId.HasValue && iataBranchId.Value > 0)
            {
                try
                {
                    var branch = await _iataBranchRepository.GetIATAbranchesWithID(iataBranchId.Value);
                    if (branch != null)
                    {
                        bootstrap.Branches.Add(new BranchOption
                        {
                            IATABranchId = branch.IATABranchId,
                            BranchName = branch.BranchName,
                        });
                    }
                }
                catch (Exception ex) { _logger.LogError(ex, "Bootstrap branch failed"); }
            }

            return bootstrap;
        }

        // ---------- helpers ----------

        /// <summary>
        /// Validate + write an uploaded image through the storage abstraction.
        /// Returns the reference to store with the package.
        /// </summary>
        private async Task<string> SaveImageAsync(UploadedImage img)
        {
            // The extension is lower-cased before the check, so "Photo.JPG" passes. Any other
            // type, or a name with no extension, throws, and Save turns that into a failed result
            // naming the file.
            var ext = Path.GetExtension(img.FileName).ToLowerInvariant();
            if (ext is not (".png" or ".jpg" or ".jpeg"))
                throw new InvalidOperationException("Only PNG/JPG images are allowed");

            var stamp = DateTime.UtcNow.ToString("yyyyMMddHHmmssfff");
            // The uploaded name is ignored apart from its extension. The result is "pkg_", a
            // 17-digit UTC stamp to the millisecond, an underscore, a four-digit random number
            // and, for example, ".jpg".
            var fileName = $"pkg_{stamp}_{Random.Shared.Next(1000, 9999)}{ext}";

            // The decoded bytes are wrapped in a MemoryStream that is disposed once SaveAsync
            // completes; what SaveAsync returns is the reference kept with the package.
            using var ms = new MemoryStream(img.Content);
            return await _imageStorage.SaveAsync(ms, fileName, "StaticPackage");
        }

        /// <summary>
        /// Prepend the public route before sending the reference to a webapp.
        /// If the value is already an absolute URL it's returned unchanged.
        /// </summary>
        private string PrefixUrl(string? raw)
        {
            // Null or empty becomes an empty string, and values starting with "http" (which also
            // covers https) or "/" are left alone.
            if (string.IsNullOrEmpty(raw)) return string.Empty;
            if (raw.StartsWith("http", StringComparison.OrdinalIgnoreCase) || raw.StartsWith("/"))
                return raw;

            // Slashes are trimmed on both sides of the join so exactly one separates the parts; a
            // route "/uploads/pkg/" and reference "/a.jpg" give "/uploads/pkg/a.jpg".
            return _storage.PublicRoute.TrimEnd('/') + "/" + raw.TrimStart('/');
        }

        /// <summary>
        /// Strip the public-route prefix from a webapp-supplied path so the
        /// database stores only the bare reference. Idempotent — if the
        /// value is already a bare filename or an absolute (non-public-route)
        /// URL, it's returned unchanged.
        /// </summary>
        private string StripPrefix(string? raw)
        {
            if (string.IsNullOrEmpty(raw)) return string.Empty;

            // The prefix always ends in one slash and matching ignores case. With route
            // "/uploads/pkg", the value "/Uploads/pkg/a.jpg" becomes "a.jpg", while "/uploads/pkg"
            // alone or a full URL comes back unchanged.
            var prefix = _storage.PublicRoute.TrimEnd('/') + "/";
            if (!raw.StartsWith(prefix, StringComparison.OrdinalIgnoreCase))
                return raw;

            return raw.Substring(prefix.Length);
        }
    }
}
