/*
 * Five kinds of transfer master follow the same pattern: cities, vehicles, vehicle types, service
 * types and product types. Each read is cached per onlyActive flag, and cities also per filter
 * set. Writes are delegated, and the cached keys are removed on success. Invalidation is per kind,
 * so saving a vehicle leaves cached cities and the three type lists in place. The reads and the
 * removals build their keys through the same CacheKeys methods, so both always target matching
 * entries.
 */
using Admin.DTO;
using Admin.Repository.TransferMasters;
using Microsoft.Extensions.Caching.Hybrid;

namespace Admin.Cache.Decorators;

/// <summary>
/// Cache decorator for <see cref="ITransferMastersRepository"/> — transfer master
/// dropdowns (cities, vehicles, vehicle/service/product types). Every read is
/// cached in HybridCache under the "tag:transfer-masters:v1" tag, with active/all
/// and the city filter variants cached separately. Mutations delegate and, on
/// success, remove the affected list keys.
/// </summary>
internal sealed class CachedTransferMastersRepository : ITransferMastersRepository
{
    private readonly ITransferMastersRepository _inner;
    private readonly HybridCache _cache;

    public CachedTransferMastersRepository(ITransferMastersRepository inner, HybridCache cache)
    {
        _inner = inner;
        _cache = cache;
    }

    // ---- cities ------------------------------------------------------------

    public async Task<List<TransfersCityMasterDTO>> GetCities(bool onlyActive, string? countryCode = null, string? cityCode = null, string? cityName = null)
    {
        // Each combination of the flag and the three optional filters is a separate entry. For
        // example, GetCities(true, someCountryCode) and GetCities(true) are cached independently,
        // and only the unfiltered one is removed on a city write. The shared tag is never used for
        // removal in this class.
        return await _cache.GetOrCreateAsync(
            CacheKeys.TransferCities(onlyActive, countryCode, cityCode, cityName),
            async _ => await _inner.GetCities(onlyActive, countryCode, cityCode, cityName),
            options: CacheDurations.Lookups,
            tags: new[] { "tag:transfer-masters:v1" });
    }

    public async Task<long> SaveCity(TransfersCityMasterDTO dto)
    {
        var id = await _inner.SaveCity(dto);
        // An id of zero or less counts as not saved, and all cached city lists stay in place.
        if (id > 0) await InvalidateCities();
        return id;
    }

    public async Task<int> DeleteCity(long id, bool onlyDisable)
    {
        var rows = await _inner.DeleteCity(id, onlyDisable);
        // When onlyDisable is true, the city may leave the active-only list but stay in the full
        // list. Both unfiltered flavours are therefore removed.
        if (rows > 0) await InvalidateCities();
        return rows;
    }

    // ---- vehicles ----------------------------------------------------------

    public async Task<List<TransfersVehicleMasterDTO>> GetVehicles(bool onlyActive)
    {
        // With only the onlyActive flag in the key, at most two vehicle entries exist.
        // Invalidation can list them exactly.
        return await _cache.GetOrCreateAsync(
            CacheKeys.TransferVehicles(onlyActive),
            async _ => await _inner.GetVehicles(onlyActive),
            options: CacheDurations.Lookups,
            tags: new[] { "tag:transfer-masters:v1" });
    }

    public async Task<long> SaveVehicle(TransfersVehicleMasterDTO dto)
    {
        var id = await _inner.SaveVehicle(dto);
        // A positive id clears both vehicle lists. Zero or less leaves them cached.
        if (id > 0) await InvalidateVehicles();
        return id;
    }

    public async Task<int> DeleteVehicle(long id, bool onlyDisable)
    {
        var rows = await _inner.DeleteVehicle(id, onlyDisable);
        // A disable moves the vehicle out of the active-only list. A hard delete changes both
        // lists. Removing both keys covers either case.
        if (rows > 0) await InvalidateVehicles();
        return rows;
    }

    // ---- vehicle types -----------------------------------------------------

    public async Task<List<TransfersVehicleTypeMasterDTO>> GetVehicleTypes(bool onlyActive)
    {
        // There are two entries at most, active-only and all, each with the Lookups duration.
        return await _cache.GetOrCreateAsync(
            CacheKeys.TransferVehicleTypes(onlyActive),
            async _ => await _inner.GetVehicleTypes(onlyActive),
            options: CacheDurations.Lookups,
            tags: new[] { "tag:transfer-masters:v1" });
    }

    public async Task<long> SaveVehicleType(TransfersVehicleTypeMasterDTO dto)
    {
        var id = await _inner.SaveVehicleType(dto);
        // Only the vehicle-type keys are removed. Cached vehicle lists are not touched by a
        // vehicle-type save.
        if (id > 0) await InvalidateVehicleTypes();
        return id;
    }

