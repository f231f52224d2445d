/*
 * Caches currency reads in HybridCache under the currency tag: display lists keyed by the
 * isDisplay value, branch lists keyed by IATA branch id, and single currencies by id. Save and
 * ToggleDisplayStatus run against the inner repository. When rows changed, they remove the tag and
 * a separate lookup key.
 */
using Admin.DTO;
using Admin.Repository.Currency;
using Microsoft.Extensions.Caching.Hybrid;

namespace Admin.Cache.Decorators;

/// <summary>
/// Cache decorator over <see cref="ICurrencyRepository"/>.
/// Caches lookups for display + branch dropdowns; single detail by ID.
/// Invalidates entire currency + lookup families on any Save/ToggleDisplayStatus.
/// </summary>
internal sealed class CachedCurrencyRepository : ICurrencyRepository
{
    private readonly ICurrencyRepository _inner;
    private readonly HybridCache _cache;

    public CachedCurrencyRepository(ICurrencyRepository inner, HybridCache cache)
    {
        _inner = inner;
        _cache = cache;
    }

    public async Task<List<CurrencyDTO>> GetByDisplay(int isDisplay)
    {
        // Every distinct isDisplay value is stored under its own key, and one currency can sit in
        // several of these lists. For that reason writes clear the whole tag rather than single
        // keys.
        return await _cache.GetOrCreateAsync(
            CacheKeys.CurrencyByDisplay(isDisplay),
            async _ => await _inner.GetByDisplay(isDisplay),
            CacheDurations.Lookups,
            tags: new[] { "tag:currency:v1" });
    }

    public async Task<List<CurrencyDTO>> GetAllForBranch(int iataBranchId)
    {
        return await _cache.GetOrCreateAsync(
            CacheKeys.CurrencyAllForBranch(iataBranchId),
            async _ => await _inner.GetAllForBranch(iataBranchId),
            CacheDurations.Lookups,
            tags: new[] { "tag:currency:v1" });
    }

    public async Task<CurrencyDTO?> GetById(int currencyMainId)
    {
        return await _cache.GetOrCreateAsync(
            CacheKeys.CurrencyById(currencyMainId),
            async _ => await _inner.GetById(currencyMainId),
            CacheDurations.Detail,
            tags: new[] { "tag:currency:v1" });
    }

    public async Task<int> Save(CurrencyDTO currency)
    {
        var rows = await _inner.Save(currency);
        if (rows > 0) await InvalidateAll();
        return rows;
    }

    public async Task<int> ToggleDisplayStatus(int currencyMainId)
    {
        // A positive row count clears all currency entries, since the toggled currency can appear
        // in display and branch lists as well as in its own detail entry.
        var rows = await _inner.ToggleDisplayStatus(currencyMainId);
        if (rows > 0) await InvalidateAll();
        return rows;
    }

    /// <summary>
    /// Invalidates the entire currency family — all/display lists, by-id —
    /// and the <c>lookup:currencies:v1</c> entry.
    /// </summary>
    private async Task InvalidateAll()
    {
        // The tag is removed first and the lookup key by name second, so if the tag removal
        // throws, the lookup entry stays.
        await _cache.RemoveByTagAsync("tag:currency:v1");
        await _cache.RemoveAsync("lookup:currencies:v1");
    }
}
