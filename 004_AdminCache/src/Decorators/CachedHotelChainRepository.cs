/*
 * Caches hotel-chain lists, one per onlyActive flag, and single chains by id in HybridCache, all
 * tagged together. Save and Delete write through the inner repository. On a positive id or row
 * count they drop the whole tag, so every list and detail entry reloads on its next read.
 */
using Admin.DTO;
using Admin.Repository.HotelChain;
using Microsoft.Extensions.Caching.Hybrid;

namespace Admin.Cache.Decorators;

/// <summary>
/// Cache decorator over <see cref="IHotelChainRepository"/>.
/// Save and Delete clear the whole hotel-chain tag.
/// </summary>
internal sealed class CachedHotelChainRepository : IHotelChainRepository
{
    private readonly IHotelChainRepository _inner;
    private readonly HybridCache _cache;

    public CachedHotelChainRepository(IHotelChainRepository inner, HybridCache cache)
    {
        _inner = inner;
        _cache = cache;
    }

    public async Task<List<HotelChainDTO>> GetList(bool onlyActive)
    {
        return await _cache.GetOrCreateAsync(
            CacheKeys.HotelChainList(onlyActive),
            async _ => await _inner.GetList(onlyActive),
            CacheDurations.Lookups,
            tags: new[] { "tag:hotel-chain:v1" });
    }

    public async Task<HotelChainDTO?> GetById(long id)
    {
        return await _cache.GetOrCreateAsync(
            CacheKeys.HotelChainById(id),
            async _ => await _inner.GetById(id),
            CacheDurations.Detail,
            tags: new[] { "tag:hotel-chain:v1" });
    }

    public async Task<long> Save(HotelChainDTO dto)
    {
        // Save returns the chain's id; a value of 0 or below is treated as no change and keeps the
        // cache.
        var id = await _inner.Save(dto);
        if (id > 0) await InvalidateAll();
        return id;
    }

    public async Task<int> Delete(long id, bool onlyDisable)
    {
        var rows = await _inner.Delete(id, onlyDisable);
        if (rows > 0) await InvalidateAll();
        return rows;
    }

    private async Task InvalidateAll()
    {
        // One tag removal clears every key this class creates, so reads added later with the same
        // tag need no extra cleanup here.
        await _cache.RemoveByTagAsync("tag:hotel-chain:v1");
    }
}
