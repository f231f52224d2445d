/*
 * Read-through cache for package themes, one entry per themeId and onlyActive pair, all under a
 * single theme tag. Writes are delegated first, and only a true result triggers removal of every
 * tagged entry.
 */
using Admin.DTO;
using Admin.Repository.PackageMasters;
using Microsoft.Extensions.Caching.Hybrid;

namespace Admin.Cache.Decorators;

internal sealed class CachedPackageThemeRepository : IPackageThemeRepository
{
    private readonly IPackageThemeRepository _inner;
    private readonly HybridCache _cache;

    public CachedPackageThemeRepository(IPackageThemeRepository inner, HybridCache cache)
    {
        _inner = inner;
        _cache = cache;
    }

    public async Task<List<StaticPackageThemeDTO>> GetThemes(long themeId = 0, bool onlyActive = false)
    {
        return await _cache.GetOrCreateAsync(
            CacheKeys.PackageThemes(themeId, onlyActive),
            async _ => await _inner.GetThemes(themeId, onlyActive),
            options: CacheDurations.Lookups,
            tags: new[] { "tag:package-theme:v1" });
    }

    public async Task<bool> SaveTheme(StaticPackageThemeDTO dto)
    {
        var ok = await _inner.SaveTheme(dto);
        // A false result skips invalidation, so the cached lists stay exactly as they were before
        // the attempt.
        if (ok) await InvalidateAll();
        return ok;
    }

    public async Task<bool> DeleteTheme(long themeId, bool onlyDisable)
    {
        var ok = await _inner.DeleteTheme(themeId, onlyDisable);
        // Deleting or only disabling a theme can change the full lists, the active-only lists and
        // per-id entries alike. For that reason the whole tag is cleared rather than a single key.
        if (ok) await InvalidateAll();
        return ok;
    }

    private async Task InvalidateAll()
    {
        await _cache.RemoveByTagAsync("tag:package-theme:v1");
    }
}
