/*
 * Defines the fixed text keys that name each back-office permission or feature switch, as
 * compile-time string constants on one struct that has no instance state. Callers write
 * PermissionStruct.Name, but what they receive is the string value, so the text on the right is
 * the key and the member name only labels it. A C# const is copied into every calling assembly
 * when that assembly compiles. Changing a value here therefore reaches other assemblies only after
 * they are rebuilt. The regions only fold the source into product areas. They have no effect on
 * compiled code, and some labels repeat.
 */
namespace Admin.DataTypes.Constants
{
    /// <summary>
    /// Holds nothing but const fields, which C# makes implicitly static, so there is no instance
    /// data, no constructor logic and no order of calls to respect. A default instance carries
    /// nothing useful, and every member is reached through the type name. Adding a key means adding
    /// one more const line. Its text must not collide with an existing value, or the two members
    /// would name the same permission.
    /// </summary>
    public struct PermissionStruct
    {
        #region General Permission Names

        /// <summary>
        /// The values in this group mix spaced phrases, such as "View Own Branch", with
        /// run-together forms, such as "EnableCrossSellingHotelImageAndPrice". The text is taken
        /// exactly as written. Reformatting a value to match its neighbours creates a different
        /// key, and anything already keyed on the old text would no longer match it.
        /// </summary>
        public const string Existing = "Existing";
        public const string ViewOwnBranch = "View Own Branch";
        public const string ViewOwnAgency = "View Own Agency";
        public const string AccessOwnTransactionsOnly = "Access Own Transactions Only";
        public const string ShowAllCompany = "Show All Company";
        public const string ViewUsersFromOwnAgency = "View Users From Own Agency";
        public const string ShowOwnCompany = "Show Own Company";
        public const string ViewAllRoles = "View All Roles";
        public const string BusinessManagementForAllIATABranch = "Business Management For All IATA Branch";
        public const string BusinessManagementForOwnIATABranch = "Business Management For Own IATA Branch";
        public const string AccessCompanyIATABranches = "Access Company IATA Branches";
        public const string AccessShowB2CUserAdmin = "Access Show B2C User Admin";
        public const string ViewB2CUsersBooking = "View B2C Users Booking";
        /// <summary>
        /// The value keeps lowercase "user list", so it differs in case from a title-cased phrase.
        /// Under an ordinal comparison "View All user list" and "View All User List" are two
        /// different strings.
        /// </summary>
        public const string ViewAlluserlist = "View All user list";
        public const string DisableUser = "Disable User";
        public const string EditUser = "Edit User";
        public const string SaveUser = "Save User";
        public const string CreditUser = "Credit User";
        public const string EnableOfflineServiceProvider = "Enable Offline Service Provider";
        public const string EnableCustomerCode = "Enable Customer Code";
        public const string EnableHotelCancellationMailToAdmin = "Enable Hotel Cancellation Mail To Admin";
        public const string EnableNotificationMailCC = "Enable Notification Mail CC";
        public const string OfflineHotelProviderPrice = "Offline Hotel Provider Price";
        public const string HomePageVideo = "Home Page Video";
        public const string DeleteDirectPayment = "Delete Direct Payment";
        /// <summary>
        /// The value joins "HotelSearch" into one word while the rest of the phrase is spaced.
        /// Callers get that exact text, not a normalised form of the member name.
        /// </summary>
        public const string NineAdultCountInB2BHotelSearch = "Nine Adult Count In B2B HotelSearch";
        public const string AgencyWiseSearch = "Agency Wise Search";
        public const string PrintOptionWithBookedStatus = "Print Option With Booked Status";
        public const string PassportOptional = "Passport Optional";
        public const string ShowApiName = "Show Api Name";
        /// <summary>
        /// The value is the member name itself with no spaces, unlike most of its neighbours, so
        /// any stored entry for it has to use the joined form.
        /// </summary>
        public const string EnableCrossSellingHotelImageAndPrice = "EnableCrossSellingHotelImageAndPrice";
        public const string ShowPccHap = "Show Pcc Hap";
        public const string ViewAllBranchesBasedOnIataCurrency = "View All Branches Based On Iata Currency";
        public const string ShowSalesChanels = "Show Sales Chanels";
        /// <summary>
        /// This key and the one below share everything up to the last word, Supplier versus
        /// Property. Only that suffix keeps them apart as strings.
        /// </summary>
        public const string HideReIssueCancellationChargesSupplier = "HideReIssueCancellationChargesSupplier";
        public const string HideReIssueCancellationChargesProperty = "HideReIssueCancellationChargesProperty";
        #endregion

        #region B2B Permission Names

        #region FlightTabNames
        /// <summary>
        /// These short values, "Ticket" and "Verified", are generic words. They stay distinct from
        /// "Ticketing" among the flight command keys and from "Verified Tabs" among the flight
        /// keys, because a key is only equal to another if every character matches.
        /// </summary>
        public const string Ticket = "Ticket";
        public const string BookingQueued = "Booking Queued";
        public const string Ammend = "Ammend";
        /// <summary>
        /// The value appends "For Flight", which the member name does not show. The hotel
        /// counterpart appends "For Hotel", and that suffix is what keeps the two cash-on-delivery
        /// keys from being the same string.
        /// </summary>
        public const string CashOnDelivery = "Cash On Delivery For Flight";
        /// <summary>
        /// As with cash on delivery, the value carries a "For Flight" suffix that the member name
        /// leaves out. Code using this member receives "QCC Count For Flight".
        /// </summary>
        public const string QCCCount = "QCC Count For Flight";
        public const string Verified = "Verified";

        #endregion

        #region Flight Permissions
        public const string FlightBookingActions = "Flight Booking Actions";
        /// <summary>
        /// This value is joined with no spaces, while the amend tab key just below is spaced.
        /// Neither form is derived from the other.
        /// </summary>
        public const string FlightBookingsTab = "FlightBookingsTab";
        public const string FlightAmendTabs = "Flight Amend Tabs";
        public const string FlightSearchAndBooking = "Flight Search And Booking";
        public const string FlightSearchBookAndTicketing = "Flight Search Book And Ticketing";
        public const string FlightTicketConfirmation = "Flight Ticket Confirmation";
        public const string FlightPaymentConfirmation = "Flight Payment Confirmation";
        public const string BookingCancelManually = "Booking Cancel Manually";
        public const string TicketManually = "Ticket Manually";
        public const string FlightRetrieveTicket = "Flight Retrieve Ticket";
        public const string FlightTicketCancellation = "Flight Ticket Cancellation";
        public const string FlightBookingCancellation = "Flight Booking Cancellation";
        public const string FlightRefundReceived = "Flight Refund Received";
        public const string FlightRefundReceivedforCancelledBooking = "Flight Refund Received for Cancelled Booking";
        /// <summary>
        /// The member name ends in Only, but the value is "Flight Amend Request". The hotel
        /// counterpart follows the same pattern, and so does the unprefixed "Amend Request", which
        /// is a separate key from both.
        /// </summary>
        public const string FlightAmendRequestOnly = "Flight Amend Request";
        public const string FlightAmendFlowAndAction = "Flight Amend Flow And Action";
        public const string FlightSearchAndTicketQueueing = "Flight Search And Ticket Queueing";
        public const string FlightTicketQueueing = "Flight Ticket Queueing";
        public const string FlightPrinterLinkage = "Flight Printer Linkage";
        public const string FlightFiledFareCancellation = "Flight Filed Fare Cancellation";
        /// <summary>
        /// The value is run together as "SyncPnr", with PNR in mixed case. It is a different string
        /// from the upper-case "PNR" spellings used by the retrieve and split keys.
        /// </summary>
        public const string SyncPnr = "SyncPnr";
        public const string EnableNotTrack = "Enable Not Track";
        /// <summary>
        /// "Void Action", "Ticket Void Action", "Void And Cancel" and "Flight Online Void And
        /// Refund" are four separate keys. Holding one of them does not imply holding another
        /// unless calling code links them.
        /// </summary>
        public const string VoidAction = "Void Action";
        public const string TicketVoidAction = "Ticket Void Action";
        public const string Extralink = "Extra link";
        public const string SplitPNR = "Split PNR";
        public const string AirRePricing = "Air Re-Pricing";
        public const string VoidAndCancel = "Void And Cancel";
        public const string FlightOnlineVoidAndRefund = "Flight Online Void And Refund";
        public const string ChangeFareType = "Change Fare Type";
        public const string ShowPaymentModeInAddAncillery = "Show Payment Mode In AddAncillery";
        /// <summary>
        /// "Verified Tabs" is a separate key from the plain "Verified" among the flight tab names.
        /// </summary>
        public const string VerifiedTabs ="Verified Tabs";
        public const string ShowTicketingPCC="Show Ticketing PCC";
        public const string ShowPaymentDoneAction="Show Payment Done Action";
        public const string HideAgencyWalletSection ="Hide Agency Wallet Section";
        #endregion

