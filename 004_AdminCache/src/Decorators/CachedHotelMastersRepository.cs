/*
 * Wraps a hotel-masters repository so that four lookup lists are read through the hybrid cache and
 * refreshed after writes: facilities, amenities, meal plan types and free-flow tags. Each read is
 * keyed by list and by its onlyActive flag, so every list has two cache entries. Each write goes
 * to the inner repository first. Only when that write reports a positive result does it remove
 * both entries of the list it touched, so a write that changes nothing leaves the cache as it is.
 * All entries also carry one shared tag, which lets the whole group be removed by tag.
 */
using Admin.DTO;
using Admin.Repository.HotelMasters;
using Microsoft.Extensions.Caching.Hybrid;

namespace Admin.Cache.Decorators;

internal sealed class CachedHotelMastersRepository : IHotelMastersRepository
{
    /// <summary>
    /// The wrapped repository, which serves every cache miss and every write.
    /// </summary>
    private readonly IHotelMastersRepository _inner;
    private readonly HybridCache _cache;

    public CachedHotelMastersRepository(IHotelMastersRepository inner, HybridCache cache)
    {
        _inner = inner;
        _cache = cache;
    }

    /// <summary>
    /// On a miss the factory calls the inner repository once and stores the list, and concurrent
    /// callers for the same key share that one call. The true and false variants are cached as
    /// separate entries.
    /// </summary>
    public async Task<List<FacilityMasterDTO>> GetFacilities(bool onlyActive) =>
        await _cache.GetOrCreateAsync(
            CacheKeys.HotelFacilities(onlyActive),
            async _ => await _inner.GetFacilities(onlyActive),
            CacheDurations.Lookups,
            tags: ["tag:hotel-masters:v1"]);

    public async Task<int> SaveFacility(FacilityMasterDTO dto)
    {
        // The write runs before the cache is cleared, so the entries go only after the store has
        // changed; clearing first would let a concurrent read refill them with the old list.
        var rows = await _inner.SaveFacility(dto);
        if (rows > 0) await InvalidateFacilities();
        return rows;
    }

    public async Task<int> DeleteFacility(int id, bool onlyDisable)
    {
        var rows = await _inner.DeleteFacility(id, onlyDisable);
        if (rows > 0) await InvalidateFacilities();
        return rows;
    }

    public async Task<List<AmenitiesMasterDTO>> GetAmenities(bool onlyActive) =>
        await _cache.GetOrCreateAsync(
            CacheKeys.HotelAmenities(onlyActive),
            async _ => await _inner.GetAmenities(onlyActive),
            CacheDurations.Lookups,
            tags: ["tag:hotel-masters:v1"]);

    public async Task<int> SaveAmenity(AmenitiesMasterDTO dto)
    {
        var rows = await _inner.SaveAmenity(dto);
        if (rows > 0) await InvalidateAmenities();
        return rows;
    }

    public async Task<int> DeleteAmenity(int id, bool onlyDisable)
    {
        var rows = await _inner.DeleteAmenity(id, onlyDisable);
        if (rows > 0) await InvalidateAmenities();
        return rows;
    }

    public async Task<List<MealPlanTypeMasterDTO>> GetMealPlanTypes(bool onlyActive) =>
        await _cache.GetOrCreateAsync(
            CacheKeys.HotelMealPlanTypes(onlyActive),
            async _ => await _inner.GetMealPlanTypes(onlyActive),
            CacheDurations.Lookups,
            tags: ["tag:hotel-masters:v1"]);

    public async Task<int> SaveMealPlanType(MealPlanTypeMasterDTO dto)
    {
        var rows = await _inner.SaveMealPlanType(dto);
        if (rows > 0) await InvalidateMealPlanTypes();
        return rows;
    }

    public async Task<int> DeleteMealPlanType(int id, bool onlyDisable)
    {
        var rows = await _inner.DeleteMealPlanType(id, onlyDisable);
        if (rows > 0) await InvalidateMealPlanTypes();
        return rows;
    }

    public async Task<List<FreeFlowTagMasterDTO>> GetFreeFlowTags(bool onlyActive) =>
        await _cache.GetOrCreateAsync(
            CacheKeys.HotelFreeFlowTags(onlyActive),
            async _ => await _inner.GetFreeFlowTags(onlyActive),
            CacheDurations.Lookups,
            tags: ["tag:hotel-masters:v1"]);

    /// <summary>
    /// The inner call returns the saved row's id rather than a row count, so a positive id is taken
    /// as success.
    /// </summary>
    public async Task<long> SaveFreeFlowTag(FreeFlowTagMasterDTO dto)
    {
        var id = await _inner.SaveFreeFlowTag(dto);
        if (id > 0) await InvalidateFreeFlowTags();
        return id;
    }

    public async Task<int> DeleteFreeFlowTag(int id, bool onlyDisable)
    {
        var rows = await _inner.DeleteFreeFlowTag(id, onlyDisable);
        if (rows > 0) await InvalidateFreeFlowTags();
        return rows;
    }

    /// <summary>
    /// Both variants are removed because saving or disabling one facility can change the
    /// active-only list as well as the full one. Removing only one would leave the other stale
    /// until it expires.
    /// </summary>
    private async Task InvalidateFacilities()
    {
        await _cache.RemoveAsync(CacheKeys.HotelFacilities(true)).AsTask();
        await _cache.RemoveAsync(CacheKeys.HotelFacilities(false)).AsTask();
    }

    private async Task InvalidateAmenities()
    {
        await _cache.RemoveAsync(CacheKeys.HotelAmenities(true)).AsTask();
        await _cache.RemoveAsync(CacheKeys.HotelAmenities(false)).AsTask();
    }

    private async Task InvalidateMealPlanTypes()
    {
        await _cache.RemoveAsync(CacheKeys.HotelMealPlanTypes(true)).AsTask();
        await _cache.RemoveAsync(CacheKeys.HotelMealPlanTypes(false)).AsTask();
    }

    private async Task InvalidateFreeFlowTags()
    {
        await _cache.RemoveAsync(CacheKeys.HotelFreeFlowTags(true)).AsTask();
        await _cache.RemoveAsync(CacheKeys.HotelFreeFlowTags(false)).AsTask();
    }
}
