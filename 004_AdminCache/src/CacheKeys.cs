/*
 * Builds the string keys and tag names used for cache entries of reference-data lookups. Fixed
 * lookups are constants, while parameterised lookups are methods that join a prefix, each argument
 * and a version suffix with colons, so every distinct argument set maps to its own entry. Booleans
 * are written as 1 or 0, and null arguments as "_" rather than an empty segment. The Tag constants
 * are separate names that HybridCache can attach to entries and later evict together with
 * RemoveByTagAsync.
 */
namespace Admin.Cache;

/// <summary>
/// Versioned cache key factory. Bump <see cref="Version"/> to invalidate persisted cache.
/// </summary>
public static class CacheKeys
{
    /// <summary>
    /// Only keys that interpolate {Version} pick up this value. Every constant here, and the
    /// RoleAll, RoleByCustomerType and RoleByAgencyType keys, spell "v1" literally and keep it
    /// whatever Version holds.
    /// </summary>
    public const string Version = "v1";

    // Shared lookups
    public const string LookupCompanies      = "lookup:companies:v1";
    /// <summary>
    /// Parameterless keys each name one entry that every caller reads and fills, whatever company
    /// or branch it works for.
    /// </summary>
    public const string LookupCustomerTypes  = "lookup:customer-types:v1";
    public const string LookupAgencies       = "lookup:agencies:v1";
    public const string LookupCurrencies     = "lookup:currencies:v1";
    public const string LookupCountries      = "lookup:countries:v1";
    public const string LookupSalesGroups    = "lookup:sales-groups:v1";
    public const string LookupSalesChannels  = "lookup:sales-channels:v1";
    public const string LookupTransactionTypes = "lookup:transaction-types:v1";

    // Per-company / per-transaction-type lookups and resources
    public static string LookupBranches(int companyId) => $"lookup:branches:{companyId}:{Version}";
    /// <summary>
    /// Scoped by company: LookupBranchUnits(7) gives "lookup:branch-units:7:v1", so each company's
    /// list is cached and expires on its own.
    /// </summary>
    public static string LookupBranchUnits(int companyId) => $"lookup:branch-units:{companyId}:{Version}";
    /// <summary>
    /// Keyed by transaction type in the same way, with one entry per transactionTypeId.
    /// </summary>
    public static string LookupApiTypes(int transactionTypeId) => $"lookup:api-types:{transactionTypeId}:{Version}";
    public const string ResourceAllRows = "resource:all-rows:v1";
    public const string ResourceLanguages = "resource:languages:v1";

    // PaymentGateway
    public const string PaymentGatewaysActive = "payment-gateway:active:v1";

    // Supplier Activation — per-branch lists
    public static string SupplierSuppliers(int transactionTypeId, int branchId) =>
        $"supplier:suppliers:{transactionTypeId}:{branchId}:{Version}";
    /// <summary>
    /// Shared across branches, unlike SupplierSuppliers, which splits by transaction type and
    /// branch: SupplierSuppliers(2, 15) gives "supplier:suppliers:2:15:v1".
    /// </summary>
    public const string SupplierSalesChannels = "supplier:sales-channels:v1";

    // Currency — display / per-branch / by-id
    public static string CurrencyByDisplay(int isDisplay) => $"currency:by-display:{isDisplay}:{Version}";
    /// <summary>
    /// One entry per IATA branch id, e.g. CurrencyAllForBranch(4) gives "currency:branch:4:v1".
    /// </summary>
    public static string CurrencyAllForBranch(int iataBranchId) => $"currency:branch:{iataBranchId}:{Version}";
    public static string CurrencyById(int currencyMainId) => $"currency:by-id:{currencyMainId}:{Version}";

    // IATA Branch — shared lookup
    public const string IataBranchesAll = "iata-branch:all:v1";