        #region Hotel Tabs
        /// <summary>
        /// Like the flight tab names, these are short generic words. "Invoiced" is not the same key
        /// as "Show Hotel Invoiced Tab", which is declared with the settings keys.
        /// </summary>
        public const string Booked = "Booked";
        public const string Invoiced = "Invoiced";
        /// <summary>
        /// The "For Hotel" suffix is the only thing that separates this value from the flight
        /// cash-on-delivery key.
        /// </summary>
        public const string HotelCashOnDelivery = "Cash On Delivery For Hotel";

        #endregion

        #region Hotel Permissions
        public const string HotelPermissions = "Hotel Permissions";
        public const string HotelBookingsTab = "HotelBookingsTab";
        public const string HotelAmendTabs = "Hotel Amend Tabs";
        public const string HotelSearchAndBooking = "Hotel Search And Booking";
        public const string HotelCancellation = "Hotel Cancellation";
        /// <summary>
        /// The value is "Hotel Refund", which is shorter than the member name. The insurance refund
        /// member follows the same pattern and yields "Insurance Refund".
        /// </summary>
        public const string HotelRefundRecieved = "Hotel Refund";
        public const string HotelBookingManually = "Hotel Booking Manually";
        public const string HotelCancellationManually = "Hotel Cancellation Manually";
        /// <summary>
        /// The member name ends in Only, but the text is "Hotel Amend Request", mirroring the
        /// flight amend request key.
        /// </summary>
        public const string HotelAmendRequestOnly = "Hotel Amend Request";
        public const string HotelAmendFlowAndAction = "Hotel Amend Flow And Action";
        public const string HotelAmendAsNewTransaction = "Hotel Amend As New Transaction";
        /// <summary>
        /// "Apply Cancel Request" has no product prefix. It is a separate key from "Hotel Cancel
        /// Request Only" on the next line.
        /// </summary>
        public const string ApplyCancelRequest = "Apply Cancel Request";
        public const string HotelCancelRequestOnly = "Hotel Cancel Request Only";
        public const string HotelRefundReport = "Hotel Refund Report";
        /// <summary>
        /// This value is run together, while the other hotel keys around it are spaced.
        /// </summary>
        public const string SendHotelVoucher = "SendHotelVoucher";
        public const string CanInvoiceHotel = "Can Invoice Hotel";
        public const string HotelConfirmationAction = "Hotel Confirmation Action";
        #endregion

        #region Sports Permissions

        /// <summary>
        /// Sports, transfers, insurance, activity, train, car and bus keys all follow the pattern
        /// "&lt;Product&gt; Search", "&lt;Product&gt; Bookings Tab" and "&lt;Product&gt; API
        /// Selection". The leading product word is what keeps each set unique, so a new product's
        /// keys need their own prefix.
        /// </summary>
        public const string SportsSearch = "Sports Search";
        public const string SportsBooking = "Sports Booking";
        public const string SportsCancellation = "Sports Cancellation";
        public const string SportsBookingsTab = "Sports Bookings Tab";
        public const string SportsAPISelection = "Sports API Selection";
        #endregion
        #region Transfers Permissions

        public const string TransfersSearch = "Transfers Search";
        public const string TransfersBooking = "Transfers Booking";
        public const string TransfersRefund = "Transfers Refund";
        public const string TransfersBookingsTab = "Transfers Bookings Tab";
        public const string TransfersAPISelection = "Transfers API Selection";
        /// <summary>
        /// The value is run together and keeps a lowercase "for". Stored data has to match that
        /// exact form.
        /// </summary>
        public const string AllowTransferRefundforTravelAgents = "AllowTransferRefundforTravelAgents";
        public const string TransferCancellation = "Transfer Cancellation";
        public const string TransferManualBooking = "Transfer Manual Booking";
        /// <summary>
        /// "Booking Pending" has no product prefix even though it sits with the transfer keys. Its
        /// text alone does not tie it to transfers.
        /// </summary>
        public const string BookingPending = "Booking Pending";

        #endregion

        #region Insurance Permissions

        public const string InsuranceSearch = "Insurance Search";
        public const string InsuranceBooking = "Insurance Booking";
        public const string InsuranceCancellation = "Insurance Cancellation";
        /// <summary>
        /// The value is "Insurance Refund", which is shorter than the member name, in the same way
        /// as the hotel refund key.
        /// </summary>
        public const string InsuranceRefundRecieved = "Insurance Refund";
        public const string InsuranceBookingsTab = "Insurance Bookings Tab";
        public const string InsuranceAPISelection = "Insurance API Selection";

        #endregion

        #region Activity Permissions

        public const string ActivitySearch = "Activity Search";
        public const string ActivityBooking = "Activity Booking";
        public const string ActivityRefund = "Activity Refund";
        public const string ActivityCancellation = "Activity Cancellation";
        /// <summary>
        /// The value reverses the word order of the member name and reads "Activity Manual
        /// Cancellation".
        /// </summary>
        public const string ActivityCancellManually = "Activity Manual Cancellation";
        public const string ActivityBookingsTab = "Activity Bookings Tab";
        public const string ActivityAPISelection = "Activity API Selection";
        #endregion
        #region Activity Permissions
        /// <summary>
        /// The value is "Amend request as new transaction", in lowercase after the first word. It
        /// has no product prefix, unlike "Hotel Amend As New Transaction", and the two are
        /// unrelated strings.
        /// </summary>
        public const string AmendRequestAsNewTrans = "Amend request as new transaction";
        public const string AmendRequest = "Amend Request";


        /// <summary>
        /// The member name leaves out the words "Show" and "Tab", but the key that callers receive
        /// is "Show Waiting for Amendment Tab".
        /// </summary>
        public const string WaitingforAmendment = "Show Waiting for Amendment Tab";
        public const string ShowActivityVehicleTab = "Show Activity Vehicle Tab";
        #endregion
        #region Inventory Package Permissions

        /// <summary>
        /// The value joins "BookingsTab", while the management tabs key below keeps "Tabs" spaced.
        /// </summary>
        public const string InventoryPackageBookingsTab = "Inventory Package BookingsTab";
        public const string InventoryPackageManagementTabs = "Inventory Package Management Tabs";

        #endregion
        #region Edit Inventory Package Permissions
        public const string EditInventoryPackagePaymentDetails = "Edit Inventory Package PaymentDetails";
        /// <summary>
        /// The member name uses lowercase "package" and "details", but the value is "Edit Inventory
        /// Package PassengerDetails". The casing of the value is what counts.
        /// </summary>
        public const string EditInventorypackagePassengerdetails = "Edit Inventory Package PassengerDetails";
        public const string EditInventoryPackageEnquiryDetails = "Edit Inventory Package Enquiry Details";
        #endregion
        #region Agency Package Permissions
        /// <summary>
        /// The value is the joined form "ViewOwnContract". It sits in its own region with no other
        /// keys.
        /// </summary>
        public const string ViewOwnContract = "ViewOwnContract";
        #endregion
        #region Train Permissions

