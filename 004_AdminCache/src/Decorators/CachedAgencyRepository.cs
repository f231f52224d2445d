/*
 * Wraps an agency repository so that its reads are served from HybridCache and any write clears
 * every agency entry at once. Reads range from filtered lists and single agencies to branch, HAP
 * and payment-gateway option lists, each stored under its own key and the shared agency tag.
 * Writes call the inner repository first and then InvalidateAll, which drops the tag and a
 * separate lookup key.
 */
using Admin.DTO;
using Admin.Repository.Agency;
using Microsoft.Extensions.Caching.Hybrid;

namespace Admin.Cache.Decorators;

/// <summary>
/// Cache decorator over <see cref="IAgencyRepository"/>.
/// One-tag invalidation (<c>tag:agency:v1</c>) covers every write — Insert, UpdateBasic,
/// logo updates, and ToggleActive all clear the whole agency family.
/// </summary>
internal sealed class CachedAgencyRepository : IAgencyRepository
{
    private readonly IAgencyRepository _inner;
    private readonly HybridCache _cache;

    public CachedAgencyRepository(IAgencyRepository inner, HybridCache cache)
    {
        _inner = inner;
        _cache = cache;
    }

    public async Task<List<AgencyListItemDTO>> List(
        int iataBranchId, int agencyId, string agencyNameLike, int maxRows = 100)
    {
        // Each combination of branch id, agency id, name filter and row limit is its own entry, so
        // every distinct search text adds one. All of these entries carry the tag, which lets a
        // single tag removal clear them together.
        return await _cache.GetOrCreateAsync(
            CacheKeys.AgencyList(iataBranchId, agencyId, agencyNameLike, maxRows),
            async _ => await _inner.List(iataBranchId, agencyId, agencyNameLike, maxRows),
            CacheDurations.ActiveLists,
            tags: new[] { "tag:agency:v1" });
    }

    public async Task<AgencyDTO> GetById(int agencyId)
    {
        return await _cache.GetOrCreateAsync(
            CacheKeys.AgencyById(agencyId),
            async _ => await _inner.GetById(agencyId),
            CacheDurations.Detail,
            tags: new[] { "tag:agency:v1" });
    }

    public async Task<List<BranchDTO>> BranchesForCompany(int companyId)
    {
        return await _cache.GetOrCreateAsync(
            CacheKeys.AgencyBranchesForCompany(companyId),
            async _ => await _inner.BranchesForCompany(companyId),
            CacheDurations.Lookups,
            tags: new[] { "tag:agency:v1" });
    }

    public async Task<List<HapOptionDTO>> GetAllHaps()
    {
        // Fixed key with no arguments: one shared list, stored with the Stable options.
        return await _cache.GetOrCreateAsync(
            "agency:all-haps:v1",
            async _ => await _inner.GetAllHaps(),
            CacheDurations.Stable,
            tags: new[] { "tag:agency:v1" });
    }

    public async Task<List<PaymentGatewayOptionDTO>> GetActivePaymentGateways()
    {
        return await _cache.GetOrCreateAsync(
            "agency:active-payment-gateways:v1",
            async _ => await _inner.GetActivePaymentGateways(),
            CacheDurations.Lookups,
            tags: new[] { "tag:agency:v1" });
    }

    /// <summary>
    /// Clears the cache whatever the bool result is, so a false result also forces the next reads
    /// to reload.
    /// </summary>
    public async Task<bool> ToggleActive(int agencyId)
    {
        var result = await _inner.ToggleActive(agencyId);
        await InvalidateAll();
        return result;
    }

    public async Task<int> UpdateBasic(AgencyDTO dto)
    {
        var rows = await _inner.UpdateBasic(dto);
        if (rows > 0) await InvalidateAll();
        return rows;
    }

    public async Task<int> Insert(AgencyDTO dto)
    {
        // Insert returns the new id, and only a positive id triggers invalidation.
        var id = await _inner.Insert(dto);
        if (id > 0) await InvalidateAll();
        return id;
    }

    public async Task<int> UpdateAgencyLogo(int agencyId, string publicUrl)
    {
        var rows = await _inner.UpdateAgencyLogo(agencyId, publicUrl);
        if (rows > 0) await InvalidateAll();
        return rows;
    }

    public async Task<int> UpdateInvoiceLogo(int agencyId, string publicUrl)
    {
        var rows = await _inner.UpdateInvoiceLogo(agencyId, publicUrl);
        if (rows > 0) await InvalidateAll();
        return rows;
    }

    /// <summary>
    /// Invalidates the entire agency family — list, by-id, branches-for-company —
    /// and the <c>lookup:agencies:v1</c> entry.
    /// </summary>
    private async Task InvalidateAll()
    {
        // Tag removal covers every entry made by this class. The lookup key is also removed by
        // name, so it is cleared whether or not it carries the agency tag.
        await _cache.RemoveByTagAsync("tag:agency:v1");
        await _cache.RemoveAsync("lookup:agencies:v1");
    }
}