    // Transfer Masters — cities, vehicles, service/vehicle/product types.
    // Only the cities list takes parameters (CountryCode/CityCode/CityName).
    public static string TransferCities(bool onlyActive, string? countryCode, string? cityCode, string? cityName) =>
        $"transfer:cities:{(onlyActive ? 1 : 0)}:{countryCode ?? "_"}:{cityCode ?? "_"}:{cityName ?? "_"}:{Version}";
    /// <summary>
    /// Each transfer list splits on onlyActive, written as 1 or 0, so the active-only list and the
    /// full list are separate entries. The cities key also carries its three filters, e.g.
    /// TransferCities(true, "GB", null, null) gives "transfer:cities:1:GB:_:_:v1".
    /// </summary>
    public static string TransferVehicles(bool onlyActive)      => $"transfer:vehicles:{(onlyActive ? 1 : 0)}:{Version}";
    public static string TransferVehicleTypes(bool onlyActive)  => $"transfer:vehicle-types:{(onlyActive ? 1 : 0)}:{Version}";
    public static string TransferServiceTypes(bool onlyActive)  => $"transfer:service-types:{(onlyActive ? 1 : 0)}:{Version}";
    public static string TransferProductTypes(bool onlyActive)  => $"transfer:product-types:{(onlyActive ? 1 : 0)}:{Version}";

    // Agency
    public const string AgencyAllHaps = "agency:all-haps:v1";
    public const string AgencyActivePaymentGateways = "agency:active-payment-gateways:v1";

    // Tags
    public const string TagLookups = "tag:lookups:v1";
    /// <summary>
    /// Tag names take no parameters, so one tag can mark every entry of a group, such as all
    /// per-branch currency keys. Like the constants, they end in a literal v1 that does not follow
    /// Version.
    /// </summary>
    public const string TagResources = "tag:resources:v1";
    public const string TagCurrency = "tag:currency:v1";
    public const string TagIataBranch = "tag:iata-branch:v1";
    public const string TagPaymentGateway = "tag:payment-gateway:v1";
    public const string TagSupplier = "tag:supplier:v1";
    public const string TagTransferMasters = "tag:transfer-masters:v1";
    public const string TagRole = "tag:role:v1";
    public const string TagRegion = "tag:region:v1";
    public const string TagBranchUnit = "tag:branch-unit:v1";
    public const string TagHotelChain = "tag:hotel-chain:v1";
    public const string TagTransportCompany = "tag:transport-company:v1";
    public const string TagBusStop = "tag:bus-stop:v1";
    public const string TagPackageCountry = "tag:package-country:v1";
    public const string TagPackageCity = "tag:package-city:v1";
    public const string TagPackageStyle = "tag:package-style:v1";
    public const string TagPackageTheme = "tag:package-theme:v1";
    public const string TagPackageCategory = "tag:package-category:v1";
    public const string TagHotelMasters = "tag:hotel-masters:v1";
    public const string TagActivityMasters = "tag:activity-masters:v1";
    public const string TagAgency = "tag:agency:v1";

    // Role
    public static string RoleAll(int? id) => $"role:all:{(id?.ToString() ?? "_")}:v1";
    public static string RoleById(int id) => $"role:by-id:{id}:{Version}";
    /// <summary>
    /// Nullable ids become "_": RolePermissions(null, 3) gives "role:permissions:_:3:v1", a
    /// different entry from RolePermissions(0, 3).
    /// </summary>
    public static string RolePermissions(int? id, int? parentId) =>
        $"role:permissions:{(id?.ToString() ?? "_")}:{(parentId?.ToString() ?? "_")}:{Version}";
    public static string RoleByCustomerType(int? customerTypeId) => $"role:by-customer-type:{(customerTypeId?.ToString() ?? "_")}:v1";
    public static string RoleByAgencyType(int? agencyType) => $"role:by-agency-type:{(agencyType?.ToString() ?? "_")}:v1";

    // Region / BranchUnit
    public static string RegionAll(long regionId) => $"region:all:{regionId}:{Version}";
    /// <summary>
    /// Combines type and id: BranchUnitAll(2, 10) gives "branch-unit:all:2:10:v1".
    /// </summary>
    public static string BranchUnitAll(int branchUnitType, long branchUnitId) =>
        $"branch-unit:all:{branchUnitType}:{branchUnitId}:{Version}";
    public static string BranchUnitById(long branchUnitId) => $"branch-unit:by-id:{branchUnitId}:{Version}";
    public static string BranchUnitByCompanyId(int companyId) => $"branch-unit:by-company:{companyId}:{Version}";