        /// <summary>
        /// These keys follow the shared product pattern with a "Train" prefix. Cancellation is
        /// named "Train Booking Cancellation" rather than "Train Cancellation".
        /// </summary>
        public const string TrainSearch = "Train Search";
        public const string TrainBookingsTab = "Train Bookings Tab";
        public const string TrainAPISelection = "Train API Selection";
        public const string TrainBookingCancellation = "Train Booking Cancellation";
        #endregion

        #region Car Permissions

        public const string CarSearch = "Car Search";
        /// <summary>
        /// "Car Bookings" and "Car Bookings Tab" differ only by the trailing word, and they are two
        /// separate keys.
        /// </summary>
        public const string CarBookings = "Car Bookings";
        public const string CarCancellation = "Car Cancellation";
        public const string CarBookingsTab = "Car Bookings Tab";
        public const string CarAPISelection = "Car API Selection";
        public const string CarWithDriver = "CarWithDriver";
        #endregion

        #region Rail Permissions
        //B2C
        public const string RailSearchAndBooking = "Rail Search And Booking";
        /// <summary>
        /// The rail keys use "Search And Booking", "Search Book And Ticketing", "Ticket
        /// Confirmation" and "Payment Confirmation" phrasing, parallel to the flight keys. The
        /// "Rail" prefix is what keeps them distinct from those flight keys.
        /// </summary>
        public const string RailSearchBookAndTicketing = "Rail Search Book And Ticketing";
        public const string RailTicketConfirmation = "Rail Ticket Confirmation";
        public const string RailPaymentConfirmation = "Rail Payment Confirmation";
        #endregion

        #region PASS
        //B2C
        public const string PassSearchAndBooking = "Pass Search And Booking";
        /// <summary>
        /// The pass keys repeat the rail phrasing with a "Pass" prefix, and add a bookings tab key
        /// and a cancellation key.
        /// </summary>
        public const string PassSearchBookAndTicketing = "Pass Search Book And Ticketing";
        public const string PassPaymentConfirmation = "Pass Payment Confirmation";
        public const string PassTicketConfirmation = "Pass Ticket Confirmation";
        public const string PassBookingsTab = "Pass Bookings Tab";
        public const string PassBookingCancellation = "Pass Booking Cancellation";
        #endregion
        #region Package Permissions
        /// <summary>
        /// The value "Package Permissions" has the same text as the region label. The region label
        /// is not a value, so only this member produces that key.
        /// </summary>
        public const string PackagePermissions = "Package Permissions";
        public const string PackageBookingsTab = "Package Bookings Tab";
        public const string PackageTicketing = "Package Ticketing";
        /// <summary>
        /// "Static Package Enquiry Tab" differs from "Is Static Package Enquiry", which is declared
        /// with the static package keys. Each is its own key.
        /// </summary>
        public const string StaticPackageEnquiryTab = "Static Package Enquiry Tab";
        #endregion

        #endregion

        #region B2B Setting Permission Names

        /// <summary>
        /// View, Save and Delete have a space before "PGSettings", but the edit key is joined as
        /// "EditPGSettings". Whoever checks the edit permission has to use that exact text.
        /// </summary>
        public const string ViewPGSettings = "View PGSettings";
        public const string SavePGSettings = "Save PGSettings";
        public const string EditPGSettings = "EditPGSettings";
        public const string DeletePGSettings = "Delete PGSettings";
        public const string EnableDomesticInternationalCheck = "Enable Domestic International Check";
        /// <summary>
        /// The value mixes a joined word with a spaced one: "PaymentGatewaySetting CoutryField".
        /// That spelling is the key as written.
        /// </summary>
        public const string PaymentGatewaySettingCoutryField = "PaymentGatewaySetting CoutryField";
        /// <summary>
        /// These Hide and Enable keys are run together with no spaces. Spaced versions of the same
        /// words would be different strings.
        /// </summary>
        public const string HideStaticPkg = "HideStaticPkg";
        public const string HideCarApi = "HideCarApi";
        public const string HideFlightAPI = "HideFlightAPI";
        public const string HideDynamicPackage = "HideDynamicPackage";
        public const string EnableCartAsPackage = "EnableCartAsPackage";
        public const string EnableMetaSearchCountry = "EnableMetaSearchCountry";
        public const string HideHotelDealAPI = "HideHotelDealAPI";
        public const string CustomizeMetaSearch = "Customize Meta Search";
        public const string EnableHotelInvoiceSettings = "Enable Hotel Invoice Settings";
        public const string Showdomesticsettings = "Show Domesticsettings";
        public const string SendRealTimeCustomerEticket = "Send RealTime Customer Eticket";
        public const string DynamicDestinationConfiguration = "DynamicDestinationConfiguration";
        public const string TrackingSettings = "Tracking Settings";
        public const string AdminHome = "Admin Home";
        public const string EnableCultureRedirection = "Enable Culture Redirection";
        /// <summary>
        /// "Flight Search Only", "Hotel Search Only" and "Flight+Hotel Search Only" are three
        /// independent keys. The combined one does not imply either single-product key.
        /// </summary>
        public const string FlightSearchOnly ="Flight Search Only";
        public const string HotelSearchOnly ="Hotel Search Only";
        public const string FlightHotelSearchOnly ="Flight+Hotel Search Only";
        /// <summary>
        /// The member name and the value spell the first word differently. The value "Enable User
        /// Wise Api Selection" is what callers get.
        /// </summary>
        public const string EnbaleUserWiseApiSelection ="Enable User Wise Api Selection";
        /// <summary>
        /// The member name is short, but the value is "Show Hotel Invoiced Tab". That text is
        /// separate from the plain "Invoiced" hotel tab key.
        /// </summary>
        public const string HotelInvoiced = "Show Hotel Invoiced Tab";
        public const string FlightHotelTab = "Flight Hotel Tab";
        public const string EnableCMSSystem = "Enable CMS System";
        public const string DiscoverKuwaitEnquiry = "Discover Kuwait Enquiry";
        public const string UmrahGuide = "Umrah Guide";
        public const string Duaa = "Duaa";
        public const string MetaTags = "MetaTags";
        public const string OnlineQuiz = "Online Quiz";
        /// <summary>
        /// "MoneyExchange", "EnableMoneyExchange" and "MoneyExchange Bookings", which is declared
        /// near the end, are three separate keys even though they share a stem.
        /// </summary>
        public const string MoneyExchange = "MoneyExchange";
        /// <summary>
        /// The space before the semicolon here and on the following lines is only formatting. It
        /// does not change the value.
        /// </summary>
        public const string EnableFaq = "EnableFaq" ;
        public const string TicketCountInTab = "Ticket Count In Tab" ;
        public const string DisableBookingDetailsSearch = "Disable Booking Details Search" ;
        public const string EnableMoneyExchange = "EnableMoneyExchange";
        public const string EnableExtraServices = "EnableExtraServices" ;
        public const string EnableVisaApplication = "EnableVisaApplication" ;
        /// <summary>
        /// "Transport" on its own is a different key from "Transport Search" and "Transport
        /// Booking".
        /// </summary>
        public const string Transport = "Transport" ;
        public const string EnableTransactionStatusALL = "EnableTransactionStatusALL" ;
        public const string EnableEmailPromotion = "Enable Email Promotion";
        public const string ApiManagement = "Api Management";
        public const string HideReleaseDate = "HideReleaseDate";
        public const string EnableImageSlider = "EnableImageSlider";
        public const string EnableBlankBooking = "EnableBlankBooking";
        public const string EnableVerifiedStatus = "EnableVerifiedStatus";
        /// <summary>
        /// Both words in this value keep the same spelling as the member name. The key is the
        /// joined text exactly as shown.
        /// </summary>
        public const string DisplayManulaTicketSeperately = "DisplayManulaTicketSeperately";
        public const string ConveniencefeeSettings = "ConveniencefeeSettings";
        /// <summary>
        /// The value is joined with no spaces, while the guest-only convenience fee key below is
        /// spaced. The two keys also differ in meaning, since one conditions on route and the other
        /// on guest bookings.
        /// </summary>
        public const string EnableConvenienceFeeBasedSourceAndDestination ="EnableConvenienceFeeBasedSourceAndDestination";
        public const string EnableConvenienceFeeForGuestOnly = "Enable Convenience Fee For Guest Only";
        public const string DisableStaticDataManagementMenu = "DisableStaticDataManagementMenu";
        public const string QCCSettings = "QCCSettings";
        public const string EnableInsuranceConfiguration = "Enable Insurance Configuration";
        public const string ShowSupplierBookingCode = "Show Supplier BookingCode";
        public const string ShowUserRegistrationFeeMenu = "Show User Registration Fee Menu";
        /// <summary>
        /// The value adds the word "Option", which the member name leaves out, so it reads "Enable
        /// Paid Guest Option".
        /// </summary>
        public const string EnablePaidGuest = "Enable Paid Guest Option";
        public const string MembershipPaymentDoneTab = "Membership Payment Done Tab";
        public const string NewAdvertisement = "NewAdvertisement";
        public const string SMSManagement = "SMSManagement";
        public const string MarketingFeed = "MarketingFeed";
        public const string HotelStaticDataManagement = "HotelStaticDataManagement";
        public const string HotelCityDetail = "HotelCityDetail";
        public const string EnableReferralTraffic = "EnableReferralTraffic";
        public const string DisablePaymentGatewaysB2C = "DisablePaymentGatewaysB2C";
        public const string EnableAncillary = "EnableAncillary";
        /// <summary>
        /// The value spaces out "Meta admin" and keeps a lowercase "admin", while the member name
        /// joins the words. Callers receive the spaced text.
        /// </summary>
        public const string DisableOfflineFlightMetaadminSearchFromadmin = "Disable Offline Flight Meta admin Search From admin";
        public const string TordarexVirtualCard = "Tordarex Virtual Card";
        public const string B2CAgencyDetails = "B2CAgencyDetails";
        public const string ShowAgencyAvailableBalance = "Show Agency Available Balance";
        public const string EnableB2BDashBoardNotification = "Enable B2B DashBoard Notification";
        public const string DisableAgencyLogo = "Disable Agency Logo";
        public const string EnableBookingVerification = "EnableBookingVerification";
        public const string EnableCoporateUser = "Enable Coporate User";
        public const string ShowCreditDeposit = "Show Credit Deposit";
        public const string ShowCancellationPolicy = "Show Cancellation Policy";
        /// <summary>
        /// The PayLater keys vary in case and spacing. "PayLater Ticket", "Remove PayLater" and
        /// "Enable Paylater" each spell the word their own way, and "ShowPayLaterDetails" is
        /// joined. Every one must be used exactly as written.
        /// </summary>
        public const string PayLaterTicket = "PayLater Ticket";
        public const string RemovePayLater = "Remove PayLater";
        public const string ShowPayLaterDetails = "ShowPayLaterDetails";
        public const string EnablePaylater = "Enable Paylater";
        public const string PayLaterBravoVia = "PayLaterBravoVia";
        #endregion
        #region Agency Markups Permissions

