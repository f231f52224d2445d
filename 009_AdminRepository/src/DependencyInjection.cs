/*
 * Registers the admin application's data-access layer with the .NET dependency injection
 * container. One extension method adds a single shared connection factory, then pairs each
 * repository interface with its concrete class, nearly all with a scoped lifetime. A permission
 * catalog and the push notification repository are registered as singletons. Nothing is built or
 * connected here; the container creates each object the first time a consumer asks for its
 * interface. Callers run the method once during startup, before the service provider is built, and
 * can chain further registrations onto the collection it returns.
 */
using Admin.Repository.ApiBalanceCheck;
using Admin.Repository.ApiManagement;
using Admin.Repository.RecommendedHotelSettings;
using Admin.Repository.KeyManagement;
using Admin.Repository.AccountCodeSettings;
using Admin.Repository.APIAccessConfiguration;
using Admin.Repository.ConvenienceFeeSettings;
using Admin.Repository.ApplicationDownloadManagement;
using Admin.Repository.ActivityBooking;
using Admin.Repository.ActivityMasters;
using Admin.Repository.ActivityTabs;
using Admin.Repository.AddExtras;
using Admin.Repository.AdditionalServiceMarkup;
using Admin.Repository.AdminLoginImage;
using Admin.Repository.Advertisement;
using Admin.Repository.WelrivikCity;
using Admin.Repository.WelrivikPackageEnquiry;
using Admin.Repository.AfterSalesPaymentSettings;
using Admin.Repository.Agency;
using Admin.Repository.AgencyTopup;
using Admin.Repository.AirlineManagement;
using Admin.Repository.AirportManagement;
using Admin.Repository.AndroidOffers;
using Admin.Repository.B2BDashboardNotification;
using Admin.Repository.BlankBooking;
using Admin.Repository.BookingStatusManagement;
using Admin.Repository.BranchUnit;
using Admin.Repository.BusStop;
using Admin.Repository.CacheManagement;
using Admin.Repository.CancellationPolicy;
using Admin.Repository.CashOnDeliverySettings;
using Admin.Repository.ChatSettings;
using Admin.Repository.CmsPages;
using Admin.Repository.Configuration;
using Admin.Repository.Connection;
using Admin.Repository.CorporateUsers;
using Admin.Repository.CouponCodeGeneration;
using Admin.Repository.CreditCardTimeDuration;
using Admin.Repository.CreditDeposit;
using Admin.Repository.Currency;
using Admin.Repository.CustomerFeedbackSettings;
using Admin.Repository.CustomerReviews;
using Admin.Repository.Dashboard;
using Admin.Repository.DestinationMarkup;
using Admin.Repository.DMCSupplierConfiguration;
using Admin.Repository.Duaa;
using Admin.Repository.DynamicDestinationConfiguration;
using Admin.Repository.FAQContent;
using Admin.Repository.FeaturedFlightDeals;
using Admin.Repository.FeaturedFlightDealsContent;
using Admin.Repository.FeaturedHotelDeals;
using Admin.Repository.FeaturedSportsDeals;
using Admin.Repository.FeaturedSportsDealsNew;
using Admin.Repository.FeedbackReview;
using Admin.Repository.FlightBooking;
using Admin.Repository.FlightCombinationFlowSettings;
using Admin.Repository.FlightHotelCrossSelling;
using Admin.Repository.FlightOfferDeals;
using Admin.Repository.GeneralMarkup;
using Admin.Repository.GeneralSettings;
using Admin.Repository.GenerateDirectPayment;
using Admin.Repository.TordarexVirtualCard;
using Admin.Repository.GroupBookingReport;
using Admin.Repository.Lookup;
using Admin.Repository.HandToHandFees;
using Admin.Repository.HomePageVideo;
using Admin.Repository.HotelBooking;
using Admin.Repository.HotelCancellationPolicyMarkup;
using Admin.Repository.HotelCityRanking;
using Admin.Repository.HotelChain;
using Admin.Repository.HotelMasters;
using Admin.Repository.HotelTabs;
using Admin.Repository.IATABranch;
using Admin.Repository.ImageSlides;
using Admin.Repository.IphoneOffers;
using Admin.Repository.IPSettings;
using Admin.Repository.InsuranceBooking;
using Admin.Repository.InsurancePlanConfig;
using Admin.Repository.InventoryActivity;
using Admin.Repository.InventoryGroupBookingEnquiry;
using Admin.Repository.InventoryHotel;
using Admin.Repository.InventoryPackageEnquiry;
using Admin.Repository.InventorySupplier;
using Admin.Repository.InventoryTransfer;
using Admin.Repository.LoyaltyPoints;
using Admin.Repository.ManualTicketConfiguration;
using Admin.Repository.MarketingLinks;
using Admin.Repository.MetaTags;
using Admin.Repository.NewsletterSubscribers;
using Admin.Repository.NewsRoom;
using Admin.Repository.OfflineActivityBooking;
using Admin.Repository.OfflineFlightBooking;
using Admin.Repository.OfflineFlightSeatBlockOut;
using Admin.Repository.OfflineHotelBooking;
using Admin.Repository.OfflinePackageBooking;
using Admin.Repository.OfflineTransferBooking;
using Admin.Repository.PackageAvailabilityCheck;
using Admin.Repository.PackageCountry;
using Admin.Repository.PackageGroupMaster;
using Admin.Repository.PackageMasters;
using Admin.Repository.PassiveSegmentRule;
using Admin.Repository.PayLater;
using Admin.Repository.PaymentCredentials;
using Admin.Repository.PaymentGatewaySettings;
using Admin.Repository.PaymentGateway;
using Admin.Repository.PendingPayment;
using Admin.Repository.Permissions;
using Admin.Repository.PosManagement;
using Admin.Repository.PushNotification;
using Admin.Repository.QCCManagement;
using Admin.Repository.Region;
using Admin.Repository.Reports;
using Admin.Repository.ResourceKeys;
using Admin.Repository.Role;
using Admin.Repository.SearchHistoryConfig;
using Admin.Repository.SMSManagement;
using Admin.Repository.SpecialOffers;
using Admin.Repository.SpecialOffersWithCouponCode;
using Admin.Repository.SpecialOfferEnquiry;
using Admin.Repository.StaticPackageEnquiry;
using Admin.Repository.StaffMessages;
using Admin.Repository.SupplementServices;
using Admin.Repository.SupplierActivation;
using Admin.Repository.SupplierConfiguration;
using Admin.Repository.SupplierCredentials;
using Admin.Repository.SupplierFeatures;
using Admin.Repository.SupplierAirPortManagement;
using Admin.Repository.SupplierMarkup;
using Admin.Repository.TrackingSettings;
using Admin.Repository.TargetIncentives;
using Admin.Repository.TaxConfiguration;
using Admin.Repository.TaxDefinition;
using Admin.Repository.TaxManagementCustomer;
using Admin.Repository.TaxRegion;
using Admin.Repository.TermsAndConditions;
using Admin.Repository.TourGuideManagement;
using Admin.Repository.TrainBooking;
using Admin.Repository.TransferBooking;
using Admin.Repository.TransferMasters;
using Admin.Repository.TransferTabs;
using Admin.Repository.TransitVisaConfig;
using Admin.Repository.TransportCompany;
using Admin.Repository.TransportManagement;
using Admin.Repository.TransportTabs;
using Admin.Repository.DealManagement;
using Admin.Repository.DestinationWiseDiscount;
using Admin.Repository.UmrahGuide;
using Admin.Repository.Package;
using Admin.Repository.User;
using Admin.Repository.UserCredential;
using Admin.Repository.VisaEnquiry;
using Admin.Repository.VisaManagement;
using Admin.Repository.WalletDeduction;
using Admin.Repository.WhatsappSettings;
using Admin.Repository.XMLOutCommissionSettings;
using Microsoft.Extensions.DependencyInjection;