    // Hotel / Transport / BusStop / Package / Activity / Masters
    public static string HotelChainList(bool onlyActive) => $"hotel-chain:list:{(onlyActive ? 1 : 0)}:{Version}";
    /// <summary>
    /// By-id keys hold one entry per record id, alongside the list key for the same master.
    /// </summary>
    public static string HotelChainById(long id) => $"hotel-chain:by-id:{id}:{Version}";
    public static string TransportCompanyList(bool onlyActive) => $"transport-company:list:{(onlyActive ? 1 : 0)}:{Version}";
    public static string TransportCompanyById(long id) => $"transport-company:by-id:{id}:{Version}";
    public static string BusStopList(bool onlyActive) => $"bus-stop:list:{(onlyActive ? 1 : 0)}:{Version}";
    public static string BusStopById(long id) => $"bus-stop:by-id:{id}:{Version}";
    /// <summary>
    /// Package country and city lists split on isB2b, written as 1 or 0, rather than on an active
    /// flag.
    /// </summary>
    public static string PackageCountries(bool isB2b) => $"package:countries:{(isB2b ? 1 : 0)}:{Version}";
    public static string PackageCities(bool isB2b) => $"package:cities:{(isB2b ? 1 : 0)}:{Version}";
    /// <summary>
    /// Styles and themes combine an id with the active flag: PackageStyles(5, false) gives
    /// "package:styles:5:0:v1".
    /// </summary>
    public static string PackageStyles(long styleId, bool onlyActive) =>
        $"package:styles:{styleId}:{(onlyActive ? 1 : 0)}:{Version}";
    public static string PackageThemes(long themeId, bool onlyActive) =>
        $"package:themes:{themeId}:{(onlyActive ? 1 : 0)}:{Version}";
    public static string PackageCategories(long categoryId) => $"package:categories:{categoryId}:{Version}";

    /// <summary>
    /// All four hotel master lists share the "hotel-masters:" prefix and differ only by list name
    /// and active flag.
    /// </summary>
    public static string HotelFacilities(bool onlyActive) => $"hotel-masters:facilities:{(onlyActive ? 1 : 0)}:{Version}";
    public static string HotelAmenities(bool onlyActive) => $"hotel-masters:amenities:{(onlyActive ? 1 : 0)}:{Version}";
    public static string HotelMealPlanTypes(bool onlyActive) => $"hotel-masters:meal-plan-types:{(onlyActive ? 1 : 0)}:{Version}";
    public static string HotelFreeFlowTags(bool onlyActive) => $"hotel-masters:free-flow-tags:{(onlyActive ? 1 : 0)}:{Version}";

    /// <summary>
    /// Activity master keys follow the same shape under "activity-masters:". Each of the eight
    /// lists has one active entry and one full entry.
    /// </summary>
    public static string ActivityFeatures(bool onlyActive) => $"activity-masters:features:{(onlyActive ? 1 : 0)}:{Version}";
    public static string ActivityAgeRanges(bool onlyActive) => $"activity-masters:age-ranges:{(onlyActive ? 1 : 0)}:{Version}";
    public static string ActivityTourCategories(bool onlyActive) => $"activity-masters:tour-categories:{(onlyActive ? 1 : 0)}:{Version}";
    public static string ActivityTourTypes(bool onlyActive) => $"activity-masters:tour-types:{(onlyActive ? 1 : 0)}:{Version}";
    public static string ActivityTourThemes(bool onlyActive) => $"activity-masters:tour-themes:{(onlyActive ? 1 : 0)}:{Version}";
    public static string ActivityTourCities(bool onlyActive) => $"activity-masters:tour-cities:{(onlyActive ? 1 : 0)}:{Version}";
    public static string ActivityTourRegions(bool onlyActive) => $"activity-masters:tour-regions:{(onlyActive ? 1 : 0)}:{Version}";
    public static string ActivityThemeCategories(bool onlyActive) => $"activity-masters:theme-categories:{(onlyActive ? 1 : 0)}:{Version}";

    // Agency
    public static string AgencyList(int iataBranchId, int agencyId, string? agencyNameLike, int maxRows) =>
        $"agency:list:{iataBranchId}:{agencyId}:{agencyNameLike ?? "_"}:{maxRows}:{Version}";
    /// <summary>
    /// AgencyList keys on every filter, including the raw name pattern and the row cap, so each
    /// search text and limit gets its own entry. By-id and per-company agency keys have one entry
    /// per id.
    /// </summary>
    public static string AgencyById(int agencyId) => $"agency:by-id:{agencyId}:{Version}";
    public static string AgencyBranchesForCompany(int companyId) => $"agency:branches-for-company:{companyId}:{Version}";
}
