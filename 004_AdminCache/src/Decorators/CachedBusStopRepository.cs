/*
 * Caches bus-stop lists, keyed by the onlyActive flag, and single stops by id in HybridCache under
 * one tag. Save and Delete call the inner repository first. When it reports a positive id or row
 * count, they remove the whole tag, so both lists and every cached stop reload.
 */
using Admin.DTO;
using Admin.Repository.BusStop;
using Microsoft.Extensions.Caching.Hybrid;

namespace Admin.Cache.Decorators;

/// <summary>
/// Cache decorator over <see cref="IBusStopRepository"/>.
/// Save and Delete clear the whole bus-stop tag.
/// </summary>
internal sealed class CachedBusStopRepository : IBusStopRepository
{
    private readonly IBusStopRepository _inner;
    private readonly HybridCache _cache;

    public CachedBusStopRepository(IBusStopRepository inner, HybridCache cache)
    {
        _inner = inner;
        _cache = cache;
    }

    public async Task<List<BusStopDTO>> GetList(bool onlyActive)
    {
        return await _cache.GetOrCreateAsync(
            CacheKeys.BusStopList(onlyActive),
            async _ => await _inner.GetList(onlyActive),
            CacheDurations.Lookups,
            tags: new[] { "tag:bus-stop:v1" });
    }

    public async Task<BusStopDTO?> GetById(long id)
    {
        // Each stop is cached under its own key with the Detail options. A save of any stop clears
        // all such entries, not just the one that changed.
        return await _cache.GetOrCreateAsync(
            CacheKeys.BusStopById(id),
            async _ => await _inner.GetById(id),
            CacheDurations.Detail,
            tags: new[] { "tag:bus-stop:v1" });
    }

    public async Task<long> Save(BusStopDTO dto)
    {
        var id = await _inner.Save(dto);
        if (id > 0) await InvalidateAll();
        return id;
    }

    public async Task<int> Delete(long id, bool onlyDisable)
    {
        // onlyDisable passes through to the inner repository; either way, a positive row count
        // clears the tag.
        var rows = await _inner.Delete(id, onlyDisable);
        if (rows > 0) await InvalidateAll();
        return rows;
    }

    private async Task InvalidateAll()
    {
        await _cache.RemoveByTagAsync("tag:bus-stop:v1");
    }
}
