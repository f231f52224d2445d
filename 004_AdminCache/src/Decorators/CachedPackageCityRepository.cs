/*
 * Caches the package city list separately for the B2B and non-B2B cases, and removes both entries
 * through their shared tag after any write that succeeds.
 */
using Admin.DTO;
using Admin.Repository.PackageMasters;
using Microsoft.Extensions.Caching.Hybrid;

namespace Admin.Cache.Decorators;

internal sealed class CachedPackageCityRepository : IPackageCityRepository
{
    private readonly IPackageCityRepository _inner;
    private readonly HybridCache _cache;

    public CachedPackageCityRepository(IPackageCityRepository inner, HybridCache cache)
    {
        _inner = inner;
        _cache = cache;
    }

    public async Task<List<PackageCityDTO>> GetCities(bool isB2b) =>
        await _cache.GetOrCreateAsync(
            CacheKeys.PackageCities(isB2b),
            async _ => await _inner.GetCities(isB2b),
            CacheDurations.Lookups,
            tags: ["tag:package-city:v1"]);

    public async Task<long> InsertOrUpdate(string cityName, string imageUrl, int cityId,
        string cityNameArabic, int iataBranchId)
    {
        // The inner call returns the city id, so a positive id counts as success; zero or less
        // leaves the cache unchanged.
        var id = await _inner.InsertOrUpdate(cityName, imageUrl, cityId, cityNameArabic, iataBranchId);
        if (id > 0) await InvalidateAll();
        return id;
    }

    public async Task<int> DisableCity(int cityId, bool isActive)
    {
        // Either value of isActive can change which cities both lists contain, so any positive row
        // count clears the full tag group.
        var rows = await _inner.DisableCity(cityId, isActive);
        if (rows > 0) await InvalidateAll();
        return rows;
    }

    private async Task InvalidateAll() =>
        await _cache.RemoveByTagAsync("tag:package-city:v1").AsTask();
}