    public async Task<int> DeleteVehicleType(long id, bool onlyDisable)
    {
        var rows = await _inner.DeleteVehicleType(id, onlyDisable);
        // Zero rows skips removal. Otherwise both vehicle-type flavours are refetched on their
        // next read.
        if (rows > 0) await InvalidateVehicleTypes();
        return rows;
    }

    // ---- service types -----------------------------------------------------

    public async Task<List<TransfersServiceTypeMasterDTO>> GetServiceTypes(bool onlyActive)
    {
        // This is cached per onlyActive flag, with the same two-entry shape as the other type
        // lists.
        return await _cache.GetOrCreateAsync(
            CacheKeys.TransferServiceTypes(onlyActive),
            async _ => await _inner.GetServiceTypes(onlyActive),
            options: CacheDurations.Lookups,
            tags: new[] { "tag:transfer-masters:v1" });
    }

    public async Task<long> SaveServiceType(TransfersServiceTypeMasterDTO dto)
    {
        var id = await _inner.SaveServiceType(dto);
        // A positive id drops both service-type lists, so the saved entry shows in whichever list
        // is read next.
        if (id > 0) await InvalidateServiceTypes();
        return id;
    }

    public async Task<int> DeleteServiceType(long id, bool onlyDisable)
    {
        var rows = await _inner.DeleteServiceType(id, onlyDisable);
        // Both flavours are removed, because a disabled service type changes the active-only list
        // while a delete changes both.
        if (rows > 0) await InvalidateServiceTypes();
        return rows;
    }

    // ---- product types -----------------------------------------------------

    public async Task<List<TransfersProductTypeMasterDTO>> GetProductTypes(bool onlyActive)
    {
        // The product-type lists are cached per flag and are independent of the other kinds'
        // entries.
        return await _cache.GetOrCreateAsync(
            CacheKeys.TransferProductTypes(onlyActive),
            async _ => await _inner.GetProductTypes(onlyActive),
            options: CacheDurations.Lookups,
            tags: new[] { "tag:transfer-masters:v1" });
    }

    public async Task<long> SaveProductType(TransfersProductTypeMasterDTO dto)
    {
        var id = await _inner.SaveProductType(dto);
        // Only a positive id triggers removal of the two product-type keys.
        if (id > 0) await InvalidateProductTypes();
        return id;
    }

    public async Task<int> DeleteProductType(long id, bool onlyDisable)
    {
        var rows = await _inner.DeleteProductType(id, onlyDisable);
        // Zero rows leaves the product-type lists cached. A positive count removes both.
        if (rows > 0) await InvalidateProductTypes();
        return rows;
    }

    // ---- invalidation ------------------------------------------------------
    // Cities invalidate the unfiltered (onlyActive=true / onlyActive=false)
    // city lists by literal key, because their filtered variants
    // (country/code/name) are unbounded and cannot be enumerated for RemoveAsync.
    // Vehicles, vehicle types, service types and product types have no such
    // filter variants, so plain RemoveAsync on both onlyActive flavours suffices.

    private async Task InvalidateCities()
    {
        // The two removals run one after the other. If the first throws, the second key stays
        // cached, and the exception reaches the caller after the inner write has already reported
        // success.
        await _cache.RemoveAsync(CacheKeys.TransferCities(true, null, null, null));
        await _cache.RemoveAsync(CacheKeys.TransferCities(false, null, null, null));
    }

    private async Task InvalidateVehicles()
    {
        // These are the same two keys GetVehicles builds for onlyActive true and false, so no
        // cached vehicle list survives a successful write.
        await _cache.RemoveAsync(CacheKeys.TransferVehicles(true));
        await _cache.RemoveAsync(CacheKeys.TransferVehicles(false));
    }

    private async Task InvalidateVehicleTypes()
    {
        // Each removal awaits in turn, so the call returns only after both vehicle-type entries
        // are gone.
        await _cache.RemoveAsync(CacheKeys.TransferVehicleTypes(true));
        await _cache.RemoveAsync(CacheKeys.TransferVehicleTypes(false));
    }

    private async Task InvalidateServiceTypes()
    {
        // This removes the service-type keys for both onlyActive values, the only variants
        // GetServiceTypes ever caches.
        await _cache.RemoveAsync(CacheKeys.TransferServiceTypes(true));
        await _cache.RemoveAsync(CacheKeys.TransferServiceTypes(false));
    }

    private async Task InvalidateProductTypes()
    {
        // This clears both product-type flavours. The tag shared with the other kinds is left
        // alone, so their entries survive.
        await _cache.RemoveAsync(CacheKeys.TransferProductTypes(true));
        await _cache.RemoveAsync(CacheKeys.TransferProductTypes(false));
    }
}
