/*
 * Passes package lookups and availability checks to the repository and turns exceptions into
 * logged empty lists. Check returns an empty list without calling the repository unless the
 * request exists, names a package id above 0 and has both search dates.
 */
using Admin.DTO;
using Admin.Repository.PackageAvailabilityCheck;
using Microsoft.Extensions.Logging;

namespace Admin.Services.PackageAvailabilityCheck
{
    public class PackageAvailabilityCheckService : IPackageAvailabilityCheckService
    {
        private readonly IPackageAvailabilityCheckRepository _repository;
        private readonly ILogger<PackageAvailabilityCheckService> _logger;

        public PackageAvailabilityCheckService(
            IPackageAvailabilityCheckRepository repository,
            ILogger<PackageAvailabilityCheckService> logger)
        {
            _repository = repository;
            _logger = logger;
        }

        public async Task<List<PackageLookupItemDTO>> ListPackages(long currentUserId)
        {
            try
            {
                return await _repository.ListPackages();
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Package lookup failed");
                // An empty result here looks the same as having no packages; only the log records
                // the failure.
                return new List<PackageLookupItemDTO>();
            }
        }

        public async Task<List<PackageAvailabilityRowDTO>> Check(PackageAvailabilityCheckRequest req, long currentUserId)
        {
            // Every guard answers with an empty list rather than an error, so callers see invalid
            // input and no availability the same way.
            if (req == null)
            {
                return new List<PackageAvailabilityRowDTO>();
            }

            if (req.PackageId <= 0)
            {
                return new List<PackageAvailabilityRowDTO>();
            }

            // Only the presence of both dates is tested; their order goes to the repository
            // unchanged.
            if (!req.SearchFromDate.HasValue || !req.SearchToDate.HasValue)
            {
                return new List<PackageAvailabilityRowDTO>();
            }

            try
            {
                return await _repository.Check(req);
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Package availability check failed");
                return new List<PackageAvailabilityRowDTO>();
            }
        }
    }
}
