/*
 * Caches two dropdown sources under the supplier tag: sales channels with the Stable duration, and
 * per-transaction-type supplier lists with ActiveLists. Configuration reads and saves go straight
 * through. No method in this class removes any cached entry, so within this class the two cached
 * lists are refreshed only when their durations lapse.
 */
using Admin.DTO;
using Admin.Repository.SupplierActivation;
using Microsoft.Extensions.Caching.Hybrid;

namespace Admin.Cache.Decorators;

/// <summary>
/// Caches the reference-data surface of <see cref="ISupplierActivationRepository"/>:
/// the sales-channel list and the per-transaction-type supplier dropdown.
/// GetConfigDetails and SaveConfig are not cached and go straight to the repository.
/// </summary>
internal sealed class CachedSupplierActivationRepository : ISupplierActivationRepository
{
    private readonly ISupplierActivationRepository _inner;
    private readonly HybridCache _cache;

    public CachedSupplierActivationRepository(ISupplierActivationRepository inner, HybridCache cache)
    {
        _inner = inner;
        _cache = cache;
    }

    public async Task<List<SalesChannelDTO>> GetSalesChannels()
    {
        return await _cache.GetOrCreateAsync(
            "supplier:sales-channels:v1",
            async _ => await _inner.GetSalesChannels(),
            options: CacheDurations.Stable,
            tags: new[] { "tag:supplier:v1" });
    }

    public async Task<List<SupplierProductOption>> GetSuppliers(int transactionTypeId, int branchId)
    {
        // The key is built from both transactionTypeId and branchId. Each pair gets its own entry,
        // and the same pair passes unchanged to the inner call on a miss.
        return await _cache.GetOrCreateAsync(
            CacheKeys.SupplierSuppliers(transactionTypeId, branchId),
            async _ => await _inner.GetSuppliers(transactionTypeId, branchId),
            options: CacheDurations.ActiveLists,
            tags: new[] { "tag:supplier:v1" });
    }

    public async Task<List<SupplierChannelConfigEntry>> GetConfigDetails(int propertyType, int branchId)
        => await _inner.GetConfigDetails(propertyType, branchId);

    public async Task<int> SaveConfig(int propertyType, int branchId, IEnumerable<SupplierChannelMappingRow> activeRows)
    {
        // activeRows and the returned count pass through untouched. Neither cached dropdown list
        // is evicted after a save.
        return await _inner.SaveConfig(propertyType, branchId, activeRows);
    }
}
