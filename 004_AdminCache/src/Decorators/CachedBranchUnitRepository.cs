/*
 * Caches branch-unit reads in HybridCache under one shared tag and clears that tag after
 * successful writes. GetAll keys on both filter values, while GetById and GetByCompanyId key on
 * their single argument. Save knows the unit's company from its DTO, so it also drops that
 * company's lookup entry; ToggleActive and Delete receive only the id and clear just the tag.
 */
using Admin.DTO;
using Admin.Repository.BranchUnit;
using Microsoft.Extensions.Caching.Hybrid;

namespace Admin.Cache.Decorators;

/// <summary>
/// Cache decorator over <see cref="IBranchUnitRepository"/>.
/// Invalidation covers every write path (Save, ToggleActive, Delete).
/// </summary>
internal sealed class CachedBranchUnitRepository : IBranchUnitRepository
{
    private readonly IBranchUnitRepository _inner;
    private readonly HybridCache _cache;

    public CachedBranchUnitRepository(IBranchUnitRepository inner, HybridCache cache)
    {
        _inner = inner;
        _cache = cache;
    }

    public async Task<List<BranchUnitDTO>> GetAll(int branchUnitType = 0, long branchUnitId = 0)
    {
        // The default pair of 0 and 0 is one key, and every other pair gets its own entry, all
        // under the tag.
        return await _cache.GetOrCreateAsync(
            CacheKeys.BranchUnitAll(branchUnitType, branchUnitId),
            async _ => await _inner.GetAll(branchUnitType, branchUnitId),
            CacheDurations.Lookups,
            tags: new[] { "tag:branch-unit:v1" });
    }

    public async Task<BranchUnitDTO?> GetById(long branchUnitId)
    {
        return await _cache.GetOrCreateAsync(
            CacheKeys.BranchUnitById(branchUnitId),
            async _ => await _inner.GetById(branchUnitId),
            CacheDurations.Detail,
            tags: new[] { "tag:branch-unit:v1" });
    }

    public async Task<List<BranchUnitDTO>> GetByCompanyId(int companyId)
    {
        return await _cache.GetOrCreateAsync(
            CacheKeys.BranchUnitByCompanyId(companyId),
            async _ => await _inner.GetByCompanyId(companyId),
            CacheDurations.Lookups,
            tags: new[] { "tag:branch-unit:v1" });
    }

    public async Task<long> Save(BranchUnitDTO dto)
    {
        var id = await _inner.Save(dto);
        // dto.CompanyId is read after the inner save, so the value on the DTO at that point
        // decides which lookup entry is removed.
        if (id > 0) await InvalidateAll(dto.CompanyId);
        return id;
    }

    public async Task<int> ToggleActive(long branchUnitId)
    {
        var rows = await _inner.ToggleActive(branchUnitId);
        // Only the tag is cleared here, because this method has no company id to build the lookup
        // key from.
        if (rows > 0) await _cache.RemoveByTagAsync("tag:branch-unit:v1");
        return rows;
    }

    public async Task<int> Delete(long branchUnitId)
    {
        var rows = await _inner.Delete(branchUnitId);
        if (rows > 0) await _cache.RemoveByTagAsync("tag:branch-unit:v1");
        return rows;
    }

    /// <summary>
    /// Clears the whole branch-unit tag and, when the company is known,
    /// the company's branch-unit lookup entry.
    /// </summary>
    private async Task InvalidateAll(int companyId)
    {
        await _cache.RemoveByTagAsync("tag:branch-unit:v1");
        // A company id of 0 or below builds no key, so only the tag removal happens. For example,
        // Save with CompanyId 7 removes the tag and LookupBranchUnits(7).
        if (companyId > 0)
            await _cache.RemoveAsync(CacheKeys.LookupBranchUnits(companyId));
    }
}
