/*
 * Registers HybridCache and wraps each reference-data repository with its caching decorator in one
 * startup call. AddHybridCache supplies the in-memory level and uses any registered
 * IDistributedCache as the second level. Each Decorate call swaps the existing repository
 * registration for one that builds the cached class around it, so consumers that ask for the
 * interface get the cached version without change.
 */
using Admin.Cache.Decorators;
using Admin.Repository.Agency;
using Admin.Repository.BranchUnit;
using Admin.Repository.BusStop;
using Admin.Repository.ActivityMasters;
using Admin.Repository.Currency;
using Admin.Repository.HotelMasters;
using Admin.Repository.HotelChain;
using Admin.Repository.IATABranch;
using Admin.Repository.Lookup;
using Admin.Repository.PackageCountry;
using Admin.Repository.PackageMasters;
using Admin.Repository.PaymentGateway;
using Admin.Repository.Region;
using Admin.Repository.ResourceKeys;
using Admin.Repository.Role;
using Admin.Repository.SupplierActivation;
using Admin.Repository.TransferMasters;
using Admin.Repository.TransportCompany;
using Microsoft.Extensions.DependencyInjection;

namespace Admin.Cache;

public static class ServiceCollectionExtensions
{
    /// <summary>
    /// Adds Microsoft.Extensions.Caching.Hybrid plus the cached-repository decorators.
    /// MUST be called AFTER <c>AddAdminAppRepositories()</c>
    /// so the original repositories are already registered and can be wrapped.
    /// </summary>
    public static IServiceCollection AddAdminCache(this IServiceCollection services)
    {
        services.AddHybridCache(options =>
        {
            // Lookups, one hour on both levels, applies to every entry written without its own
            // options.
            options.DefaultEntryOptions = CacheDurations.Lookups;
        });

        // Each line handles a different interface, so their order does not matter. Each one throws
        // InvalidOperationException if its repository has not been registered yet, so a missing
        // registration fails at startup rather than at first use.
        services.Decorate<ILookupRepository, CachedLookupRepository>();
        services.Decorate<IResourceKeyRepository, CachedResourceKeyRepository>();
        services.Decorate<IPaymentGatewayRepository, CachedPaymentGatewayRepository>();
        services.Decorate<ISupplierActivationRepository, CachedSupplierActivationRepository>();
        services.Decorate<ICurrencyRepository, CachedCurrencyRepository>();
        services.Decorate<IIATABranchRepository, CachedIATABranchRepository>();
        services.Decorate<IRoleRepository, CachedRoleRepository>();
        services.Decorate<IRegionRepository, CachedRegionRepository>();
        services.Decorate<IBranchUnitRepository, CachedBranchUnitRepository>();
        services.Decorate<IHotelChainRepository, CachedHotelChainRepository>();
        services.Decorate<ITransportCompanyRepository, CachedTransportCompanyRepository>();
        services.Decorate<IBusStopRepository, CachedBusStopRepository>();
        services.Decorate<IPackageCountryRepository, CachedPackageCountryRepository>();
        services.Decorate<IPackageStyleRepository, CachedPackageStyleRepository>();
        services.Decorate<IPackageThemeRepository, CachedPackageThemeRepository>();
        services.Decorate<IPackageCategoryRepository, CachedPackageCategoryRepository>();
        services.Decorate<IPackageCityRepository, CachedPackageCityRepository>();
        services.Decorate<ITransferMastersRepository, CachedTransferMastersRepository>();
        services.Decorate<IHotelMastersRepository, CachedHotelMastersRepository>();
        services.Decorate<IActivityMastersRepository, CachedActivityMastersRepository>();
        // Calling AddAdminCache twice would wrap every repository a second time, because each
        // Decorate wraps whatever registration is last.
        services.Decorate<IAgencyRepository, CachedAgencyRepository>();

        return services;
    }
}
