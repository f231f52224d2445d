/*
 * Caches the full translation-row list and the language list, both under the same resources tag. A
 * successful save or delete of any resource clears both entries together. Each entry has its own
 * duration: Resources for rows and Stable for languages.
 */
using Admin.DTO;
using Admin.Repository.ResourceKeys;
using Microsoft.Extensions.Caching.Hybrid;

namespace Admin.Cache.Decorators;

internal sealed class CachedResourceKeyRepository : IResourceKeyRepository
{
    private readonly IResourceKeyRepository _inner;
    private readonly HybridCache _cache;

    public CachedResourceKeyRepository(IResourceKeyRepository inner, HybridCache cache)
    {
        _inner = inner;
        _cache = cache;
    }

    public async Task<List<ResourceRowDTO>> GetAllRows()
    {
        return await _cache.GetOrCreateAsync(
            "resource:all-rows:v1",
            async _ => await _inner.GetAllRows(),
            options: CacheDurations.Resources,
            tags: new[] { "tag:resources:v1" });
    }

    public async Task<List<ResourceLanguageDTO>> GetLanguages()
    {
        // Because languages share the resources tag, every resource save or delete also drops this
        // entry. It is then refetched on the next call even though the language list itself was
        // not written.
        return await _cache.GetOrCreateAsync(
            "resource:languages:v1",
            async _ => await _inner.GetLanguages(),
            options: CacheDurations.Stable,
            tags: new[] { "tag:resources:v1" });
    }

    public async Task<bool> SaveResource(string resourceName, string resourceValue, string cultureName, bool isApp)
    {
        var ok = await _inner.SaveResource(resourceName, resourceValue, cultureName, isApp);
        // Only a true result flushes. The single tag flush then covers every culture and both
        // isApp variants, because all rows live in one cached list.
        if (ok) await InvalidateAll();
        return ok;
    }

    public async Task<int> Delete(int resourceId)
    {
        var rows = await _inner.Delete(resourceId);
        // A positive row count triggers the flush. Zero, such as an unknown resourceId, leaves
        // both cached lists as they are.
        if (rows > 0) await InvalidateAll();
        return rows;
    }

    private async Task InvalidateAll() => await _cache.RemoveByTagAsync("tag:resources:v1");
}
