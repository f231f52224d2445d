/*
 * Wraps a transport company repository so reads are served from a HybridCache, and every list and
 * detail entry carries one shared tag. Saves and deletes go straight to the wrapped repository,
 * and when they succeed, all entries under that tag are dropped.
 */
using Admin.DTO;
using Admin.Repository.TransportCompany;
using Microsoft.Extensions.Caching.Hybrid;

namespace Admin.Cache.Decorators;

internal sealed class CachedTransportCompanyRepository : ITransportCompanyRepository
{
    private readonly ITransportCompanyRepository _inner;
    private readonly HybridCache _cache;

    public CachedTransportCompanyRepository(ITransportCompanyRepository inner, HybridCache cache)
    {
        _inner = inner;
        _cache = cache;
    }

    /// <summary>
    /// The key depends on onlyActive, so the active-only list and the full list are cached apart.
    /// </summary>
    public async Task<List<TransportCompanyDTO>> GetList(bool onlyActive)
        => await _cache.GetOrCreateAsync(
            CacheKeys.TransportCompanyList(onlyActive),
            async _ => await _inner.GetList(onlyActive),
            CacheDurations.Lookups,
            tags: ["tag:transport-company:v1"]);

    public async Task<TransportCompanyDTO> GetById(long id)
        => await _cache.GetOrCreateAsync(
            CacheKeys.TransportCompanyById(id),
            async _ => await _inner.GetById(id),
            CacheDurations.Detail,
            tags: ["tag:transport-company:v1"]);

    public async Task<long> Save(TransportCompanyDTO dto)
    {
        long id = await _inner.Save(dto);
        // Only a positive id counts as a saved company; otherwise the cache is kept.
        if (id > 0) await InvalidateAll();
        return id;
    }

    public async Task<int> Delete(long id, bool onlyDisable)
    {
        int rows = await _inner.Delete(id, onlyDisable);
        // The whole tag is cleared because a changed company affects both list entries and its own
        // detail entry.
        if (rows > 0) await InvalidateAll();
        return rows;
    }

    /// <summary>
    /// This string must match the tag given in GetList and GetById, or those entries survive
    /// invalidation.
    /// </summary>
    private async Task InvalidateAll()
        => await _cache.RemoveByTagAsync("tag:transport-company:v1");
}
