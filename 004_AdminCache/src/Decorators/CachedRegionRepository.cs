/*
 * Caches region lists per regionId under one region tag and reads through to storage on a miss. A
 * save that affects rows, or a delete that returns true, clears every region entry. The next read
 * of any regionId then refetches.
 */
using Admin.DTO;
using Admin.Repository.Region;
using Microsoft.Extensions.Caching.Hybrid;

namespace Admin.Cache.Decorators;

internal sealed class CachedRegionRepository : IRegionRepository
{
    private readonly IRegionRepository _inner;
    private readonly HybridCache _cache;

    public CachedRegionRepository(IRegionRepository inner, HybridCache cache)
    {
        _inner = inner;
        _cache = cache;
    }

    public async Task<List<RegionNameDTO>> GetRegions(long regionId = 0)
    {
        // Every regionId value, including the default 0, is cached as its own entry under the
        // shared tag.
        return await _cache.GetOrCreateAsync(
            CacheKeys.RegionAll(regionId),
            async _ => await _inner.GetRegions(regionId),
            options: CacheDurations.Lookups,
            tags: new[] { "tag:region:v1" });
    }

    public async Task<int> SaveRegion(RegionNameDTO region)
    {
        var rows = await _inner.SaveRegion(region);
        // Zero or fewer rows leaves the cache untouched. Any positive count flushes all region
        // entries, not only the one for this region.
        if (rows > 0) await InvalidateAll();
        return rows;
    }

    public async Task<bool> DeleteRegion(long regionId, bool isOnlyDisable)
    {
        var ok = await _inner.DeleteRegion(regionId, isOnlyDisable);
        // The flush covers soft disables too, since isOnlyDisable can change what later reads
        // return.
        if (ok) await InvalidateAll();
        return ok;
    }

    private async Task InvalidateAll() => await _cache.RemoveByTagAsync("tag:region:v1");
}
