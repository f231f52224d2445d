/*
 * Caches package category lists per categoryId and clears all of them after a successful save.
 */
using Admin.DTO;
using Admin.Repository.PackageMasters;
using Microsoft.Extensions.Caching.Hybrid;

namespace Admin.Cache.Decorators;

internal sealed class CachedPackageCategoryRepository : IPackageCategoryRepository
{
    private readonly IPackageCategoryRepository _inner;
    private readonly HybridCache _cache;

    public CachedPackageCategoryRepository(IPackageCategoryRepository inner, HybridCache cache)
    {
        _inner = inner;
        _cache = cache;
    }

    public async Task<List<CategoryNameDTO>> GetCategories(long categoryId = 0L) =>
        await _cache.GetOrCreateAsync(
            CacheKeys.PackageCategories(categoryId),
            async _ => await _inner.GetCategories(categoryId),
            CacheDurations.Lookups,
            tags: ["tag:package-category:v1"]);

    public async Task<bool> SaveCategory(CategoryNameDTO dto)
    {
        // SaveCategory reports success as a bool, so false leaves the cache untouched.
        var ok = await _inner.SaveCategory(dto);
        if (ok) await InvalidateAll();
        return ok;
    }

    /// <summary>
    /// A save can affect the list for any categoryId, and those keys cannot be enumerated, so the
    /// whole tag group is removed instead of individual keys.
    /// </summary>
    private async Task InvalidateAll() =>
        await _cache.RemoveByTagAsync("tag:package-category:v1").AsTask();
}