        /// <summary>
        /// The markup and discount keys mix feature flags such as "Enable CountryWise Discount"
        /// with field-hiding flags such as the "Disable ... From Markup Discount" entries. Each one
        /// is a separate boolean key.
        /// </summary>
        public const string EnableCountryWiseDiscount = "Enable CountryWise Discount";
        public const string EnableSearchTypeForGeneralDiscount = "Enable Search Type For General Discount";
        public const string AdditionalPaxDiscount = "Additional Pax Discount";
        public const string PriceRangeMarkUpDisCount = "Price Range MarkUp DisCount";
        public const string EnableSupplierOnDestnWise = "Enable Supplier On DestnWise";
        public const string RBDDiscount = "RBD Discount";
        public const string HidePriceRangeForDestination = "Hide Price Range For Destination";
        public const string EnableDiscountOnTravelValidity = "Enable Discount On Travel Validity";
        public const string ViewOwnAgencyMarkup = "View Own Agency Markup";
        public const string ViewOwnAgencyDiscount = "View Own Agency Discount";
        public const string DisableNameFromMarkupDiscount = "Disable Name From Markup Discount";
        public const string DisableMealsFromAdditionalServiceMarkup = "Disable Meals From Additional Service Markup";
        public const string DisableMaxapplicableFromMarkupDiscount = "Disable Max applicable From Markup Discount";
        public const string DisableMinapplicableFromMarkupDiscount = "Disable Min applicable From Markup Discount";
        public const string DisableMulticityFromMarkupDiscount = "Disable Multicity From Markup Discount";
        public const string DisableExcludeGeneralandSupplierDiscount = "Disable Exclude General and Supplier Discount";
        public const string DisableMarketType = "Disable MarketType";
        /// <summary>
        /// Markup and discount each get the View, Edit, Delete and Save verbs. Markup also has
        /// "Disable Markup", and there is no matching disable key for discount.
        /// </summary>
        public const string ViewMarkup = "View Markup";
        public const string EditMarkup = "Edit Markup";
        public const string DeleteMarkup = "Delete Markup";
        public const string SaveMarkup = "Save Markup";
        public const string DisableMarkup = "Disable Markup";
        public const string ViewDiscount = "View Discount";
        public const string EditDiscount = "Edit Discount";
        public const string DeleteDiscount = "Delete Discount";
        public const string SaveDiscount = "Save Discount";
        /// <summary>
        /// "Restrict Markup And Discount Approval" and "Enable Markup And Discount Approval Flow"
        /// are separate keys. Nothing here links or orders them.
        /// </summary>
        public const string RestrictMarkupAndDiscountApproval = "Restrict Markup And Discount Approval";
        public const string EnableMarkupAndDiscountApprovalFlow = "Enable Markup And Discount Approval Flow";
        public const string HideMarkupDiscountFromHotelPaymentDetail = "Hide Markup Discount From Hotel Payment Detail";
        public const string TransactionReportSearchModifications = "Transaction Report Search Modifications";
        /// <summary>
        /// The value keeps the same spelling as the member name, so stored data has to carry
        /// "Agnecy" exactly.
        /// </summary>
        public const string HideMarkupFromInsuranceAgnecy = "Hide Markup From Insurance Agnecy";




        #endregion
        #region PrintVoucher And Invoice Permissions

