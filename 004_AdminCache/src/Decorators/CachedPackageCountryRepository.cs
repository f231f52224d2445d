/*
 * Serves package-country lists from the hybrid cache, keyed by the B2B flag, and calls the wrapped
 * repository only on a miss. Each write goes to storage first, and the cache is flushed only after
 * the inner call reports success. Flushing after the write, not before, means a read running in
 * between cannot put pre-write data back into the cache.
 */
using Admin.DTO;
using Admin.Repository.PackageCountry;
using Microsoft.Extensions.Caching.Hybrid;

namespace Admin.Cache.Decorators;

/// <summary>
/// Cached wrapper around <see cref="IPackageCountryRepository"/>. Cache
/// invalidation is wholesale flush of the package-country tag on any
/// successful write.
/// </summary>
internal sealed class CachedPackageCountryRepository : IPackageCountryRepository
{
    private readonly IPackageCountryRepository _inner;
    private readonly HybridCache _cache;

    public CachedPackageCountryRepository(IPackageCountryRepository inner, HybridCache cache)
    {
        _inner = inner;
        _cache = cache;
    }

    /// <summary>
    /// Both isB2b variants carry the same tag, so one flush clears the B2B and non-B2B lists
    /// together. HybridCache merges concurrent misses on the same key into a single storage call.
    /// </summary>
    public async Task<List<PackageCountryDTO>> GetPackageCountries(bool isB2b)
    {
        return await _cache.GetOrCreateAsync(
            CacheKeys.PackageCountries(isB2b),
            async _ => await _inner.GetPackageCountries(isB2b),
            options: CacheDurations.Lookups,
            tags: new[] { "tag:package-country:v1" });
    }

    public async Task<long> InsertOrUpdate(string countryName, string imageUrl, int countryId,
        string countryNameArabic, int iataBranchId)
    {
        var id = await _inner.InsertOrUpdate(countryName, imageUrl, countryId, countryNameArabic, iataBranchId);
        // An id of zero or less counts as nothing saved and leaves the cache alone. If the inner
        // call throws, no flush runs and the exception reaches the caller.
        if (id > 0) await InvalidateAll();
        return id;
    }

    public async Task<int> DisablePackageCountry(int countryId, bool isActive)
    {
        var rows = await _inner.DisablePackageCountry(countryId, isActive);
        // The inner call reports affected rows here. Zero rows, such as an unknown countryId,
        // skips the flush.
        if (rows > 0) await InvalidateAll();
        return rows;
    }

    public async Task<long> DeletePackageCountry(string countryName)
    {
        var rows = await _inner.DeletePackageCountry(countryName);
        if (rows > 0) await InvalidateAll();
        return rows;
    }

    private async Task InvalidateAll()
    {
        await _cache.RemoveByTagAsync("tag:package-country:v1");
    }
}
