/*
 * Read-through cache for package styles. Each styleId and onlyActive combination is its own entry,
 * and all of them share one tag. A successful save or delete removes every entry by that tag at
 * once, so no key needs to be listed.
 */
using Admin.DTO;
using Admin.Repository.PackageMasters;
using Microsoft.Extensions.Caching.Hybrid;

namespace Admin.Cache.Decorators;

internal sealed class CachedPackageStyleRepository : IPackageStyleRepository
{
    private readonly IPackageStyleRepository _inner;
    private readonly HybridCache _cache;

    public CachedPackageStyleRepository(IPackageStyleRepository inner, HybridCache cache)
    {
        _inner = inner;
        _cache = cache;
    }

    public async Task<List<StaticPackageStyleDTO>> GetStyles(long styleId = 0, bool onlyActive = false)
    {
        return await _cache.GetOrCreateAsync(
            CacheKeys.PackageStyles(styleId, onlyActive),
            async _ => await _inner.GetStyles(styleId, onlyActive),
            options: CacheDurations.Lookups,
            tags: new[] { "tag:package-style:v1" });
    }

    public async Task<bool> SaveStyle(StaticPackageStyleDTO dto)
    {
        var ok = await _inner.SaveStyle(dto);
        // On false the cache is left as is. On true the tag-wide flush also drops any per-styleId
        // entries and active-only lists that include the edited style.
        if (ok) await InvalidateAll();
        return ok;
    }

    public async Task<bool> DeleteStyle(long styleId, bool onlyDisable)
    {
        var ok = await _inner.DeleteStyle(styleId, onlyDisable);
        // With onlyDisable set, the style may drop out of active-only results while still
        // appearing in full lists. The tag flush rebuilds both on the next read.
        if (ok) await InvalidateAll();
        return ok;
    }

    private async Task InvalidateAll()
    {
        await _cache.RemoveByTagAsync("tag:package-style:v1");
    }
}