        /// <summary>
        /// The print keys sit alongside "Allow Editing &lt;Product&gt; Transaction" keys, one for
        /// each of flight, hotel, transfer and sports. They are per product, not one combined
        /// editing key.
        /// </summary>
        public const string PrintOptionForVoucherAndInvoice = "Print Option For Voucher And Invoice";
        public const string PrintVoucherWithoutCancelPolicy= "Print Voucher Without CancelPolicy";
        public const string LastFreeCancellationDateDisplay= "Last Free Cancellation Date Display";
        public const string AllowEditingFlightTransaction= "Allow Editing Flight Transaction";
        public const string AllowEditingHotelTransaction= "Allow Editing Hotel Transaction";
        public const string AllowEditingTransferTransaction= "Allow Editing Transfer Transaction";
        public const string AllowEditingSportsTransaction= "Allow Editing Sports Transaction";
        public const string SportsPaymentManagement = "Sports Payment Management";
        public const string SportsBookingManagement = "Sports Booking Management";
        public const string UpdatePccDetailsEnable = "Update Pcc Details Enable";
        public const string PrintTransaction = "Print Transaction";
        public const string BookingReleaseDateBold = "Booking Release Date Bold";
        /// <summary>
        /// The member name is abbreviated with No, but the value spells out "Hotel Confirmation
        /// Number".
        /// </summary>
        public const string HotelConfirmationNo = "Hotel Confirmation Number";
        public const string AllowCancellationOnTodayCheckIn = "Allow Cancellation On Today CheckIn";
        public const string ShowInstantDiscount = "Show Instant Discount";
        public const string ShowInstantMarkup = "Show Instant Markup";
        public const string EnableAddNewExtras = "Enable Add New Extras";
        public const string ActivatePointOfSale = "Activate Point Of Sale";
        /// <summary>
        /// The value is written "Donot Show APIs". It is unrelated to "Hide APIs And HapName" in
        /// the report keys.
        /// </summary>
        public const string DonotShowAPIs = "Donot Show APIs";
        public const string HideBookedCurrency = "HideBookedCurrency";

        #endregion

        #region RETRIEVE TRANSACTION Show Action Buttons
        /// <summary>
        /// Each key in this region stands for one action button on the retrieve-transaction screen.
        /// They are independent of one another.
        /// </summary>
        public const string ShowBookingHistory = "Show Booking History";
        /// <summary>
        /// The value is phrased negatively as "Not Print With Price". Holding the key turns on the
        /// no-price variant.
        /// </summary>
        public const string NotPrintWithPrice = "Not Print With Price";
        public const string ShowPaymentDetails = "Show Payment Details";
        public const string ShowBaggageInsurance = "Show Baggage Insurance";
        public const string HotelAmendUpdation = "Hotel Amend Updation";
        public const string SupplierReferenceField = "Supplier Reference Field";
        public const string EditUpdateTransactions = "Edit Update Transactions";


        #endregion

        #region Admin Hotel Bookings Search 
        /// <summary>
        /// The value joins "HotelProvider" and "CustomerPrice". It is distinct from "Offline Hotel
        /// Provider Price" in the general keys.
        /// </summary>
        public const string ShowOfflineHotelProviderCustomerPrice="Show Offline HotelProvider CustomerPrice";

        #endregion

        #region Admin Notifications
        /// <summary>
        /// The value mixes spaced words with joined ones such as "SegmentWise" and "RefundAction".
        /// It has to be matched exactly as shown.
        /// </summary>
        public const string DisableSegmentWiseandTicketWiseatRefundAction="Disable SegmentWise and TicketWise at RefundAction";
        public const string AllowCompanyFeeChargeWithRefundAmount="Allow Company Fee Charge With Refund Amount";
        public const string AllowKibanaLog = "Allow View Kibana Log";
        /// <summary>
        /// "ShowGSTVAT" and "Show GST Details" are separate keys, even though both mention GST.
        /// </summary>
        public const string ShowGSTVAT = "ShowGSTVAT";

        /// <summary>
        /// The value is "Disable SplitUp Columns", and the splitting of words in it is part of the
        /// key.
        /// </summary>
        public const string DisableSplitUpColumns="Disable SplitUp Columns";
        //QuadaNiaPaymentDone
        public const string RemovePaymentDoneQuadania = "Remove Payment Done Quadania";
        //Pay Individual Fare
        public const string ShowEditInPayIndividualFare="Show Edit In Pay Individual Fare"; 
        public const string AllowSupplierCommission = "Allow Supplier Commission";

        /// <summary>
        /// This value is the joined member name, unlike the spaced keys around it.
        /// </summary>
        public const string RemoveEmailTab = "RemoveEmailTab";

        /// <summary>
        /// The value joins "RetriveBooking" and spaces "Status", and that exact text is the key.
        /// </summary>
        public const string AllowRetriveBookingStatus = "Allow RetriveBooking Status";
        public const string EnableManualFormValidation = "EnableManualFormValidation";
        public const string IsAllowRemark = "IsAllowRemark";
        public const string ShowGSTDetails = "Show GST Details";
        public const string HideCurrencyDetails = "HideCurrencyDetails";

        public const string HideExtras= "Hide Extras";
        public const string HideActivityProperty= "Hide Activity Property";
        public const string HideInsuranceProperty= "Hide Insurance Property";

        public const string StatusChangeMailsForAllActions= "Status Change Mails For All Actions";
        public const string HidePaxTicketStatus= "Hide Pax Ticket Status";
        /// <summary>
        /// The value "ShowSMSCharges" ends in s. The sales report key "ShowSMSCharge" does not, so
        /// the two are different strings.
        /// </summary>
        public const string ShowSMSCharges ="ShowSMSCharges";
        public const string ShowActualSupplierPrice ="Show Actual Supplier Price";
        /// <summary>
        /// The member name differs from the value, which is "TQR Meta Filter". Callers receive the
        /// value.
        /// </summary>
        public const string TQRmetatFilter ="TQR Meta Filter";
        public const string EnableAncillaryRequest ="EnableAncillaryRequest";
        /// <summary>
        /// "RefundTicket", "IssueTicket" and "ReIssue" are joined short keys. They are separate
        /// from the spaced "Flight Ticket Cancellation" style keys.
        /// </summary>
        public const string RefundTicket ="RefundTicket";
        public const string IssueTicket ="IssueTicket";
        public const string EditBlankBooking ="Edit Blank Booking";
        public const string ReIssue = "ReIssue";
        public const string EnableRequestToTicketingQueue ="Enable Request To Ticketing Queue";
        public const string HideDirectPaymentOption ="Hide DirectPayment Option";
        public const string SaveIndividualFareDetails ="SaveIndividualFareDetails";
        /// <summary>
        /// "ShowApiNameDetails" is a different key from "Show Api Name" in the general keys.
        /// </summary>
        public const string ShowApiNameDetails = "ShowApiNameDetails";
        public const string ShowIsBehalfCheckbox = "ShowIsBehalfCheckbox";
            //Enable Logging
        public const string EnableEditHistory = "Enable Edit History";
        /// <summary>
        /// These keys are independent display switches for the history and details sections on the
        /// transaction screen.
        /// </summary>
        public const string ShowNotificationHistory = "Show Notification History";
        public const string ShowSSRDetails = "Show SSR Details";
        public const string ShowVerifiedTqrStatus  = "Show Verified Tqr Status";
        public const string EnableTicketShowDivOtherthanTicketStatus = "Enable TicketShowDiv Otherthan TicketStatus";

        // Bypass Ticketing with Credit Update
        public const string IsBypassTicketingWithCreditUpdate = "IsBypassTicketing With CreditUpdate";
        #endregion

        #region Agency specific permission
        /// <summary>
        /// This key is joined with no spaces, and it is separate from the View, Save, Edit and
        /// Delete payment gateway settings keys.
        /// </summary>
        public const string ShowPGSettingsForAgency = "ShowPGSettingsForAgency";

        //agent and super admin returning channel
        public const string ViewOwnDirectPayment = "ViewOwnDirectPayment";
        #endregion

        #region AgentManagementPermissions
        /// <summary>
        /// The agency management keys pair the View, Save and Edit verbs with agency-level switches
        /// such as credit limit updation and logo creation.
        /// </summary>
        public const string EnableAgencyCreditLimitUpdation = "Enable Agency Credit Limit Updation";
        public const string EditAgency = "Edit Agency";
        public const string SaveAgency = "Save Agency";
        public const string ViewAgency = "View Agency";
        /// <summary>
        /// The value keeps the member's spelling, "DeAcivate Agency". That text is the key.
        /// </summary>
        public const string DeAcivateAgency = "DeAcivate Agency";
        public const string EnableAgencyLogoCreation = "Enable Agency Logo Creation";
        public const string ShowSaveAgencyProfile = "ShowSaveAgencyProfile";
        public const string EnableAgencyAccountManager = "EnableAgencyAccountManager";

