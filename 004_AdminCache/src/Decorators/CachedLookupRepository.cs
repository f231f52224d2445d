/*
 * Serves shared dropdown lists such as companies, branches, currencies and countries from the
 * hybrid cache. Every list goes through one Get helper, which attaches the lookups tag. Lists that
 * take a parameter get one entry per value, for example one branch list per company id. There are
 * no write methods here, so entries leave the cache only on expiry, through tag removal, or when
 * another decorator removes a key, as the branch repository does for a company's branch list.
 */
using Admin.DTO;
using Admin.Repository.Lookup;
using Microsoft.Extensions.Caching.Hybrid;

namespace Admin.Cache.Decorators;

internal sealed class CachedLookupRepository : ILookupRepository
{
    private readonly ILookupRepository _inner;
    private readonly HybridCache _cache;

    public CachedLookupRepository(ILookupRepository inner, HybridCache cache)
    {
        _inner = inner;
        _cache = cache;
    }

    public async Task<List<CompanyDTO>> GetActiveCompanies()
        => await Get("lookup:companies:v1", _inner.GetActiveCompanies, CacheDurations.Stable);

    public async Task<List<BranchDTO>> GetBranchesForCompany(int companyId)
        => await Get(CacheKeys.LookupBranches(companyId),
            () => _inner.GetBranchesForCompany(companyId), CacheDurations.Lookups);

    public async Task<List<CustomerTypeDTO>> GetCustomerTypes()
        => await Get("lookup:customer-types:v1", _inner.GetCustomerTypes, CacheDurations.Stable);

    public async Task<List<AgencyLookupDTO>> GetAllAgencies()
        => await Get("lookup:agencies:v1", _inner.GetAllAgencies, CacheDurations.ActiveLists);

    public async Task<List<CurrencyOptionDTO>> GetCurrencies()
        => await Get("lookup:currencies:v1", _inner.GetCurrencies, CacheDurations.Lookups);

    public async Task<List<CountryOptionDTO>> GetCountries()
        => await Get("lookup:countries:v1", _inner.GetCountries, CacheDurations.Stable);

    public async Task<List<SalesGroupDTO>> GetSalesGroups()
        => await Get("lookup:sales-groups:v1", _inner.GetSalesGroups, CacheDurations.Lookups);

    public async Task<List<BranchUnitOptionDTO>> GetBranchUnitsForCompany(int companyId)
        => await Get(CacheKeys.LookupBranchUnits(companyId),
            () => _inner.GetBranchUnitsForCompany(companyId), CacheDurations.Lookups);

    public async Task<List<ApiOptionDTO>> GetApiTypes(int transactionTypeId)
        => await Get(CacheKeys.LookupApiTypes(transactionTypeId),
            () => _inner.GetApiTypes(transactionTypeId), CacheDurations.Stable);

    public async Task<List<SalesChannelDTO>> GetSalesChannels()
        => await Get("lookup:sales-channels:v1", _inner.GetSalesChannels, CacheDurations.Stable);

    public async Task<List<TransactionTypeOption>> GetTransactionTypes()
        => await Get("lookup:transaction-types:v1", _inner.GetTransactionTypes, CacheDurations.Stable);

    /// <summary>
    /// Adapts a parameterless getter to the factory shape that GetOrCreateAsync expects. The
    /// cancellation token given to the factory is not forwarded to the getter, so the inner call
    /// runs to completion once it starts.
    /// </summary>
    private async Task<T> Get<T>(string key, Func<Task<T>> getter, HybridCacheEntryOptions options)
        => await _cache.GetOrCreateAsync(
            key,
            async _ => await getter(),
            options,
            tags: ["tag:lookups:v1"]);
}