namespace Admin.Repository;

/// <summary>
/// Extension methods must be declared in a non-generic static class, so this class holds no state
/// and exists only to host the registration method.
/// </summary>
public static class DependencyInjection
{
    /// <summary>
    /// Each Add call appends one service descriptor to the collection, pairing an interface with a
    /// class and a lifetime; no constructor runs here. The same collection is returned so startup
    /// code can keep chaining calls. Calling the method twice appends every descriptor again. A
    /// single-service request then gets the last registration, while a request for IEnumerable of
    /// that interface gets both. Registration order matters only among descriptors for the same
    /// interface; the grouping headings below are labels and have no effect at runtime.
    /// </summary>
    public static IServiceCollection AddAdminAppRepositories(this IServiceCollection services)
    {
        // Registered as a singleton, so one factory instance is created for the whole application
        // and shared by every request and thread at once. Any state it holds is therefore shared
        // across concurrent requests. Scoped repositories may take it as a constructor dependency,
        // because a longer-lived service can always be injected into a shorter-lived one.
        services.AddSingleton<IDbConnectionFactory, SqlConnectionFactory>();

        // Dashboard
        services.AddScoped<IDashboardRepository, DashboardRepository>();

        // Booking Management Repositories
        services.AddScoped<IFlightBookingRepository, FlightBookingRepository>();
        // Like the other booking repositories, this one is scoped. Inside one scope, such as one
        // web request, every consumer that asks for the interface gets the same instance. A new
        // scope creates a new instance, and the container disposes scoped instances that implement
        // IDisposable when the scope ends.
        services.AddScoped<IHotelBookingRepository, HotelBookingRepository>();
        services.AddScoped<ITransferBookingRepository, TransferBookingRepository>();
        services.AddScoped<IActivityBookingRepository, ActivityBookingRepository>();
        // This sits under the booking heading but behaves the same as every other scoped
        // registration. Moving it to another group changes nothing, because lookup goes by
        // interface type and not by where the line sits.
        services.AddScoped<IAgencyRepository, AgencyRepository>();
        services.AddScoped<ITrainBookingRepository, TrainBookingRepository>();
        services.AddScoped<IInsuranceBookingRepository, InsuranceBookingRepository>();

        // Identity Management Repositories
        services.AddScoped<IUserCredentialRepository, UserCredentialRepository>();
        // If a consumer's constructor asks for an interface that has no registration, resolution
        // throws InvalidOperationException when that consumer is first created. It does not fail
        // at startup unless the host validates registrations when the provider is built.
        services.AddScoped<IUserRepository, UserRepository>();
        services.AddScoped<IIATABranchRepository, IATABranchRepository>();
        services.AddScoped<IIPSettingsRepository, IPSettingsRepository>();
        services.AddScoped<IRoleRepository, RoleRepository>();

        // Lookup
        services.AddScoped<ILookupRepository, LookupRepository>();

        // Package Management
        services.AddScoped<IPackageCountryRepository, PackageCountryRepository>();
        // Some of the classes below have no namespace import of their own name and must come from
        // one of the namespaces imported above. If a later import adds a second type with the same
        // simple name, these lines become ambiguous and the project stops compiling until a
        // qualified name or alias is used.
        services.AddScoped<IRegionRepository, RegionRepository>();
        services.AddScoped<IPackageStyleRepository, PackageStyleRepository>();
        services.AddScoped<IPackageThemeRepository, PackageThemeRepository>();
        services.AddScoped<IPackageCategoryRepository, PackageCategoryRepository>();
        services.AddScoped<IPackageCityRepository, PackageCityRepository>();
        // The package repository is scoped, so within one request it is shared with the package
        // lookup repositories above. Each is still a separate object, and nothing here links their
        // lifetimes beyond the common scope.
        services.AddScoped<IPackageRepository, PackageRepository>();

        // Reports
        services.AddScoped<IReportsRepository, ReportsRepository>();

        // Branch Unit
        services.AddScoped<IBranchUnitRepository, BranchUnitRepository>();

        // Currency
        services.AddScoped<ICurrencyRepository, CurrencyRepository>();

        // Markup
        services.AddScoped<IDestinationMarkupRepository, DestinationMarkupRepository>();
        // The markup repositories are scoped, like the rest of this group. Each consumer in a
        // request that needs one markup type gets the same instance for the length of that
        // request.
        services.AddScoped<IGeneralMarkupRepository, GeneralMarkupRepository>();
        services.AddScoped<ISupplierMarkupRepository, SupplierMarkupRepository>();
        services.AddScoped<IAdditionalServiceMarkupRepository, AdditionalServiceMarkupRepository>();
        services.AddScoped<IHotelCancellationPolicyMarkupRepository, HotelCancellationPolicyMarkupRepository>();

        // Inventory Management
        services.AddScoped<IInventorySupplierRepository, InventorySupplierRepository>();
        // This inventory group registers many independent pairs. Each new repository needs exactly
        // one AddScoped line. If the same interface is added twice with different classes, the
        // later class silently wins for ordinary constructor injection.
        services.AddScoped<ITransportCompanyRepository, TransportCompanyRepository>();
        services.AddScoped<IBusStopRepository, BusStopRepository>();
        services.AddScoped<ITransportManagementRepository, TransportManagementRepository>();
        services.AddScoped<ITransportTabsRepository, TransportTabsRepository>();
        services.AddScoped<IHotelChainRepository, HotelChainRepository>();
        services.AddScoped<IInventoryHotelRepository, InventoryHotelRepository>();
        services.AddScoped<IHotelTabsRepository, HotelTabsRepository>();
        services.AddScoped<IHotelMastersRepository, HotelMastersRepository>();
        services.AddScoped<IActivityMastersRepository, ActivityMastersRepository>();
        services.AddScoped<IInventoryActivityRepository, InventoryActivityRepository>();
        services.AddScoped<IActivityTabsRepository, ActivityTabsRepository>();
        services.AddScoped<ITransferMastersRepository, TransferMastersRepository>();
        services.AddScoped<IInventoryTransferRepository, InventoryTransferRepository>();
        services.AddScoped<ITransferTabsRepository, TransferTabsRepository>();

        // Tool Configurations
        services.AddScoped<IPaymentGatewayRepository, PaymentGatewayRepository>();
        // The payment-related repositories are scoped. Any data a repository instance caches
        // therefore lives no longer than the current scope and is never shared between two
        // requests.
        services.AddScoped<IPaymentCredentialRepository, PaymentCredentialRepository>();
        services.AddScoped<IPaymentGatewaySettingsRepository, PaymentGatewaySettingsRepository>();
        services.AddScoped<ISupplierCredentialRepository, SupplierCredentialRepository>();
        services.AddScoped<ISupplierActivationRepository, SupplierActivationRepository>();
        services.AddScoped<IResourceKeyRepository, ResourceKeyRepository>();
        services.AddScoped<IBookingStatusManagementRepository, BookingStatusManagementRepository>();
        services.AddScoped<ICustomerFeedbackSettingsRepository, CustomerFeedbackSettingsRepository>();
        services.AddScoped<ITransitVisaConfigRepository, TransitVisaConfigRepository>();
        services.AddScoped<ITrackingSettingsRepository, TrackingSettingsRepository>();
        // The generic AddScoped overload checks at compile time that the second type is a class
        // assignable to the first. A class that does not implement its interface stops the build
        // here rather than failing at runtime.
        services.AddScoped<IDynamicDestinationConfigurationRepository, DynamicDestinationConfigurationRepository>();

        // Permissions
        services.AddSingleton<IPermissionCatalog, PermissionCatalog>();
        // The admin repository is scoped while the catalog registered just above is a singleton.
        // The repository may therefore take the catalog as a dependency. The catalog must not take
        // any scoped repository, because a singleton would capture one request's instance for the
        // life of the application; with scope validation on, the container rejects that at
        // resolution.
        services.AddScoped<IPermissionAdminRepository, PermissionAdminRepository>();

        // Configuration
        services.AddScoped<IConfigurationRepository, ConfigurationRepository>();

        // Home Page
        services.AddScoped<IFeaturedFlightDealRepository, FeaturedFlightDealRepository>();
        // The home-page content repositories are scoped, so two services handling the same request
        // read and write through one shared instance of each.
        services.AddScoped<IFeaturedHotelDealRepository, FeaturedHotelDealRepository>();
        services.AddScoped<IFeaturedSportsDealRepository, FeaturedSportsDealRepository>();
        services.AddScoped<IFeaturedSportsDealNewRepository, FeaturedSportsDealNewRepository>();
        services.AddScoped<ICmsPageRepository, CmsPageRepository>();
        services.AddScoped<INewsRoomRepository, NewsRoomRepository>();
        services.AddScoped<IFAQContentRepository, FAQContentRepository>();
        services.AddScoped<INewsletterSubscriberRepository, NewsletterSubscriberRepository>();
        services.AddScoped<ICustomerReviewRepository, CustomerReviewRepository>();
        services.AddScoped<IFeedbackReviewRepository, FeedbackReviewRepository>();
        services.AddScoped<IMetaTagsRepository, MetaTagsRepository>();
        services.AddScoped<IHomePageVideoRepository, HomePageVideoRepository>();
        services.AddScoped<IAdminLoginImageRepository, AdminLoginImageRepository>();
        services.AddScoped<ITermsAndConditionsRepository, TermsAndConditionsRepository>();
        services.AddScoped<IDuaaRepository, DuaaRepository>();
        services.AddScoped<IUmrahGuideRepository, UmrahGuideRepository>();

        // Blank Booking
        services.AddScoped<IBlankBookingRepository, BlankBookingRepository>();
        // These registrations sit under the blank booking heading but are unrelated to it. Each is
        // an independent scoped pair, and its position among the other calls has no effect.
        services.AddScoped<IB2BDashboardNotificationRepository, B2BDashboardNotificationRepository>();
        services.AddScoped<IWelrivikPackageEnquiryRepository, WelrivikPackageEnquiryRepository>();
        services.AddScoped<IFeaturedFlightDealsContentRepository, FeaturedFlightDealsContentRepository>();

        // Flight Management
        services.AddScoped<IOfflineFlightSeatBlockOutRepository, OfflineFlightSeatBlockOutRepository>();

        // The image slide repository follows the flight management group, but grouping has no
        // meaning to the container. It is scoped like its neighbours.
        services.AddScoped<IImageSlideRepository, ImageSlideRepository>();

        // Withdrawals
        services.AddScoped<IStaticPackageEnquiryRepository, StaticPackageEnquiryRepository>();
        services.AddScoped<IVisaEnquiryRepository, VisaEnquiryRepository>();

        // Inventory Withdrawals
        services.AddScoped<IInventoryPackageEnquiryRepository, InventoryPackageEnquiryRepository>();
        // The enquiry repositories for inventory are scoped, so any consumer in the same scope
        // shares one instance of each.
        services.AddScoped<IInventoryGroupBookingEnquiryRepository, InventoryGroupBookingEnquiryRepository>();

        // Chat Settings
        services.AddScoped<IChatSettingsRepository, ChatSettingsRepository>();

        // Agent & Staff Management
        services.AddScoped<ICreditDepositRepository, CreditDepositRepository>();
        services.AddScoped<IStaffMessagesRepository, StaffMessagesRepository>();
        services.AddScoped<ICancellationPolicyRepository, CancellationPolicyRepository>();
        // The agent and staff repositories are scoped. A service that needs several of them in one
        // request receives one instance of each, created the first time it is requested in that
        // scope.
        services.AddScoped<ICorporateUsersRepository, CorporateUsersRepository>();

        // Target Incentives
        services.AddScoped<ITargetIncentivesRepository, TargetIncentivesRepository>();

        // General Settings
        services.AddScoped<IGeneralSettingsRepository, GeneralSettingsRepository>();

        // Manual Ticket (4T)
        services.AddScoped<IManualTicketConfigurationRepository, ManualTicketConfigurationRepository>();

        // Advertisement (Deals/Offers)
        services.AddScoped<ISpecialOfferRepository, SpecialOfferRepository>();
        // The offer repositories are registered side by side with separate interfaces. Resolving
        // one never creates the others unless its own constructor asks for them.
        services.AddScoped<ISpecialOfferWithCouponCodeRepository, SpecialOfferWithCouponCodeRepository>();
        services.AddScoped<ISpecialOfferEnquiryRepository, SpecialOfferEnquiryRepository>();
        services.AddScoped<IAdvertisementRepository, AdvertisementRepository>();
        services.AddScoped<IFlightOfferDealRepository, FlightOfferDealRepository>();
        services.AddScoped<IAndroidOfferRepository, AndroidOfferRepository>();
        services.AddScoped<IIphoneOfferRepository, IphoneOfferRepository>();
        services.AddScoped<IFlightHotelCrossSellingRepository, FlightHotelCrossSellingRepository>();

        // Marketing Links
        services.AddScoped<IMarketingLinkRepository, MarketingLinkRepository>();

        // The group booking report repository is scoped and stands apart from the marketing
        // heading above it, which has no effect on how it is resolved.
        services.AddScoped<IGroupBookingReportRepository, GroupBookingReportRepository>();

        // Offline Booking Reports
        services.AddScoped<IOfflineFlightBookingRepository, OfflineFlightBookingRepository>();
        // The offline booking repositories are scoped. A request that touches several offline
        // booking types gets one instance of each, all disposed together when the scope ends.
        services.AddScoped<IOfflineHotelBookingRepository, OfflineHotelBookingRepository>();
        services.AddScoped<IOfflineTransferBookingRepository, OfflineTransferBookingRepository>();
        services.AddScoped<IOfflineActivityBookingRepository, OfflineActivityBookingRepository>();
        services.AddScoped<IOfflinePackageBookingRepository, OfflinePackageBookingRepository>();

        // Supplementary Services
        services.AddScoped<ISupplementServicesRepository, SupplementServicesRepository>();
        services.AddScoped<IAddExtrasRepository, AddExtrasRepository>();

        // API Management
        services.AddScoped<IApiManagementRepository, ApiManagementRepository>();
        // The API management block is the largest group. Every entry is scoped, so the container
        // creates none of these objects until a consumer in an active scope first requests that
        // interface.
        services.AddScoped<ISupplierConfigurationRepository, SupplierConfigurationRepository>();
        services.AddScoped<IDMCSupplierConfigurationRepository, DMCSupplierConfigurationRepository>();
        services.AddScoped<ISupplierFeaturesRepository, SupplierFeaturesRepository>();
        services.AddScoped<ISupplierAirPortManagementRepository, SupplierAirPortManagementRepository>();
        services.AddScoped<IFlightCombinationFlowSettingsRepository, FlightCombinationFlowSettingsRepository>();
        services.AddScoped<IRecommendedHotelSettingsRepository, RecommendedHotelSettingsRepository>();
        services.AddScoped<IKeyManagementRepository, KeyManagementRepository>();
        services.AddScoped<ICashOnDeliverySettingsRepository, CashOnDeliverySettingsRepository>();
        services.AddScoped<IApplicationDownloadManagementRepository, ApplicationDownloadManagementRepository>();
        services.AddScoped<ISMSManagementRepository, SMSManagementRepository>();
        services.AddScoped<IHandToHandFeesRepository, HandToHandFeesRepository>();
        services.AddScoped<ICreditCardTimeDurationRepository, CreditCardTimeDurationRepository>();
        services.AddScoped<IAirlineManagementRepository, AirlineManagementRepository>();
        services.AddScoped<IAirportManagementRepository, AirportManagementRepository>();
        services.AddScoped<IPassiveSegmentRuleRepository, PassiveSegmentRuleRepository>();
        // This registration is an ordinary scoped interface-to-class pair with no special lifetime
        // or ordering requirement.
        services.AddScoped<ITordarexVirtualCardRepository, TordarexVirtualCardRepository>();
        services.AddScoped<IQCCManagementRepository, QCCManagementRepository>();
        services.AddScoped<IPosManagementRepository, PosManagementRepository>();
        services.AddScoped<IHotelCityRankingRepository, HotelCityRankingRepository>();
        services.AddScoped<IConvenienceFeeSettingsRepository, ConvenienceFeeSettingsRepository>();
        services.AddScoped<IInsurancePlanConfigRepository, InsurancePlanConfigRepository>();
        services.AddScoped<ISearchHistoryConfigRepository, SearchHistoryConfigRepository>();
        services.AddScoped<ICouponCodeGenerationRepository, CouponCodeGenerationRepository>();
        services.AddScoped<IApiBalanceCheckRepository, ApiBalanceCheckRepository>();
        services.AddScoped<IDestinationWiseDiscountRepository, DestinationWiseDiscountRepository>();
        services.AddScoped<IDealManagementRepository, DealManagementRepository>();
        // The loyalty points repository closes the API management group and follows the same
        // scoped rule as its neighbours.
        services.AddScoped<ILoyaltyPointsRepository, LoyaltyPointsRepository>();

        // Tax
        services.AddScoped<IAccountCodeSettingsRepository, AccountCodeSettingsRepository>();
        // The tax repositories are scoped and independent of each other. If one depends on another
        // through its constructor, the container resolves both from the same scope.
        services.AddScoped<ITaxConfigurationRepository, TaxConfigurationRepository>();
        services.AddScoped<ITaxDefinitionRepository, TaxDefinitionRepository>();
        services.AddScoped<ITaxRegionRepository, TaxRegionRepository>();
        services.AddScoped<ITaxManagementCustomerRepository, TaxManagementCustomerRepository>();

        // Integration
        services.AddScoped<IWhatsappSettingsRepository, WhatsappSettingsRepository>();
        // The integration repositories are scoped, so settings they load for one request are not
        // carried into the next request through the same object.
        services.AddScoped<IPayLaterRepository, PayLaterRepository>();
        services.AddScoped<IAfterSalesPaymentSettingsRepository, AfterSalesPaymentSettingsRepository>();

        // Generate Direct Payment
        services.AddScoped<IGenerateDirectPaymentRepository, GenerateDirectPaymentRepository>();

        // Agency Management - Topups & Wallet Distribution
        services.AddScoped<IAgencyTopupRepository, AgencyTopupRepository>();
        // The pending payment and wallet deduction repositories are scoped alongside the top-up
        // repository. Within one request, services that use all three share one instance of each.
        services.AddScoped<IPendingPaymentRepository, PendingPaymentRepository>();
        services.AddScoped<IWalletDeductionRepository, WalletDeductionRepository>();

        // Visa
        services.AddScoped<IVisaManagementRepository, VisaManagementRepository>();

        // Tour Guide Management
        services.AddScoped<ITourGuideManagementRepository, TourGuideManagementRepository>();

        // Package Group Master
        services.AddScoped<IPackageGroupMasterRepository, PackageGroupMasterRepository>();

        // Package Availability Check
        services.AddScoped<IPackageAvailabilityCheckRepository, PackageAvailabilityCheckRepository>();

        // This registration has no heading but is still scoped, and its place in the sequence does
        // not affect resolution.
        services.AddScoped<IWelrivikCityRepository, WelrivikCityRepository>();

        services.AddScoped<IAPIAccessConfigurationRepository, APIAccessConfigurationRepository>();
        services.AddScoped<IXMLOutCommissionSettingsRepository, XMLOutCommissionSettingsRepository>();
        // The cache management repository is scoped like the rest. Cached data held in an instance
        // does not outlive the scope that created it.
        services.AddScoped<ICacheManagementRepository, CacheManagementRepository>();

        // Push Notification
        services.AddSingleton<IPushNotificationRepository, PushNotificationRepository>();
        // The push notification repository registered just above is a singleton, so one instance
        // serves every request for the application's lifetime. Its constructor dependencies must
        // themselves be singletons or transients, never the scoped repositories above. The same
        // collection instance is then returned so further registrations can be chained.
        return services;
    }
}
