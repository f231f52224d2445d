/*
 * Registers the admin service layer in one call. It first adds the data-access registrations from
 * the repository layer, then binds the admin sign-in settings to the "AdminAuth" configuration
 * section, and then maps each business-service interface to its implementation with a scoped
 * lifetime. Nothing is constructed here: the container builds each service on first request within
 * a scope and supplies the repository and options registrations added at the top. The host must
 * call AddAdminAppServices before it builds its service provider. Calling it twice adds every
 * descriptor a second time.
 */
using Microsoft.Extensions.DependencyInjection;

namespace Admin.Services;

/// <summary>
/// Exists only to hold the extension method. Being static and non-nested is what lets the `this`
/// parameter below extend IServiceCollection.
/// </summary>
public static class DependencyInjection
{
    /// <summary>
    /// Lets the host write services.AddAdminAppServices(configuration). The configuration type is
    /// spelled out in full because only the DependencyInjection namespace is imported, and a bare
    /// Configuration prefix here refers to the namespace that holds IConfigurationService further
    /// down.
    /// </summary>
    public static IServiceCollection AddAdminAppServices(this IServiceCollection services, Microsoft.Extensions.Configuration.IConfiguration configuration)
    {
        // Adds the repository registrations that the services below take in their constructors.
        // Order inside this method does not affect resolution. The container resolves constructor
        // arguments only when a service is first requested, so a missing repository surfaces then,
        // or at build time when validation is on, not at this call.
        Repository.DependencyInjection.AddAdminAppRepositories(services);
        // Binding is lazy: values are read when IOptions<AdminAuthSettings> is first resolved, not
        // now. GetSection never returns null. If the section is absent, the settings object keeps
        // its default property values, so a missing key shows up only where a value is used.
        // Consumers using IOptionsSnapshot or IOptionsMonitor see new values if the configuration
        // source reloads.
        services.Configure<Admin.Services.Settings.AdminAuthSettings>(configuration.GetSection("AdminAuth"));
        // Every service in this method is scoped: one instance per DI scope, shared by everything
        // resolved in that scope and disposed with it. A singleton must not take any of them in
        // its constructor. With scope validation on, the container throws; without it, the
        // singleton would keep the instance from the root scope for its whole life.
        services.AddScoped<Authentication.IAuthenticationService, Authentication.AuthenticationService>();
        services.AddScoped<Role.IRoleService, Role.RoleService>();
        // Package services: country, region, the style, theme, category and city master lists, and
        // the package service itself. Each interface is registered exactly once, so resolving it
        // yields one known implementation. A second AddScoped for the same interface would win for
        // single resolution, while IEnumerable<T> would return both in registration order.
        services.AddScoped<PackageCountry.IPackageCountryService, PackageCountry.PackageCountryService>();
        services.AddScoped<Region.IRegionService, Region.RegionService>();
        services.AddScoped<PackageMasters.IPackageStyleService, PackageMasters.PackageStyleService>();
        services.AddScoped<PackageMasters.IPackageThemeService, PackageMasters.PackageThemeService>();
        services.AddScoped<PackageMasters.IPackageCategoryService, PackageMasters.PackageCategoryService>();
        services.AddScoped<PackageMasters.IPackageCityService, PackageMasters.PackageCityService>();
        services.AddScoped<Package.IPackageService, Package.PackageService>();
        // Reports, branch units, branches, agencies and currency are independent registrations.
        // The container checks that each implementation's constructor arguments can be met only
        // when that particular service is resolved.
        services.AddScoped<Reports.IReportsService, Reports.ReportsService>();
        services.AddScoped<BranchUnit.IBranchUnitService, BranchUnit.BranchUnitService>();
        services.AddScoped<Branches.IBranchService, Branches.BranchService>();
        services.AddScoped<Agency.IAgencyService, Agency.AgencyService>();
        services.AddScoped<Currency.ICurrencyService, Currency.CurrencyService>();
        // Five markup kinds are each behind their own interface. A consumer needing several must
        // ask for each one, since none is reachable through another's interface.
        services.AddScoped<DestinationMarkup.IDestinationMarkupService, DestinationMarkup.DestinationMarkupService>();
        services.AddScoped<GeneralMarkup.IGeneralMarkupService, GeneralMarkup.GeneralMarkupService>();
        services.AddScoped<SupplierMarkup.ISupplierMarkupService, SupplierMarkup.SupplierMarkupService>();
        services.AddScoped<AdditionalServiceMarkup.IAdditionalServiceMarkupService, AdditionalServiceMarkup.AdditionalServiceMarkupService>();
        services.AddScoped<HotelCancellationPolicyMarkup.IHotelCancellationPolicyMarkupService, HotelCancellationPolicyMarkup.HotelCancellationPolicyMarkupService>();
        // Inventory setup starts with the supplier service. It then covers the transport, hotel,
        // activity and transfer groups, each with reference or master data, an inventory service
        // and a tabs service, registered in that order.
        services.AddScoped<InventorySupplier.IInventorySupplierService, InventorySupplier.InventorySupplierService>();
        services.AddScoped<TransportCompany.ITransportCompanyService, TransportCompany.TransportCompanyService>();
        services.AddScoped<BusStop.IBusStopService, BusStop.BusStopService>();
        services.AddScoped<TransportManagement.ITransportManagementService, TransportManagement.TransportManagementService>();
        services.AddScoped<TransportTabs.ITransportTabsService, TransportTabs.TransportTabsService>();
        services.AddScoped<HotelChain.IHotelChainService, HotelChain.HotelChainService>();
        services.AddScoped<InventoryHotel.IInventoryHotelService, InventoryHotel.InventoryHotelService>();
        services.AddScoped<HotelTabs.IHotelTabsService, HotelTabs.HotelTabsService>();
        services.AddScoped<HotelMasters.IHotelMastersService, HotelMasters.HotelMastersService>();
        services.AddScoped<ActivityMasters.IActivityMastersService, ActivityMasters.ActivityMastersService>();
        services.AddScoped<InventoryActivity.IInventoryActivityService, InventoryActivity.InventoryActivityService>();
        services.AddScoped<ActivityTabs.IActivityTabsService, ActivityTabs.ActivityTabsService>();
        services.AddScoped<TransferMasters.ITransferMastersService, TransferMasters.TransferMastersService>();
        services.AddScoped<InventoryTransfer.IInventoryTransferService, InventoryTransfer.InventoryTransferService>();
        services.AddScoped<TransferTabs.ITransferTabsService, TransferTabs.TransferTabsService>();
        // Payment gateway, user details and credential services, then supplier credentials and
        // activation. Because these are scoped, any state they hold lives for one scope only;
        // nothing registered in this method carries it across scopes.
        services.AddScoped<PaymentGateway.IPaymentGatewayService, PaymentGateway.PaymentGatewayService>();
        services.AddScoped<Users.IUserDetailsService, Users.UserDetailsService>();
        services.AddScoped<PaymentCredentials.IPaymentCredentialService, PaymentCredentials.PaymentCredentialService>();
        services.AddScoped<PaymentGatewaySettings.IPaymentGatewaySettingsService, PaymentGatewaySettings.PaymentGatewaySettingsService>();
        services.AddScoped<SupplierCredentials.ISupplierCredentialService, SupplierCredentials.SupplierCredentialService>();
        services.AddScoped<SupplierActivation.ISupplierActivationService, SupplierActivation.SupplierActivationService>();
        // Each type is named through its namespace relative to Admin.Services, so the file needs
        // no using directive per feature namespace.
        services.AddScoped<ResourceKeys.IResourceKeyService, ResourceKeys.ResourceKeyService>();
        services.AddScoped<BookingStatusManagement.IBookingStatusManagementService, BookingStatusManagement.BookingStatusManagementService>();
        services.AddScoped<CustomerFeedbackSettings.ICustomerFeedbackSettingsService, CustomerFeedbackSettings.CustomerFeedbackSettingsService>();
        services.AddScoped<TransitVisaConfig.ITransitVisaConfigService, TransitVisaConfig.TransitVisaConfigService>();
        services.AddScoped<TrackingSettings.ITrackingSettingsService, TrackingSettings.TrackingSettingsService>();
        services.AddScoped<DynamicDestinationConfiguration.IDynamicDestinationConfigurationService, DynamicDestinationConfiguration.DynamicDestinationConfigurationService>();
        services.AddScoped<Permissions.IPermissionAdminService, Permissions.PermissionAdminService>();
        services.AddScoped<Configuration.IConfigurationService, Configuration.ConfigurationService>();
        // Site content services. FeaturedSportsDeals and FeaturedSportsDealsNew are distinct
        // interfaces with distinct implementations. Both resolve side by side, and neither
        // replaces the other.
        services.AddScoped<FeaturedFlightDeals.IFeaturedFlightDealService, FeaturedFlightDeals.FeaturedFlightDealService>();
        services.AddScoped<FeaturedHotelDeals.IFeaturedHotelDealService, FeaturedHotelDeals.FeaturedHotelDealService>();
        services.AddScoped<FeaturedSportsDeals.IFeaturedSportsDealService, FeaturedSportsDeals.FeaturedSportsDealService>();
        services.AddScoped<FeaturedSportsDealsNew.IFeaturedSportsDealNewService, FeaturedSportsDealsNew.FeaturedSportsDealNewService>();
        services.AddScoped<CmsPages.ICmsPageService, CmsPages.CmsPageService>();
        services.AddScoped<NewsRoom.INewsRoomService, NewsRoom.NewsRoomService>();
        services.AddScoped<FAQContent.IFAQContentService, FAQContent.FAQContentService>();
        services.AddScoped<NewsletterSubscribers.INewsletterSubscriberService, NewsletterSubscribers.NewsletterSubscriberService>();
        services.AddScoped<CustomerReviews.ICustomerReviewService, CustomerReviews.CustomerReviewService>();
        services.AddScoped<FeedbackReview.IFeedbackReviewService, FeedbackReview.FeedbackReviewService>();
        services.AddScoped<MetaTags.IMetaTagsService, MetaTags.MetaTagsService>();
        services.AddScoped<HomePageVideo.IHomePageVideoService, HomePageVideo.HomePageVideoService>();
        services.AddScoped<AdminLoginImage.IAdminLoginImageService, AdminLoginImage.AdminLoginImageService>();
        services.AddScoped<TermsAndConditions.ITermsAndConditionsService, TermsAndConditions.TermsAndConditionsService>();
        services.AddScoped<Duaa.IDuaaService, Duaa.DuaaService>();
        services.AddScoped<UmrahGuide.IUmrahGuideService, UmrahGuide.UmrahGuideService>();
        // Booking action and enquiry services. Each enquiry kind (package, static package, visa,
        // inventory package, group booking) has its own interface, so injecting one never yields
        // another.
        services.AddScoped<BlankBooking.IBlankBookingService, BlankBooking.BlankBookingService>();
        services.AddScoped<FlightBookings.IFlightBookingActionsService, FlightBookings.FlightBookingActionsService>();
        services.AddScoped<B2BDashboardNotification.IB2BDashboardNotificationService, B2BDashboardNotification.B2BDashboardNotificationService>();
        services.AddScoped<WelrivikPackageEnquiry.IWelrivikPackageEnquiryService, WelrivikPackageEnquiry.WelrivikPackageEnquiryService>();
        services.AddScoped<FeaturedFlightDealsContent.IFeaturedFlightDealsContentService, FeaturedFlightDealsContent.FeaturedFlightDealsContentService>();
        services.AddScoped<OfflineFlightSeatBlockOut.IOfflineFlightSeatBlockOutService, OfflineFlightSeatBlockOut.OfflineFlightSeatBlockOutService>();
        services.AddScoped<ImageSlides.IImageSlideService, ImageSlides.ImageSlideService>();
        services.AddScoped<StaticPackageEnquiry.IStaticPackageEnquiryService, StaticPackageEnquiry.StaticPackageEnquiryService>();
        services.AddScoped<VisaEnquiry.IVisaEnquiryService, VisaEnquiry.VisaEnquiryService>();
        services.AddScoped<InventoryPackageEnquiry.IInventoryPackageEnquiryService, InventoryPackageEnquiry.InventoryPackageEnquiryService>();
        services.AddScoped<InventoryGroupBookingEnquiry.IInventoryGroupBookingEnquiryService, InventoryGroupBookingEnquiry.InventoryGroupBookingEnquiryService>();
        // Chat, credit deposit, staff messages, cancellation policy, corporate users, incentives
        // and ticket settings are registered with the same scoped pattern as the rest.
        services.AddScoped<ChatSettings.IChatSettingsService, ChatSettings.ChatSettingsService>();
        services.AddScoped<CreditDeposit.ICreditDepositService, CreditDeposit.CreditDepositService>();
        services.AddScoped<StaffMessages.IStaffMessagesService, StaffMessages.StaffMessagesService>();
        services.AddScoped<CancellationPolicy.ICancellationPolicyService, CancellationPolicy.CancellationPolicyService>();
        services.AddScoped<CorporateUsers.ICorporateUsersService, CorporateUsers.CorporateUsersService>();
        services.AddScoped<TargetIncentives.ITargetIncentivesService, TargetIncentives.TargetIncentivesService>();
        services.AddScoped<GeneralSettings.IGeneralSettingsService, GeneralSettings.GeneralSettingsService>();
        services.AddScoped<ManualTicketConfiguration.IManualTicketConfigurationService, ManualTicketConfiguration.ManualTicketConfigurationService>();
        // The plain special offer service and the coupon-code variant are separate registrations,
        // so injecting ISpecialOfferService never yields the coupon-code implementation. The same
        // holds for the per-platform offer services that follow.
        services.AddScoped<SpecialOffers.ISpecialOfferService, SpecialOffers.SpecialOfferService>();
        services.AddScoped<SpecialOffersWithCouponCode.ISpecialOfferWithCouponCodeService, SpecialOffersWithCouponCode.SpecialOfferWithCouponCodeService>();
        services.AddScoped<SpecialOfferEnquiry.ISpecialOfferEnquiryService, SpecialOfferEnquiry.SpecialOfferEnquiryService>();
        services.AddScoped<Advertisement.IAdvertisementService, Advertisement.AdvertisementService>();
        services.AddScoped<FlightOfferDeals.IFlightOfferDealService, FlightOfferDeals.FlightOfferDealService>();
        services.AddScoped<AndroidOffers.IAndroidOfferService, AndroidOffers.AndroidOfferService>();
        services.AddScoped<IphoneOffers.IIphoneOfferService, IphoneOffers.IphoneOfferService>();
        services.AddScoped<FlightHotelCrossSelling.IFlightHotelCrossSellingService, FlightHotelCrossSelling.FlightHotelCrossSellingService>();
        services.AddScoped<MarketingLinks.IMarketingLinkService, MarketingLinks.MarketingLinkService>();
        // The group booking report, then one offline booking service per product kind (flight,
        // hotel, transfer, activity, package), each behind its own interface.
        services.AddScoped<GroupBookingReport.IGroupBookingReportService, GroupBookingReport.GroupBookingReportService>();
        services.AddScoped<OfflineFlightBooking.IOfflineFlightBookingService, OfflineFlightBooking.OfflineFlightBookingService>();
        services.AddScoped<OfflineHotelBooking.IOfflineHotelBookingService, OfflineHotelBooking.OfflineHotelBookingService>();
        services.AddScoped<OfflineTransferBooking.IOfflineTransferBookingService, OfflineTransferBooking.OfflineTransferBookingService>();
        services.AddScoped<OfflineActivityBooking.IOfflineActivityBookingService, OfflineActivityBooking.OfflineActivityBookingService>();
        services.AddScoped<OfflinePackageBooking.IOfflinePackageBookingService, OfflinePackageBooking.OfflinePackageBookingService>();
        // Supplement, extras, API and supplier configuration services, including per-supplier
        // features and airport management.
        services.AddScoped<SupplementServices.ISupplementServicesService, SupplementServices.SupplementServicesService>();
        services.AddScoped<AddExtras.IAddExtrasService, AddExtras.AddExtrasService>();
        services.AddScoped<ApiManagement.IApiManagementService, ApiManagement.ApiManagementService>();
        services.AddScoped<SupplierConfiguration.ISupplierConfigurationService, SupplierConfiguration.SupplierConfigurationService>();
        services.AddScoped<DMCSupplierConfiguration.IDMCSupplierConfigurationService, DMCSupplierConfiguration.DMCSupplierConfigurationService>();
        services.AddScoped<SupplierFeatures.ISupplierFeaturesService, SupplierFeatures.SupplierFeaturesService>();
        services.AddScoped<SupplierAirPortManagement.ISupplierAirPortManagementService, SupplierAirPortManagement.SupplierAirPortManagementService>();
        services.AddScoped<FlightCombinationFlowSettings.IFlightCombinationFlowSettingsService, FlightCombinationFlowSettings.FlightCombinationFlowSettingsService>();
        services.AddScoped<RecommendedHotelSettings.IRecommendedHotelSettingsService, RecommendedHotelSettings.RecommendedHotelSettingsService>();
        // If an implementation's constructor asks for a type that nobody registered, resolving
        // that one service throws InvalidOperationException. Services that do not need it still
        // resolve.
        services.AddScoped<KeyManagement.IKeyManagementService, KeyManagement.KeyManagementService>();
        services.AddScoped<CashOnDeliverySettings.ICashOnDeliverySettingsService, CashOnDeliverySettings.CashOnDeliverySettingsService>();
        services.AddScoped<ApplicationDownloadManagement.IApplicationDownloadManagementService, ApplicationDownloadManagement.ApplicationDownloadManagementService>();
        services.AddScoped<SMSManagement.ISMSManagementService, SMSManagement.SMSManagementService>();
        services.AddScoped<HandToHandFees.IHandToHandFeesService, HandToHandFees.HandToHandFeesService>();
        services.AddScoped<CreditCardTimeDuration.ICreditCardTimeDurationService, CreditCardTimeDuration.CreditCardTimeDurationService>();
        services.AddScoped<AirlineManagement.IAirlineManagementService, AirlineManagement.AirlineManagementService>();
        services.AddScoped<AirportManagement.IAirportManagementService, AirportManagement.AirportManagementService>();
        services.AddScoped<PassiveSegmentRule.IPassiveSegmentRuleService, PassiveSegmentRule.PassiveSegmentRuleService>();
        services.AddScoped<TordarexVirtualCard.ITordarexVirtualCardService, TordarexVirtualCard.TordarexVirtualCardService>();
        services.AddScoped<QCCManagement.IQCCManagementService, QCCManagement.QCCManagementService>();
        services.AddScoped<PosManagement.IPosManagementService, PosManagement.PosManagementService>();
        services.AddScoped<HotelCityRanking.IHotelCityRankingService, HotelCityRanking.HotelCityRankingService>();
        // Fee, insurance, search history, coupon, balance, discount, deal, loyalty and account
        // code settings come first. The four tax services after them are registered independently
        // of one another.
        services.AddScoped<ConvenienceFeeSettings.IConvenienceFeeSettingsService, ConvenienceFeeSettings.ConvenienceFeeSettingsService>();
        services.AddScoped<InsurancePlanConfig.IInsurancePlanConfigService, InsurancePlanConfig.InsurancePlanConfigService>();
        services.AddScoped<SearchHistoryConfig.ISearchHistoryConfigService, SearchHistoryConfig.SearchHistoryConfigService>();
        services.AddScoped<CouponCodeGeneration.ICouponCodeGenerationService, CouponCodeGeneration.CouponCodeGenerationService>();
        services.AddScoped<ApiBalanceCheck.IApiBalanceCheckService, ApiBalanceCheck.ApiBalanceCheckService>();
        services.AddScoped<DestinationWiseDiscount.IDestinationWiseDiscountService, DestinationWiseDiscount.DestinationWiseDiscountService>();
        services.AddScoped<DealManagement.IDealManagementService, DealManagement.DealManagementService>();
        services.AddScoped<LoyaltyPoints.ILoyaltyPointsService, LoyaltyPoints.LoyaltyPointsService>();
        services.AddScoped<AccountCodeSettings.IAccountCodeSettingsService, AccountCodeSettings.AccountCodeSettingsService>();
        services.AddScoped<TaxConfiguration.ITaxConfigurationService, TaxConfiguration.TaxConfigurationService>();
        services.AddScoped<TaxDefinition.ITaxDefinitionService, TaxDefinition.TaxDefinitionService>();
        services.AddScoped<TaxRegion.ITaxRegionService, TaxRegion.TaxRegionService>();
        services.AddScoped<TaxManagementCustomer.ITaxManagementCustomerService, TaxManagementCustomer.TaxManagementCustomerService>();
        // Messaging settings and payment follow-up services: pay later, after-sales settings,
        // direct payment generation, agency top-up, pending payments and wallet deductions.
        services.AddScoped<WhatsappSettings.IWhatsappSettingsService, WhatsappSettings.WhatsappSettingsService>();
        services.AddScoped<PayLater.IPayLaterService, PayLater.PayLaterService>();
        services.AddScoped<AfterSalesPaymentSettings.IAfterSalesPaymentSettingsService, AfterSalesPaymentSettings.AfterSalesPaymentSettingsService>();
        services.AddScoped<GenerateDirectPayment.IGenerateDirectPaymentService, GenerateDirectPayment.GenerateDirectPaymentService>();
        services.AddScoped<AgencyTopup.IAgencyTopupService, AgencyTopup.AgencyTopupService>();
        services.AddScoped<PendingPayment.IPendingPaymentService, PendingPayment.PendingPaymentService>();
        services.AddScoped<WalletDeduction.IWalletDeductionService, WalletDeduction.WalletDeductionService>();
        // The final group runs from visa and tour guide management to cache and push notification
        // services. A new service belongs before the return and needs the same
        // interface-to-implementation AddScoped form to be injectable by its interface.
        services.AddScoped<VisaManagement.IVisaManagementService, VisaManagement.VisaManagementService>();
        services.AddScoped<TourGuideManagement.ITourGuideManagementService, TourGuideManagement.TourGuideManagementService>();
        services.AddScoped<PackageGroupMaster.IPackageGroupMasterService, PackageGroupMaster.PackageGroupMasterService>();
        services.AddScoped<PackageAvailabilityCheck.IPackageAvailabilityCheckService, PackageAvailabilityCheck.PackageAvailabilityCheckService>();
        services.AddScoped<WelrivikCity.IWelrivikCityService, WelrivikCity.WelrivikCityService>();
        services.AddScoped<APIAccessConfiguration.IAPIAccessConfigurationService, APIAccessConfiguration.APIAccessConfigurationService>();
        services.AddScoped<XMLOutCommissionSettings.IXMLOutCommissionSettingsService, XMLOutCommissionSettings.XMLOutCommissionSettingsService>();
        services.AddScoped<CacheManagement.ICacheManagementService, CacheManagement.CacheManagementService>();
        services.AddScoped<PushNotification.IPushNotificationService, PushNotification.PushNotificationService>();
        // Returns the same collection instance it received, so the caller can chain further
        // registrations.
        return services;
    }
}