        public const string EnableAgencyAPISelection = "Enable Agency API Selection";
        public const string ViewDMCAgency = "View DMC Agency";
        #endregion

        #region B2C Agency Configuration permission

        /// <summary>
        /// The value is run together, while the two registration keys below it are spaced.
        /// </summary>
        public const string ShowAgencyAccessUrl = "ShowAgencyAccessUrl";
        public const string EnableB2CAgencyRegistration = "Enable B2C Agency Registration";
        public const string B2BAgencyRegistrationDetails = "B2B Agency Registration Details";

        #endregion

        #region B2C to B2B queueing
        /// <summary>
        /// "Enable Ticket Queueing" is separate from "Flight Ticket Queueing" and from "Enable
        /// Request To Ticketing Queue".
        /// </summary>
        public const string EnableTicketQueueing = "Enable Ticket Queueing";
        #endregion

        #region Sales Report Permission
        // B2B Sales Report Permission

        public const string ReportCountryWise = "Report Country Wise";
        /// <summary>
        /// The B2B sales report keys each switch on one report column or filter. They have no
        /// ordering or dependency among them.
        /// </summary>
        public const string ReportSameDate = "Report Same Date";
        public const string UserSalesReport = "User Sales Report";
        public const string HandToHandCharge = "Hand To Hand Charge";
        public const string KangarooReward = "Kangaroo Reward";
        public const string ShowSupplierTotal = "Show Supplier Total";
        public const string UserActivityTrackingGraph = "User Activity Tracking Graph";
        public const string ShowBookedStatusInSalesReport = "Show Booked Status In Sales Report";
        public const string NormalSalesReportFeatures = "Normal Sales Report Features";
        public const string DisableSalesReportField = "DisableSalesReportField";
        /// <summary>
        /// "Retrieve PNR New Booking" and "Retrieve Booked PNR" are different keys, with the words
        /// in a different order.
        /// </summary>
        public const string RetrievePNRNewBooking = "Retrieve PNR New Booking";
        public const string ReportBookingThrough  = "Report Booking Through";
        public const string ReportAirline = "Report Airline";
        public const string ShowWhatsappCharge = "Show Whatsapp Charge";
        public const string RetrieveBookedPNR = "Retrieve Booked PNR";
        public const string ShowRedeemPoint = "ShowRedeemPoint";
        /// <summary>
        /// "ShowConvenienceFee" is a report key and is unrelated to the "ConveniencefeeSettings"
        /// settings key.
        /// </summary>
        public const string ShowConvenienceFee = "ShowConvenienceFee";
        public const string ShowSMSCharge = "ShowSMSCharge";
        public const string AllowTaxSettings = "Allow Tax Settings";
        public const string ShowAllPaymentGateway = "Show All Payment Gateway";
        public const string ShowAllPaymentModes = "ShowAllPaymentModes";
        /// <summary>
        /// The value's wording is part of the key, so it has to be matched as written: "Disable
        /// package From Noraml Sales Report".
        /// </summary>
        public const string DisablePackageFromNoramlSalesReport = "Disable package From Noraml Sales Report";
        public const string HideAPIsAndHapName = "Hide APIs And HapName";
        /// <summary>
        /// The two RetrievePNR keys are joined, with Hap and Agency as the only difference. Each
        /// enables a separate field.
        /// </summary>
        public const string EnableHapOnRetrievePNR = "EnableHapOnRetrievePNR";
        public const string EnableAgencyOnRetrievePNR = "EnableAgencyOnRetrievePNR";
        public const string TraacsEditOption = "Traacs Edit Option";
        public const string ShowLookToBookReport = "Show Look To Book Report";


        // B2C Sales Report Permission
        public const string EnableSalesReportAccounts = "EnableSalesReportAccounts";
        #endregion

        #region SPECIAL OFFER PERMISSION
        /// <summary>
        /// The special offer keys mix Disable, Enable and Show prefixes. Whether a key turns a
        /// feature on or off is carried only by its text.
        /// </summary>
        public const string DisableSpecialOfferCheckboxFromSpecialOfferMenu = "Disable Special Offer Checkbox From SpecialOffer Menu";
        public const string ShowSpecialOfferAdvancedTab = "Show Special Offer Advanced Tab";
        public const string DisableSpecialOfferExtraFeatures = "Disable Special Offer Extra Features";
        public const string EnableAdvertisementOfferDate = "Enable Advertisement OfferDate";
        public const string EnableAdvertisementDisplayArea = "Enable Advertisement Display Area";
        public const string EnableMultiPriceOption = "EnableMultiPriceOption";
        public const string SeparateInclusionAndExclusion = "Separate Inclusion And Exclusion";
        public const string IsImageSlideManagement = "IsImageSlideManagement";
        public const string DisableSpecialOfferDeptCities = "DisableSpecialOfferDeptCities";
        public const string EnableSpecialOfferCategories = "Enable Special Offer Categories";




        #endregion

        #region Coupon Code Permission
        /// <summary>
        /// Most coupon keys are spaced phrases, but "HideCouponCodeDescription" is joined. The
        /// casing of "Couponcode" and "CouponCode" also varies from key to key.
        /// </summary>
        public const string EnableAdditionalFeatureToCouponcodeGeneration = "Enable Additional Feature To Couponcode Generation";
        public const string EnablePaymentGatewayForCouponCode = "Enable PaymentGateway For CouponCode";
        public const string EnablePrefferedAirlineForCouponCode = "Enable PrefferedAirline For CouponCode";
        /// <summary>
        /// The value "Hotel only" has a lowercase second word and no coupon prefix, even though it
        /// sits with the coupon keys.
        /// </summary>
        public const string Hotelonly = "Hotel only";
        public const string EnabelDifferentSettingsForApp = "Enabel Different Settings For App";
        /// <summary>
        /// The member name is singular, but the value ends in the plural "Coupons".
        /// </summary>
        public const string HasMultiTypeCoupon = "Has Multi Type Coupons";
        public const string CouponApplicableOnBasefareAndTax = "Coupon Applicable On Basefare And Tax";
        public const string CouponApplicableOnTravelDate = "Coupon Applicable On Travel Date";
        public const string CouponCustomSuccessMessage = "Coupon Custom Success Message";
        public const string CouponCodeMarkupandDiscountEnabled = "CouponCode Markup and Discount Enabled";
        public const string EnableEmailInCouponCode = "Enable Email In CouponCode";
        public const string EnablePhoneDetailsInCouponCode = "Enable PhoneDetails In CouponCode";
        /// <summary>
        /// The coupon code keys follow the View, Edit, Add, Delete and Disable pattern. "Add" is
        /// used here where other entities use "Save".
        /// </summary>
        public const string ViewCouponCode = "View CouponCode";
        public const string EditCouponcode = "Edit Couponcode";
        public const string AddCouponcode = "Add Couponcode";
        public const string DeleteCouponcode = "Delete Couponcode";
        public const string DisableCouponcode = "Disable Couponcode";
        public const string PriceRangeCouponCode = "Price Range Coupon Code";
        public const string HideCouponCodeDescription = "HideCouponCodeDescription";
        public const string DisableSalesChannelOptionForCouponCode = "Disable SalesChannel Option For CouponCode";
        public const string EnableExpiryDate = "Enable ExpiryDate";
        public const string EnableDifferentLoyalty = "Enable Different Loyalty";
        public const string CollectSecondaryContactDetails = "Collect Secondary Contact Details";
        public const string CollectHotelMembershipRefferenceNo = "Collect Hotel Membership Refference No";
        public const string DisableDirectPaymentPurchaseDetails = "Disable DirectPayment PurchaseDetails";
        /// <summary>
        /// The value "POS AirlineWise" is separate from the POS Save, Edit, View and Delete keys
        /// and from "Activate Point Of Sale".
        /// </summary>
        public const string PosAirlineWise = "POS AirlineWise";
        #endregion
        #region postravelfeedbackreview
        /// <summary>
        /// The feedback review keys are one Enable and two Disable switches. Each controls one form
        /// field.
        /// </summary>
        public const string EnableDesignationOnFeedbackReview = "Enable Designation On Feedback Review";
        public const string DisableCountryOnFeedbackReview = "Disable Country On Feedback Review";
        public const string DisableStartRatingOnFeedbackReview = "Disable StartRating On Feedback Review";
        #endregion

