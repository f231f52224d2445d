/*
 * Gathers the permission names used for staff access into one static class of string constants, so
 * code refers to a name by identifier instead of repeating its text. The class holds no state and
 * cannot be instantiated; it only supplies values. Because they are const, each value is copied at
 * compile time into any assembly that uses it. A changed value therefore takes effect there only
 * after that assembly is rebuilt.
 */
namespace Admin.DTO.Permissions
{
    /// <summary>
    /// Being const, every value can be used where C# requires a compile-time constant, such as
    /// attribute arguments and switch case labels.
    /// </summary>
    public static class Permissions
    {
        /// <summary>
        /// Values are not derived from the identifiers. Some keep spaces (View RoleManagement) and
        /// some have none (ViewOwnContract, RefundTicket), so use the constant or its exact text.
        /// An ordinal comparison treats View Own Contract and ViewOwnContract as different names.
        /// No two constants here share a value.
        /// </summary>
        public const string ViewRoleManagement = "View RoleManagement";
        public const string AddRoleManagement = "Add RoleManagement";
        public const string EditRoleManagement = "Edit RoleManagement"; 
        public const string ViewAgency = "View Agency";
        public const string SaveAgency = "Save Agency";
        public const string EditAgency = "Edit Agency";
        /// <summary>
        /// The value's text does not follow the identifier letter for letter, so code that matches
        /// by text must use the value exactly as written.
        /// </summary>
        public const string DeactivateAgency = "DeAcivate Agency";
        /// <summary>
        /// The casing differs from the identifier ("user list" is lower case), which matters
        /// wherever names are compared case-sensitively.
        /// </summary>
        public const string ViewAllUserList = "View All user list";
        public const string SaveUser = "Save User";
        public const string EditUser = "Edit User";
        public const string DisableUser = "Disable User";
        public const string CreditUser = "Credit User";
        public const string ViewResourceKey = "View ResourceKey";
        public const string SaveResourceKey = "Save ResourceKey";
        public const string EditResourceKey = "Edit ResourceKey";
        public const string DeleteResourceKey = "Delete ResourceKey";
        /// <summary>
        /// PG settings, currency config and QCC each get separate View, Save, Edit and Delete
        /// names, one per action.
        /// </summary>
        public const string ViewPGSettings = "View PGSettings";
        public const string SavePGSettings = "Save PGSettings";
        public const string EditPGSettings = "Edit PGSettings";
        public const string DeletePGSettings = "Delete PGSettings";
        public const string ViewCurrencyConfig = "View CurrencyConfig";
        public const string SaveCurrencyConfig = "Save CurrencyConfig";
        public const string EditCurrencyConfig = "Edit CurrencyConfig";
        public const string DeleteCurrencyConfig = "Delete CurrencyConfig";
        public const string ViewQCC = "View QCC";
        public const string SaveQCC = "Save QCC";
        public const string EditQCC = "Edit QCC";
        public const string DeleteQCC = "Delete QCC";
        /// <summary>
        /// This value has no spaces and repeats Enable; it matches the identifier exactly.
        /// </summary>
        public const string EnableQccEnable = "EnableQccEnable";
        public const string ViewManualTicket = "View ManualTicket";
        public const string SaveManualTicket = "Save ManualTicket";
        public const string EditManualTicket = "Edit ManualTicket";
        /// <summary>
        /// These names, from View Own Branch to View Users From Own Agency, describe scopes such as
        /// own branch, own agency or own transactions rather than screen actions.
        /// </summary>
        public const string ViewOwnBranch = "View Own Branch";
        public const string ViewOwnAgency = "View Own Agency";
        public const string AccessOwnTransactionsOnly = "Access Own Transactions Only";
        public const string ViewOwnContract = "ViewOwnContract";
        public const string ViewAllBranchesBasedOnIataCurrency = "View All Branches Based On Iata Currency";
        public const string ViewOwnAgencyMarkup = "View Own Agency Markup";
        public const string ViewOwnAgencyDiscount = "View Own Agency Discount";
        public const string ShowAllCompany = "Show All Company";
        public const string ShowOwnCompany = "Show Own Company";
        public const string ViewAllRoles = "View All Roles";
        public const string AccessCompanyIATABranches = "Access Company IATA Branches";
        public const string AccessShowB2CUserAdmin = "Access Show B2C User Admin";
        public const string ViewUsersFromOwnAgency = "View Users From Own Agency";
        /// <summary>
        /// From here the names cover booking actions and per-product booking tabs. A few values,
        /// such as ReIssue and RefundTicket, have no spaces, unlike their neighbours.
        /// </summary>
        public const string FlightBookingActions = "Flight Booking Actions";
        public const string FlightAmendTabs = "Flight Amend Tabs";
        public const string PrintTransaction = "Print Transaction";
        public const string RetrieveBookedPNR = "Retrieve Booked PNR";
        public const string TicketVoidAction = "Ticket Void Action";
        public const string FlightBookingCancellation = "Flight Booking Cancellation";
        public const string FlightRefundReceived = "Flight Refund Received";
        public const string RefundTicket = "RefundTicket";
        public const string FlightRefundReceivedforCancelledBooking = "Flight Refund Received for Cancelled Booking";
        public const string FlightAmendFlowAndAction = "Flight Amend Flow And Action";
        public const string FlightAmendRequest = "Flight Amend Request";
        public const string ReIssue = "ReIssue";
        public const string SplitPNR = "Split PNR";
        public const string TraacsEditOption = "Traacs Edit Option";
        public const string HotelPermissions = "Hotel Permissions";
        public const string HotelAmendTabs = "Hotel Amend Tabs";
        public const string SportsBookingsTab = "Sports Bookings Tab";
        public const string TransfersBookingsTab = "Transfers Bookings Tab";
        public const string InsuranceBookingsTab = "Insurance Bookings Tab";
        public const string ActivityBookingsTab = "Activity Bookings Tab";
        /// <summary>
        /// This value joins Bookings and Tab without a space, unlike the other tab names, so it
        /// does not fit the Bookings Tab pattern around it.
        /// </summary>
        public const string InventoryPackageBookingsTab = "Inventory Package BookingsTab";
        public const string InventoryPackageManagementTabs = "Inventory Package Management Tabs";
        public const string TrainBookingsTab = "Train Bookings Tab";
        public const string CarBookingsTab = "Car Bookings Tab";
        public const string PassBookingsTab = "Pass Bookings Tab";
        public const string PackagePermissions = "Package Permissions";
        public const string PackageBookingsTab = "Package Bookings Tab";
        public const string BusBookingsTab = "Bus Bookings Tab";
        public const string StaticPackage = "Static Package";
        public const string VisaBookings = "Visa Bookings";
        public const string AddonBookings = "Addon Bookings";
        public const string MoneyExchangeBookings = "MoneyExchange Bookings";
        public const string MotoRentalBookingTab = "MotoRentalBookingTab";
        public const string CartBookingTab = "CartBookingTab";
        public const string FlightHotelTab = "Flight Hotel Tab";
        /// <summary>
        /// Names from Admin Home onward relate to admin site sections and settings pages, and they
        /// mix spaced and joined forms.
        /// </summary>
        public const string AdminHome = "Admin Home";
        public const string EnableCMSSystem = "Enable CMS System";
        public const string DiscoverKuwaitEnquiry = "Discover Kuwait Enquiry";
        public const string UmrahGuide = "Umrah Guide";
        public const string Duaa = "Duaa";
        public const string MetaTags = "MetaTags";
        public const string OnlineQuiz = "Online Quiz";
        public const string MoneyExchange = "MoneyExchange";
        public const string EnableFaq = "EnableFaq";
        public const string IsImageSlideManagement = "IsImageSlideManagement";
        public const string Transport = "Transport";
        public const string ApiManagement = "Api Management";
        public const string ConveniencefeeSettings = "ConveniencefeeSettings";
        public const string QCCSettings = "QCCSettings";
        public const string SearchHistoryConfig = "Search history Config";
        public const string NewAdvertisement = "NewAdvertisement";
        public const string SMSManagement = "SMSManagement";
        public const string MarketingFeed = "MarketingFeed";
        public const string WhatsappSettings = "Whatsapp Settings";
        public const string HotelStaticDataManagement = "HotelStaticDataManagement";
        public const string HotelCityDetail = "HotelCityDetail";
                
        /// <summary>
        /// A blank line sets these apart from the list above, but they are the same kind of plain
        /// string constant; the class enforces no grouping.
        /// </summary>
        public const string DisableNameFromMarkupDiscount = "Disable Name From Markup Discount";
        public const string ActivatePointOfSale = "Activate Point Of Sale";
    }
} 