        #region B2B Agency Management Permission Names

        /// <summary>
        /// The value is "View Own Offline Deal", which is unrelated to "ViewOwnContract" despite
        /// the similar prefix.
        /// </summary>
        public const string ViewOwnOfflineDeal = "View Own Offline Deal";
        public const string DisableAPISelection = "Disable API Selection";

        #endregion

        #region B2B Meta

        #region Bus Permissions

        /// <summary>
        /// The bus keys extend the shared product pattern with payment management, booking
        /// management, refund and manual cancellation keys, all prefixed "Bus".
        /// </summary>
        public const string BusSearch = "Bus Search";
        public const string BusBookings = "Bus Bookings";
        public const string BusCancellation = "Bus Cancellation";
        public const string BusBookingsTab = "Bus Bookings Tab";
        public const string BusAPISelection = "Bus API Selection";
        public const string BusPaymentManagement = "Bus Payment Management";
        public const string BusBookingManagement = "Bus Booking Management";
        public const string BusRefund = "Bus Refund";
        public const string BusCancelBookingManually = "Bus Cancel Booking Manually";
    #endregion

        #region Transport Permissions
        /// <summary>
        /// "Transport Search" and "Transport Booking" are distinct from the bare "Transport" key
        /// declared with the settings keys.
        /// </summary>
        public const string TransportSearch = "Transport Search";
        public const string TransportBooking = "Transport Booking";
        #endregion

        #region Package Permissions
        /// <summary>
        /// This region label repeats the earlier "Package Permissions" label, which has no effect.
        /// The keys inside are mostly "Static Package" prefixed flow and feature switches.
        /// </summary>
        public const string StaticPackage = "Static Package";
        public const string StaticPackageEnableMutipleHotel = "Static Package Enable Mutiple Hotel";

        public const string StaticPackageTicketing = "Static Package Ticketing";
        public const string EnableStaticPackageActivity = "Enable Static Package Activity";
        public const string IsUmrahStaticPackage = "Is Umrah Static Package";
        public const string StaticPackageEnableMutipleFlight = "Static Package Enable Mutiple Flight";
        public const string StaticPackageNewFlow = "Static Package New Flow";
        public const string EnableStaticPackageManagmentDetails = "Enable Static Package Managment Details";
        public const string StaticPackageTC = "Static Package TC";
        public const string StaticPackagePriority ="Static Package Priority";
        public const string FixedStaticPackage = "Fixed Static Package";
        public const string DisableFixedStaticPackageCancalation = "Disable Fixed Static Package Cancalation";
        public const string EnableStaticPackageTransfer = "Enable Static Package Transfer";
        public const string IsStaticPackageEnquiry = "Is Static Package Enquiry";
        public const string ShowVisaServiceForStaticPackage = "Show Visa Service For StaticPackage";
        public const string DisableRoundTripCheckboxFromStaticPackage = "Disable RoundTrip Checkbox From StaticPackage";
        /// <summary>
        /// The value inserts "New" that the member name leaves out, so it reads "Static Package
        /// Upgrade New Flow". It also differs from "Static Package New Flow".
        /// </summary>
        public const string StaticPackageUpgradeFlow = "Static Package Upgrade New Flow";
        public const string StaticPackageEnablePlannerFlow = "Static Package Enable Planner Flow";
        /// <summary>
        /// The cart keys sit in the package region but carry a "Cart" prefix. "CartBookingTab",
        /// near the end of the struct, is a separate joined key.
        /// </summary>
        public const string CartSearch = "Cart Search";
        public const string CartBooking = "Cart Booking";
        public const string CartTicketing = "Cart Ticketing";
        #endregion
        #region Deal Permissions
        /// <summary>
        /// The deal keys follow the Save, Edit, Disable and View pattern, preceded by a validation
        /// switch.
        /// </summary>
        public const string DisableImageSizeValidationDeals = "Disable Image Size Validation Deals";
        public const string SaveDeal = "Save Deal";
        public const string EditDeal = "Edit Deal";
        public const string DisableDeal = "Disable Deal";
        public const string ViewDeal = "View Deal";

        public const string DisableImageFromFeaturedFlightDeals = "Disable Image From Featured Flight Deals";
        public const string FlightDealTopRegion = "Flight Deal Top Region";
        /// <summary>
        /// The member name starts in lowercase, but the value is "Show Priority".
        /// </summary>
        public const string showPriority = "Show Priority";
        public const string HideFeaturedFlightDealsRegion = "HideFeaturedFlightDealsRegion";
        public const string FlightDealFeauturedFlightDealsOnly = "Flight Deal Feautured Flight Deals Only";

        //B2B Hotel DealsPermission Names
        public const string HotelDealFeaturedHotelDealsOnly = "Hotel Deal Featured Hotel Deals Only";
        /// <summary>
        /// The hotel deal keys hide or feature fields on hotel deals. They are prefixed differently
        /// from the flight deal keys above them.
        /// </summary>
        public const string DisablePreferedHotelAtHotelDeals = "Disable Prefered Hotel At Hotel Deals";
        public const string DisableStarRatingAtHotelDeals = "Disable Star Rating At Hotel Deals";

        //B2B Sports DealsPermission Names
        public const string EnableB2BResultFeaturedSportsDeals = "Enable B2B Result Featured Sports Deals";
        /// <summary>
        /// "Enable Featured Sports Deals New" and "Enable B2B Result Featured Sports Deals" are
        /// separate keys.
        /// </summary>
        public const string EnableFeaturedSportsDealsNew = "Enable Featured Sports Deals New";
        public const string HideB2BSportsDealHomeImage = "Hide B2B Sports Deal Home Image";

        #endregion
        #region Visa Permissions

        /// <summary>
        /// Visa, addon and money exchange bookings each have a single "&lt;Product&gt; Bookings"
        /// key. None of them has a search or API selection key here.
        /// </summary>
        public const string VisaBookings = "Visa Bookings";
        #endregion

        #region Addon Permissions

        public const string AddonBookings = "Addon Bookings";
        #endregion

        #region MIce Permission
        public const string MoneyExchangeBookings = "MoneyExchange Bookings";
        #endregion

        #region Dynamic Package Tab
        /// <summary>
        /// "Package Search Only" and "Dynamic Package Search And Ticketing" are independent. The
        /// first does not imply the second.
        /// </summary>
        public const string PackageSearchOnly = "Package Search Only";
        public const string DynamicPackageSearchAndTicketing = "Dynamic Package Search And Ticketing";
        #endregion
        #endregion
        #region Whatsaap Setting

        public const string WhatsappSettings= "Whatsapp Settings";
        public const string EnableWhatsappSettings="Enable Whatsapp Settings";
        /// <summary>
        /// The member name and the value differ in spelling. The value "Enable Refund Protect" is
        /// what callers receive.
        /// </summary>
        public const string EnableRedundProtect="Enable Refund Protect";
        /// <summary>
        /// "ShowExpiryTime" is joined and "Show Referral Visits" is spaced. Both are separate from
        /// "EnableReferralTraffic" in the settings keys.
        /// </summary>
        public const string ShowExpiryTime="ShowExpiryTime";
        public const string ShowReferralVisits="Show Referral Visits";

        #endregion
        #region Cancel policy
        /// <summary>
        /// The keys in this region are not all about cancellation policy. Blocked airlines, blocked
        /// hotels and the login report keys also sit here, because region labels do not constrain
        /// their contents.
        /// </summary>
        public const string EnableTransactionTypeOnManageCancellationPolicy="EnableTransactionTypeOnManageCancellationPolicy";
        public const string EnableBlockAirlines="EnableBlockAirlines";
        public const string EnableBlockedHotel="EnableBlockedHotel";
        public const string EnableUnSuccessfulLoginReport="Enable UnSuccessful Login Report";


        #endregion
        #region CurrencyConfig
        /// <summary>
        /// Currency configuration uses the View, Edit, Delete and Save verbs, plus a supplier ratio
        /// switch and a commission switch.
        /// </summary>
        public const string SupplierCurrencyRatio = "Supplier Currency Ratio";
        public const string ViewCurrencyConfig = "View CurrencyConfig";
        public const string EditCurrencyConfig = "Edit CurrencyConfig";
        public const string DeleteCurrencyConfig = "Delete CurrencyConfig";
        public const string SaveCurrencyConfig = "Save CurrencyConfig";
        /// <summary>
        /// The value keeps the member's spelling, "Commision Enabled", as the key.
        /// </summary>
        public const string CommisionEnabled = "Commision Enabled";
        #endregion
        #region ResourceKey

        /// <summary>
        /// Resource keys follow the same View, Edit, Delete and Save pattern. Each verb is its own
        /// key.
        /// </summary>
        public const string ViewResourceKey = "View ResourceKey";
        public const string EditResourceKey = "Edit ResourceKey";
        public const string DeleteResourceKey = "Delete ResourceKey";
        public const string SaveResourceKey = "Save ResourceKey";
        #endregion

        #region Role Mgmt Permissions
        /// <summary>
        /// The payment approval keys sit with the role management keys, but they are separate
        /// strings. "View Payments" does not grant "Approve Payments" or "Reject Payments".
        /// </summary>
        public const string ViewPayments = "View Payments";
        public const string ApprovePayments = "Approve Payments";
        public const string RejectPayments = "Reject Payments";

        /// <summary>
        /// Role management uses "Add" rather than "Save" for creation, and its values join
        /// "RoleManagement" into one word.
        /// </summary>
        public const string ViewRoleManagement = "View RoleManagement";
        public const string EditRoleManagement = "Edit RoleManagement";
        public const string AddRoleManagement = "Add RoleManagement";
        #endregion

        #region QCC Permission Constants
        /// <summary>
        /// Besides the View, Edit, Save and Delete keys, "EnableQccEnable" is a joined switch
        /// separate from the "QCCSettings" and "QCC Count For Flight" keys.
        /// </summary>
        public const string ViewQCC = "View QCC";
        public const string EditQCC = "Edit QCC";
        public const string SaveQCC = "Save QCC";
        public const string DeleteQCC = "Delete QCC";
        public const string EnableQccEnable = "EnableQccEnable";
        #endregion

        #region UrgencyMessagePermission
        /// <summary>
        /// Urgency message has View, Edit and Save keys, with no delete key in this group.
        /// </summary>
        public const string ViewUrgencyMessage = "View UrgencyMessage";
        public const string EditUrgencyMessage = "Edit UrgencyMessage";
        public const string SaveUrgencyMessage = "Save UrgencyMessage";
        #endregion

        #region POS

        /// <summary>
        /// The POS keys use the Save, Edit, View and Delete verbs and are separate from "Activate
        /// Point Of Sale".
        /// </summary>
        public const string SavePOS = "Save POS";
        public const string EditPOS = "Edit POS";
        public const string ViewPOS = "View POS";
        public const string DeletePOS = "Delete POS";

        #endregion
        #region FlightsCommandsPermission 
        /// <summary>
        /// These short values name individual flight operations. They are separate from the longer
        /// flight keys, and "Ticketing" here is a different string from the tab name "Ticket".
        /// </summary>
        public const string Search = "Search";
        public const string FareRule = "FareRule";
        public const string Meals = "Meals";
        public const string Baggage = "Baggage";
        public const string Seat = "Seat";
        public const string Ancillary = "Ancillary";
        public const string FareQuote= "FareQuote";
        /// <summary>
        /// "Balance Check" is spaced while most of its neighbours are single words, and its exact
        /// text is the key.
        /// </summary>
        public const string BalanceCheck = "Balance Check";
        public const string Payment = "Payment";
        public const string Book = "Book";
        public const string PNRRetrieve = "PNR Retrieve";
        public const string Ticketing = "Ticketing";
        #endregion

        /// <summary>
        /// This key sits outside any region. That has no effect, since every member belongs to the
        /// same struct regardless.
        /// </summary>
        public const string DisableTotalAmountFromAgencyBalance = "Disable Total Amount From Agency Balance";

        #region InventoryEnquiryPermissions
        /// <summary>
        /// There is one key for each enquiry status, New, InProgress, Confirmed and Cancelled. A
        /// role can be allowed some statuses and not others.
        /// </summary>
        public const string InvEnquiryAllowNewStatus = "Inv Enquiry Allow New Status";
        public const string InvEnquiryAllowInProgressStatus = "Inv Enquiry Allow InProgress Status";
        public const string InvEnquiryAllowConfirmedStatus = "Inv Enquiry Allow Confirmed Status";
        public const string InvEnquiryAllowCancelledStatus = "Inv Enquiry Allow Cancelled Status";
            #endregion
        #region Search History Config
        /// <summary>
        /// The value keeps a lowercase "history", and that exact text is the key.
        /// </summary>
        public const string SearchhistoryConfig = "Search history Config";

        #endregion

            #region ManualTicketPermissions
        /// <summary>
        /// Manual tickets have View, Edit and Save keys. They are separate from "Ticket Manually"
        /// among the flight keys.
        /// </summary>
        public const string ViewManualTicket = "View ManualTicket";
        public const string EditManualTicket = "Edit ManualTicket";
        public const string SaveManualTicket = "Save ManualTicket";
        #endregion
        #region GoogleAuthenticator
        public const string EnableGoogleAuthenticator= "EnableGoogleAuthenticator";
        /// <summary>
        /// The two supplement keys differ in form. "ShowSupplementDetails" is joined, while "Show
        /// Supplements By PerPax" is spaced and plural.
        /// </summary>
        public const string ShowSupplementDetails = "ShowSupplementDetails";
        public const string ShowSupplementsByPerPax = "Show Supplements By PerPax";

        #endregion
        #region CbtApiCredentials permission
        /// <summary>
        /// The value is the joined name "CbtApis". It is the only key in its region.
        /// </summary>
        public const string CbtApis = "CbtApis";
        #endregion
        #region Motor Booking Tab permission
        /// <summary>
        /// The value is the joined member name, "MotoRentalBookingTab".
        /// </summary>
        public const string MotoRentalBookingTab = "MotoRentalBookingTab";
        //CartBookingTab
        public const string CartBookingTab = "CartBookingTab" ;
        #endregion
        #region Corporate Credit Permissions
        /// <summary>
        /// The corporate credit keys mix joined values with the spaced "View Corporate Credit
        /// Summary Report". Each is matched exactly as written.
        /// </summary>
        public const string EnableCorporateCreditForAdmin = "EnableCorporateCreditForAdmin";
        public const string EnableBranchTopUpAprrovalFlow = "EnableBranchTopUpAprrovalFlow";
        public const string ViewCorporateCreditSummaryReport= "View Corporate Credit Summary Report";
        #endregion
        #region
        /// <summary>
        /// The region above carries no label, which C# allows. The key inside is the joined text
        /// "ShowUploadDocumentTab".
        /// </summary>
        public const string ShowUploadDocumentTab = "ShowUploadDocumentTab";
        #endregion
    }
}
