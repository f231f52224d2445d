/*
 * Declares the value sets the back office stores and compares as plain integers: people and
 * titles, payment routes and states, booking, ticketing and transaction states, supplier call
 * kinds, and search, sales and message options. Every enum keeps the default int underlying type,
 * so a field that is never assigned holds 0. Where an enum has no member at 0, that value names
 * nothing and Enum.IsDefined returns false for it. Some enums reuse the same numbers for related
 * meanings in another enum, and the numbers only line up over part of the range. Labels come from
 * DescriptionAttribute, read by reflection on each member's field, and members without the
 * attribute carry none.
 */
namespace Admin.DataTypes.DataKinds
{
    /// <summary>
    /// Numbers run 0 to 5 without gaps, and Adult holds 0, so an unset PassengerType reads as Adult
    /// rather than as an unknown kind.
    /// </summary>
    public enum PassengerType
    {
        Adult = 0,
        Child = 1,
        Infant = 2,
        InfantWithSeat = 3,
        Senior = 4,
        Youth = 5,
    }

    /// <summary>
    /// KnownPassword is 0, so a request that never sets this value is handled as a known-password
    /// change.
    /// </summary>
    public enum PasswordChangeType
    {
        KnownPassword = 0,
        ForgotPassword = 1,
    }

    /// <summary>
    /// Titles start at 1, so default(PaxTitle) is 0, which matches no member; casting a stored 0
    /// back gives an unnamed value whose ToString is "0".
    /// </summary>
    public enum PaxTitle
    {
        Mr = 1,
        Mrs = 2,
        Ms = 3,
        Miss = 4,
    }

    /// <summary>
    /// WalletFlow holds 0 and is therefore what an unset PaymentFlow reads as; the combined
    /// wallet-and-gateway route is a separate value 2, not a flag mix of 0 and 1.
    /// </summary>
    public enum PaymentFlow
    {
        WalletFlow = 0,
        PaymentGatewayFlow = 1,
        WalletPaymentGatewayFlow = 2,
    }

    /// <summary>
    /// Gateway codes are not contiguous: 22 and 45 to 47 have no member, and none is 0. Source
    /// order does not set order anywhere: Enum.GetValues sorts by numeric value, so MyFatoorahDeema
    /// (99) is listed after Deema (98) and before Taly (100), even though it is written among the
    /// 59 to 68 group.
    /// </summary>
    public enum PaymentGatewayApiTypes
    {
        DohaMigsPaymentGateway = 1,
        KnetPaymentGateway = 2,
        KfhMigsPaymentGateway = 3,
        BurganPaymentGateway = 4,
        CashUPaymentGateway = 5,
        PaytmPaymentGateway = 6,
        PayFortPaymentGateway = 7,
        MigsAuPaymentGateway = 8,
        PayFortCreditCardPaymentGateway = 9,
        PayAtHomePaymentGateway = 10,
        PayAtStorePaymentGateway = 11,
        PoliPaymentGateway = 12,
        PayFortCorporatePaymentGateway = 13,
        PayTabsPaymentGateway = 14,
        TapPaymentGateway = 15,
        PayItKnetPaymentGateway = 16,
        PayItMigsPaymentGateway = 17,
        PayItAmexPaymentGateway = 18,
        MyFatoorahPaymentGateway = 19,
        MigsAmexPaymentGateway = 20,
        MigsDebitCardPaymentGateway = 21,
        KfhPaymentGateway = 23,
        NBKPaymentGateway = 24,
        CashCustomerPaymentGateway = 25,
        ENetsPaymentGateway = 26,
        PayPalPaymentGateway = 27,
        TelrPaymentGateway = 28,
        CheckOutPaymentGateway = 29,
        /// <summary>
        /// Only some members carry a Description, so a label lookup finds none for neighbours such
        /// as TapVisaDebit (32), while TapVisaCredit (33) reads "TapCredit" and TapMasterCredit
        /// (35) reads "TapMastercard".
        /// </summary>
        [System.ComponentModel.Description("TapKnet")]
        TapKnetPaymentGateway = 30,
        [System.ComponentModel.Description("TapMada")]
        TapMadaPaymentGateway = 31,
        TapVisaDebit = 32,
        [System.ComponentModel.Description("TapCredit")]
        TapVisaCredit = 33,
        TapMasterDebit = 34,
        [System.ComponentModel.Description("TapMastercard")]
        TapMasterCredit = 35,
        NBKVisaDebit = 36,
        NBKVisaCredit = 37,
        NBKMasterDebit = 38,
        NBKMasterCredit = 39,
        OmanNetPaymentGateway = 40,
        CcAvenuePaymentGateway = 41,
        CyberSourcePaymentGateway = 42,
        CyberSourceVisa = 43,
        CyberSourceMaster = 44,
        CredimaxMasterCard = 48,
        CcAvenueCreditCard = 49,
        CcAvenueDebitCard = 50,
        CcAvenueCashCard = 51,
        CcAvenueMobilePayments = 52,
        CcAvenueEMI = 53,
        CcAvenueWallet = 54,
        CcAvenueUPI = 55,
        SADADPaymentGateway = 56,
        Ottu = 57,
        OttuKnet = 58,
        /// <summary>
        /// From 59 to 68 each Description repeats the member name exactly, so the label and
        /// Enum.GetName give the same text for these members.
        /// </summary>
        [System.ComponentModel.Description("MyFatoorahKnet")]
        MyFatoorahKnet = 59,
        [System.ComponentModel.Description("MyFatoorahVisaMaster")]
        MyFatoorahVisaMaster = 60,
        [System.ComponentModel.Description("MyFatoorahAmex")]
        MyFatoorahAmex = 61,
        [System.ComponentModel.Description("MyFatoorahSadad")]
        MyFatoorahSadad = 62,
        [System.ComponentModel.Description("MyFatoorahBenefit")]
        MyFatoorahBenefit = 63,
        [System.ComponentModel.Description("MyFatoorahMada")]
        MyFatoorahMada = 64,
        [System.ComponentModel.Description("MyFatoorahQatarDebitCards")]
        MyFatoorahQatarDebitCards = 65,
        [System.ComponentModel.Description("MyFatoorahUAEDebitCards")]
        MyFatoorahUAEDebitCards = 66,
        [System.ComponentModel.Description("MyFatoorahApplePay")]
        MyFatoorahApplePay = 67,
        [System.ComponentModel.Description("MyFatoorahSTCPay")]
        MyFatoorahSTCPay = 68,
        [System.ComponentModel.Description("MyFatoorahDeema")]
        MyFatoorahDeema = 99,
        Credit = 69,
        MyFatoorahOmanNet = 70,
        BenefitPaymentGateway = 71,
        Debit = 72,
        BenefitNewPG = 73,
        MilesRedeem = 74,
        SmartPay = 75,
        Wallet = 76,
        BankTransfer = 77,
        /// <summary>
        /// These labels differ from their member names; for example, AwsPayFortVISA (79) is
        /// labelled "PayFort Visa". Enum.Parse works on names only, so parsing a label string such
        /// as "PayFort Visa" throws instead of returning 79.
        /// </summary>
        [System.ComponentModel.Description("PayFort")]
        AwsPayFort = 78,
        [System.ComponentModel.Description("PayFort Visa")]
        AwsPayFortVISA = 79,
        [System.ComponentModel.Description("PayFort Mastercard")]
        AwsPayFortMASTERCARD = 80,
        [System.ComponentModel.Description("PayFort Amex")]
        AwsPayFortAMEX = 81,
        [System.ComponentModel.Description("PayFort Tabby")]
        AwsPayFortTABBY = 82,
        [System.ComponentModel.Description("Tabby")]
        TabbyPaymentGateway = 83,
        [System.ComponentModel.Description("MPGSVisaDebit")]
        MPGSVisaDebit = 84,
        [System.ComponentModel.Description("MPGSVisaCredit")]
        MPGSVisaCredit = 85,
        [System.ComponentModel.Description("MPGSMasterDebit")]
        MPGSMasterDebit = 86,
        [System.ComponentModel.Description("MPGSMasterCredit")]
        MPGSMasterCredit = 87,
        [System.ComponentModel.Description("MPGS")]
        MPGS = 88,
        [System.ComponentModel.Description("TapApplePay")]
        TapApplePay = 89,
        OttuCreditCard = 90,
        OttuApplePay = 91,
        OttuApplePaySDK = 92,
        OttuTabby = 93,
        OttuTabbySDK = 94,
        TapDeemaEMI = 95,
        OttuNgenius = 96,
        NPG = 97,
        Deema = 98,
        Taly = 100,
        /// <summary>
        /// At 888, SkipPayment sits far outside the 1 to 100 run of the other members;
        /// Enum.GetValues lists it last.
        /// </summary>
        [System.ComponentModel.Description("SkipPayment")]
        SkipPayment = 888,
    }

    /// <summary>
    /// These three codes overlap numbers that mean other members in PaymentGatewayApiTypes. Value 2
    /// is the Visa/MasterCard route here but a different member there, so a number is only
    /// meaningful together with the enum it came from.
    /// </summary>
    public enum PaymentGatewayTypes
    {
        PayItPaymentGatewayKnet = 1,
        PayItPaymentGatewayVisaMasterCard = 2,
        PayItPaymentGatewayAmex = 3,
    }

    /// <summary>
    /// PaymentNotDone is 0, so an unset mode reads as not paid. Nothing is defined at 9, and the
    /// codes jump from 8 to PaymentDone at 10.
    /// </summary>
    public enum PaymentMode
    {
        PaymentNotDone = 0,
        Cash = 1,
        Cheque = 2,
        CreditCard = 3,
        CorporateCredit = 4,
        NetBanking = 5,
        CashOnDelivery = 6,
        PayatStore = 7,
        PayatHome = 8,
        PaymentDone = 10,
        Knet = 11,
        Migs = 12,
        PayTab = 13,
        Kfh = 14,
        Amex = 15,
        PayPal = 16,
        Telr = 17,
        Burgan = 18,
        /// <summary>
        /// None is 19, not 0, so an unset PaymentMode is PaymentNotDone and never None; a check
        /// against None alone does not catch a field that was never assigned.
        /// </summary>
        None = 19,
        CheckOut = 20,
        /// <summary>
        /// From 24 upward many codes repeat the numbers of PaymentGatewayApiTypes. NBK 24, TapKnet
        /// 30, TapMada 31 and 36 to 39 agree. TapMada (31) is written before TapKnet (30); only the
        /// numbers count.
        /// </summary>
        NBK = 24,
        TapMada = 31,
        TapKnet = 30,
        NBKVD = 36,
        NBKVC = 37,
        NBKMD = 38,
        NBKMC = 39,
        /// <summary>
        /// The numbers 40 to 44 mean different things in the two payment enums. Here 40 is Tap and
        /// 41 to 44 are Tap card kinds. In PaymentGatewayApiTypes, 40 is the OmanNet gateway and 41
        /// to 44 are CcAvenue and CyberSource entries. 45 to 47 exist only here.
        /// </summary>
        Tap = 40,
        TapVD = 41,
        TapVC = 42,
        TapMD = 43,
        TapMC = 44,
        OmanNet = 45,
        CCAvenue = 46,
        CyberSource = 47,
        /// <summary>
        /// From 48 to 100 the numbers match PaymentGatewayApiTypes member for member, except 73,
        /// which only that enum defines. For example, 83 is Tabby in both, and 99 is
        /// MyFatoorahDeema in both.
        /// </summary>
        Credimax = 48,
        CcAvenueCredit = 49,
        CcAvenueDebit = 50,
        CcAvenueCash = 51,
        CcAvenueMobPay = 52,
        CcAvenueEMI = 53,
        CcAvenueWallet = 54,
        CcAvenueUPI = 55,
        SADAD = 56,
        Ottu = 57,
        OttuKnet = 58,
        MyFatoorahKnet = 59,
        MyFatoorahVisaMaster = 60,
        MyFatoorahAmex = 61,
        MyFatoorahSadad = 62,
        MyFatoorahBenefit = 63,
        MyFatoorahMada = 64,
        MyFatoorahQatarDebitCards = 65,
        MyFatoorahUAEDebitCards = 66,
        MyFatoorahApplePay = 67,
        MyFatoorahSTCPay = 68,
        MyFatoorahDeema = 99,
        Credit = 69,
        MyFatoorahOmanNet = 70,
        Benefit = 71,
        Debit = 72,
        MilesRedeem = 74,
        SmartPay = 75,
        Wallet = 76,
        BankTransfer = 77,
        AwsPayFort = 78,
        AwsPayFortVISA = 79,
        AwsPayFortMASTERCARD = 80,
        AwsPayFortAMEX = 81,
        AwsPayFortTABBY = 82,
        Tabby = 83,
        MPGSVisaDebit = 84,
        MPGSVisaCredit = 85,
        MPGSMasterDebit = 86,
        MPGSMasterCredit = 87,
        MPGS = 88,
        TapApplePay = 89,
        OttuCreditCard = 90,
        OttuApplePay = 91,
        OttuApplePaySDK = 92,
        OttuTabby = 93,
        OttuTabbySDK = 94,
        TapDeemaEMI = 95,
        OttuNgenius = 96,
        NPG = 97,
        Deema = 98,
        Taly = 100,
        /// <summary>
        /// ALL at 1000 is an ordinary member, so Enum.GetValues includes it with the real modes and
        /// lists it last.
        /// </summary>
        ALL = 1000,
    }

    /// <summary>
    /// States start at 1, so an unset PaymentStatus is 0 and matches none of Requested through
    /// Pending.
    /// </summary>
    public enum PaymentStatus
    {
        Requested = 1,
        Succeeded = 2,
        Failed = 3,
        Confirmed = 4,
        Pending = 5,
    }

    /// <summary>
    /// Each type carries a spaced label such as "Agency Topup"; the labels are not parseable names,
    /// so they only convert from the enum to text.
    /// </summary>
    public enum PaymentTypes
    {
        [System.ComponentModel.Description("Normal Booking")]
        Normal = 1,
        [System.ComponentModel.Description("Direct Payment")]
        DirectPayment = 2,
        [System.ComponentModel.Description("Agency Topup")]
        AgencyTopup = 3,
        [System.ComponentModel.Description("User Registration")]
        UserRegistration = 4,
        [System.ComponentModel.Description("Corporate Topup")]
        CorporateTopup = 5,
    }

    /// <summary>
    /// Before is 0, so an unset applicability reads as Before.
    /// </summary>
    public enum PenaltyApplicability
    {
        Before = 0,
        After = 1,
    }

    /// <summary>
    /// Exchange is 0, so an unset penalty type reads as Exchange, not Refund.
    /// </summary>
    public enum PenaltyType
    {
        Exchange = 0,
        Refund = 1,
    }

    /// <summary>
    /// Member names are all lower case, and ToString returns them exactly. Enum.Parse without
    /// ignoreCase is case-sensitive, so "www" parses but "WWW" throws.
    /// </summary>
    public enum PostMetaTypes
    {
        www = 0,
        wego = 1,
        skyskanner = 2,
    }

    /// <summary>
    /// Two names share the value 2, and nothing is defined from 5 to 9 before YoungDriverPackage at
    /// 10.
    /// </summary>
    public enum ProductType
    {
        Inclusive = 1,
        InclusiveGPS = 2,
        /// <summary>
        /// InclusiveAdditional and InclusiveGPS are both 2, so they compare equal and a stored 2
        /// cannot tell them apart. Enum.ToString and GetName return one of the two names without a
        /// fixed choice, and Enum.GetValues yields 2 twice.
        /// </summary>
        InclusiveAdditional = 2,
        Gold = 3,
        GoldGPS = 4,
        YoungDriverPackage = 10,
    }

    /// <summary>
    /// Values start at 1, so an unset ProjectName is 0 and names no project.
    /// </summary>
    public enum ProjectName
    {
        ralvabex = 1,
        evdalor = 2,
    }

    /// <summary>
    /// The member at 0 is what an unset ProviderType reads as.
    /// </summary>
    public enum ProviderType
    {
        Galileo = 0,
        Redbus = 1,
        GTA = 2,
    }

    /// <summary>
    /// The labels repeat the member names, so label text and Enum.GetName give the same string for
    /// both handlers.
    /// </summary>
    public enum PushNotificationHandlerType
    {
        [System.ComponentModel.Description("OneDayBeforeTicketReminder")]
        OneDayBeforeTicketReminder = 1,
        [System.ComponentModel.Description("OneDayBeforeStayReminder")]
        OneDayBeforeStayReminder = 2,
    }

    /// <summary>
    /// Starts at 1, so 0 is not a journey direction; the Return leg is 2.
    /// </summary>
    public enum RailJourneyType
    {
        OnWord = 1,
        Return = 2,
    }

    /// <summary>
    /// The same three trip names appear in RequestCategory with numbers one lower, so RoundTrip is
    /// 2 here and 1 there. Converting one to the other needs the name, not the number.
    /// </summary>
    public enum RailTravelType
    {
        OneWay = 1,
        RoundTrip = 2,
        MultiCity = 3,
    }

    /// <summary>
    /// Amount is 1 and Percentage is 2, and an unset value of 0 matches neither, so code reading it
    /// gets an unnamed rate type.
    /// </summary>
    public enum RateTypes
    {
        [System.ComponentModel.Description("Amount")]
        Amount = 1,
        [System.ComponentModel.Description("Percentage")]
        Percentage = 2,
    }

    /// <summary>
    /// Both members carry spaced labels that differ from the names, so only the name, not the
    /// label, round-trips through Enum.Parse.
    /// </summary>
    public enum RecommendedHotelTypes
    {
        [System.ComponentModel.Description("Recommended Hotel")]
        RecommendedHotel = 1,
        [System.ComponentModel.Description("Distance From Hotel")]
        DistanceFromHotel = 2,
    }

    /// <summary>
    /// Outcomes run 1 to 7 with no success value at 0, so an unset RedeemStatus is neither Success
    /// nor Failed.
    /// </summary>
    public enum RedeemStatus
    {
        Success = 1,
        Failed = 2,
        GreaterThanTotalAmount = 3,
        GreaterThanLoyality = 4,
        NoLoyalityAvailable = 5,
        Reset = 6,
        APPLY = 7,
    }

    /// <summary>
    /// Refundable is 1 here but 0 in RefundType, while NonRefundable is 2 in both. A stored 1 means
    /// Refundable in this enum and RefundWithCharge in RefundType.
    /// </summary>
    public enum Refund
    {
        [System.ComponentModel.Description("Refundable")]
        Refundable = 1,
        [System.ComponentModel.Description("Non Refundable")]
        NonRefundable = 2,
    }

    /// <summary>
    /// Refundable is 0, so an unset RefundType reads as fully refundable. The four kinds run 0 to 3
    /// without gaps.
    /// </summary>
    public enum RefundType
    {
        [System.ComponentModel.Description("Refundable")]
        Refundable = 0,
        [System.ComponentModel.Description("Refundable with Charges")]
        RefundWithCharge = 1,
        [System.ComponentModel.Description("Non Refundable")]
        NonRefundable = 2,
        [System.ComponentModel.Description("Partially Refundable")]
        PartiallyRefundable = 3,
    }

    /// <summary>
    /// Zero-based, unlike RailTravelType and TransportTravelType, which start at 1; an unset
    /// RequestCategory reads as OneWay.
    /// </summary>
    public enum RequestCategory
    {
        OneWay = 0,
        RoundTrip = 1,
        MultiCity = 2,
    }

    /// <summary>
    /// Request kinds run from 0 to 240 with no gaps and no repeated number, so there are 241
    /// members, and an unset value reads as the member at 0. Some entries name responses or
    /// downloads, not requests, such as HotelBookingDetailsResponse at 61. Each number stands for
    /// exactly one name.
    /// </summary>
    public enum RequestType
    {
        BookingQueueGalieleo = 0,
        UniversalRecordRetrieve = 1,
        UniversalRecordModifyWithDealCode = 2,
        UniversalRecordModify = 3,
        AirAvailability_OneWay = 4,
        AirAvailability_RoundTrip = 5,
        AirAvailability_RoundTripRSF = 6,
        AirAvailability_FlightSpecific = 7,
        FareQuoteFlightSpecific = 8,
        GetMeals = 9,
        FareRulesDisplay = 10,
        TermsAndConditionsDisplay = 11,
        GetBoardingDetails = 12,
        PassengerDetails = 13,
        PNRBFBooking = 14,
        PNRBFBookingNonLCC = 15,
        PNRBFRetrieve = 16,
        PNRBFRetrieveTicket = 17,
        EndTransactionRetrieve = 18,
        EndTransactionSave = 19,
        DocFareFOP = 20,
        DocFareTicket = 21,
        PNRBFCancel = 22,
        CancelFiledFare = 23,
        TicketVoid = 24,
        TicketRevalidate = 25,
        TicketRefund = 26,
        FlightService = 27,
        CombinedFareQuote = 28,
        AirAvailability_SpecificTimeTable = 29,
        PrinterLinkage = 30,
        PrinterDeLinkage = 31,
        TripDetails = 32,
        CheckHesCode = 33,
        RetrieveTerminal = 34,
        UpdateReservation = 35,
        QueueTerminal = 36,
        TimeTable = 37,
        SeatMap = 38,
        QueuePNRsList = 39,
        InfantQuote = 40,
        FareQuoteSuperBB = 41,
        FareQuoteSuperBBOneWay = 42,
        FareQuoteSuperBBRoundTrip = 43,
        FareQuoteSuperBBMultiCity = 44,
        FareQuoteMultiDisplay = 45,
        FareQuoteClassSpecific = 46,
        MoreTocken = 47,
        HotelAvailability = 48,
        HotelCompleteAvailability = 49,
        HotelRules = 50,
        HotelDescription = 51,
        HotelPNRBFManagement = 52,
        HotelImagesRequest = 53,
        HotelCancellationPolicy = 54,
        HotelAmendRequest = 55,
        HotelAmendConfirm = 56,
        HotelCompleteRoomDetails = 57,
        HotelRealtimeAvailability = 58,
        HotelCancelConfirm = 59,
        HotelBookingDetailsRequest = 60,
        HotelBookingDetailsResponse = 61,
        HotelBlockSelectedRoom = 62,
        StaticData = 63,
        HotelPartialAvailability = 64,
        HotelDestinations = 65,
        HotelRateCommets = 66,
        HotelGuestReviews = 67,
        BaggageService = 68,
        HolidayPingRequest = 69,
        CarLocationSearchRequest = 70,
        CarAvailabilityOneWayRequest = 71,
        CarAvailabilityTwoWayRequest = 72,
        CarBookingRequest = 73,
        CarRetrieveBookingRequest = 74,
        CarCancelBookingRequest = 75,
        CarQuoteRequest = 76,
        CarAmendRequest = 77,
        CarConfirmBooking = 78,
        CarRealtimeAvailability = 79,
        InsuranceOTAWithRiderRequest = 80,
        InsuranceRequest = 81,
        InsuraceProposalRequest = 82,
        InsuraceIssuePolicyRequest = 83,
        InsuraceCancelRequest = 84,
        InsurancePolicyDocumentRequest = 85,
        BeginGDSSession = 86,
        EndGDSSession = 87,
        DocProdFareRequote = 88,
        SetCancellationPolicy = 89,
        LowFareQuote = 90,
        PNRBFRetrieveWithUpdatedFare = 91,
        SportsSearchRequest = 92,
        SportsBookingRequest = 93,
        SportsLocationsDownload = 94,
        SportsEntitiesDownload = 95,
        SellFlightRequest = 96,
        SellSSRRequest = 97,
        SignOutRequest = 98,
        UpdateGDSBookingId = 99,
        AgencyBalanceRequest = 100,
        RetrieveTicket = 101,
        CombinedSSR = 102,
        SearchTransferListRequest = 103,
        SearchTransferPriceRequest = 104,
        SearchChargeConditionsRequest = 105,
        AddBookingRequest = 106,
        TransfersCancelRequest = 107,
        InsuranceIssueRequest = 108,
        CancelInsurancePolicy = 109,
        CancelCurrentFair = 110,
        RestoreFair = 111,
        CombinedFareQuoteForWego = 112,
        ListSupplierRoutes = 113,
        ActivitySearchRequest = 114,
        ActivitySearchDetailsRequest = 115,
        ActivityAvailabilityRequest = 116,
        ActivityPickUpRequest = 117,
        ActivityBookingConfirmRequest = 118,
        ActivityBookingPreConfirmRequest = 119,
        ActivityBookingReConfirmRequest = 120,
        ActivitySearchCitiesRequest = 121,
        ActivitysegmentsRequest = 122,
        ActivityBookingDetailRequest = 123,
        ActivityBookingListRequest = 124,
        ActivityCancelRequest = 125,
        ActivityBookingModifyRequest = 126,
        ActivityFTPRequest = 127,
        RailAvailability_OneWay = 128,
        RailAvailability_RoundTrip = 129,
        RailAvailability_MultiRoute = 130,
        RailRealtimeAvailability = 131,
        RailBookingRequest = 132,
        RailGroupBookingRequest = 133,
        RailConfirmBooking = 134,
        RailRetrieveBooking = 135,
        RailRulesDisplay = 136,
        RailCancelBooking = 137,
        RailCancelTicketing = 138,
        QueuePNR = 139,
        SearchAdditionalInfoRequest = 140,
        TerminalSession = 141,
        Terminal = 142,
        CartService = 143,
        AncilleryService = 144,
        HotelTaxandRules = 145,
        GetCountryDetails = 146,
        RedBusAvailableTrips = 147,
        RedBusTripDetails = 148,
        RedBusBoardingDetails = 149,
        RedBusblockTicket = 150,
        RedBusBookTicket = 151,
        RedBusTicketDetails = 152,
        RedBusFareBreakUpDetails = 153,
        RedBusCancellationData = 154,
        RedBusCancellation = 155,
        RedBusCitiesDownLoad = 156,
        RedBusDestinationDownLoad = 157,
        SSRTypeRequest = 158,
        Rewardauthorize = 159,
        RewardToken = 160,
        RewardCustomers = 161,
        RewardCustomerRegistration = 162,
        RewardCustomerUpdate = 163,
        RewardCustomerBalanceDetails = 164,
        RewardCustomerReward = 165,
        RewardCustomerReturn = 166,
        RewardAllCustomers = 167,
        RewardAllCustomersList = 168,
        FlexiFareRequest = 169,
        ERPCountry = 170,
        ERPCity = 171,
        ERPState = 172,
        ERPCompany = 173,
        ERPJournal = 174,
        ERPAccount = 175,
        ERPPartner = 176,
        ERPBranchRegistration = 177,
        ERPAgencyRegistration = 178,
        ERPCustomerRegistration = 179,
        ERPUserRegistration = 180,
        ERPCustomerUpdate = 181,
        ERPReceipt = 182,
        ERPPayment = 183,
        ERPFlightInvoice = 184,
        ERPHotelInvoice = 185,
        ERPActivityInvoice = 186,
        ERPTransfersInvoice = 187,
        ERPBusInvoice = 188,
        ERPInsuranceInvoice = 189,
        ERPRefund = 190,
        WhatsAppTextTemplate = 191,
        WhatsAppMediaTemplate = 192,
        RePricing = 193,
        ClearCache = 194,
        FlightAncillaryService = 195,
        AirRePricing = 196,
        AncillaryService = 197,
        MiniRule = 198,
        FreeBaggage = 199,
        PaidBaggage = 200,
        FreeMeal = 201,
        PaidMeal = 202,
        FareRule = 203,
        SupplierAirportRequest = 204,
        CreateVCN = 205,
        LoadUnload = 206,
        GetSetStatus = 207,
        CreateUpdateExternal = 208,
        OnlineVoid = 209,
        OnlineRefundPriceQuate = 210,
        OnlineRefund = 211,
        OnlineSplitPNR = 212,
        SeatAssign = 213,
        PaymentInit = 214,
        StaxSirImportFlight = 215,
        StaxSirImportHotel = 216,
        PNRBFRetrieveBook = 217,
        BaggageServiceAfterSales = 218,
        RefundProtectTransactionSale = 219,
        RefundProtectTransactionUpdate = 220,
        RefundProtectTransactionQuote = 221,
        RefundProtectTransactionDelete = 222,
        RefundProtectQuoteCreate = 223,
        RefundProtectNoSale = 224,
        SeatMapAfterSales = 225,
        AirSchedulesAndAvailability = 226,
        RBDFareAvailability = 227,
        AfterSalesBookSeat = 228,
        PassAvailability = 229,
        PassBookingRequest = 230,
        PassConfirmBooking = 231,
        PassCancelTicketing = 232,
        TransferBookingRecheck = 233,
        RemoveQueueTerminal = 234,
        RebuildWithOffers = 235,
        ExchangeAirShop = 236,
        ExchangeAddOffer = 237,
        ExchangeAirTicket = 238,
        ExchangeEligibility = 239,
        MotoRentalCancelBookRequest = 240,
    }

    /// <summary>
    /// Fare is 1 and Schedule is 2, and nothing is at 0, so an unset sort order matches neither.
    /// </summary>
    public enum ResultOrderBy
    {
        Fare = 1,
        Schedule = 2,
    }

    /// <summary>
    /// Inprocess is 0, so an unset status reads as still in process. Completed (2) and Finished (4)
    /// are separate values.
    /// </summary>
    public enum ResultStatus
    {
        Inprocess = 0,
        NewResult = 1,
        Completed = 2,
        NoResult = 3,
        Finished = 4,
    }

    /// <summary>
    /// NoRoom is 0 and is what an unset RoomType reads as; the others count occupants 1 to 3 before
    /// ChildRoom at 4.
    /// </summary>
    public enum RoomType
    {
        NoRoom = 0,
        SingleRoom = 1,
        DoubleRoom = 2,
        TripleRoom = 3,
        ChildRoom = 4,
    }

    /// <summary>
    /// Channels start at 1, and each BO_ name is the back-office counterpart of the channel before
    /// it (2 after 1, 4 after 3). The labels are display text only.
    /// </summary>
    public enum SalesChannels
    {
        [System.ComponentModel.Description("Direct website")]
        ONLINE_DC = 1,
        [System.ComponentModel.Description("Backoffice direct website")]
        BO_DC = 2,
        [System.ComponentModel.Description("Subagents")]
        SUBAGENTS = 3,
        [System.ComponentModel.Description("Backoffice Subagents")]
        BO_SUBAGENTS = 4,
        [System.ComponentModel.Description("Mobile Application")]
        MOBILE = 5,
        [System.ComponentModel.Description("Meta search")]
        META = 6,
    }

    /// <summary>
    /// Insert is 0, so a flag that is never set reads as Insert; every other value is some kind of
    /// update.
    /// </summary>
    public enum SalesReportDataFlag
    {
        Insert = 0,
        Update = 1,
        UpdateTicketDetails = 2,
        UpdateStatus = 3,
        UpdateReport = 4,
        UpdateStatusWithAmend = 5,
        UpdateHotelAdditionalCharge = 6,
        UpdateSyncPnrDetails = 7,
        UpdateTransactionCharge = 8,
    }

    /// <summary>
    /// Module kinds start at 1, so 0 is no module; the spaced labels cannot be parsed back with
    /// Enum.Parse.
    /// </summary>
    public enum SearchModuleTypes
    {
        [System.ComponentModel.Description("Dynamic Package")]
        DynamicPackage = 1,
        [System.ComponentModel.Description("Fixed Package")]
        FixedPackage = 2,
        [System.ComponentModel.Description("Stand Alone Module")]
        StandAloneModule = 3,
    }

    /// <summary>
    /// Distinct from SearchTypes below: here 2 is TimeSchedule, while in SearchTypes 2 is
    /// WegoFlight, so the two types must not be mixed by number.
    /// </summary>
    public enum SearchType
    {
        FlightResult = 1,
        TimeSchedule = 2,
    }

    /// <summary>
    /// Sources start at Direct = 1, and each labelled member pairs a search source with a flight or
    /// hotel product.
    /// </summary>
    public enum SearchTypes
    {
        [System.ComponentModel.Description("Direct")]
        Direct = 1,
        [System.ComponentModel.Description("Wego Flight")]
        WegoFlight = 2,
        [System.ComponentModel.Description("SkyScanner Flight")]
        SkyScannerFlight = 3,
        [System.ComponentModel.Description("DoHop Flight")]
        DoHopFlight = 4,
        [System.ComponentModel.Description("Wego Hotel")]
        WegoHotel = 5,
        [System.ComponentModel.Description("Google Flight")]
        GoogleFlight = 6,
    }

    /// <summary>
    /// SelectSection is 0, so an unset Section reads as the placeholder rather than a real
    /// position.
    /// </summary>
    public enum Section
    {
        SelectSection = 0,
        Top = 1,
        Middle = 2,
        Bottom = 3,
        Banner = 4,
    }

    /// <summary>
    /// ShowValuesBelow is 0 and is the reading of an unset value.
    /// </summary>
    public enum ShowValue
    {
        ShowValuesBelow = 0,
        ShowSingleValue = 1,
    }

    /// <summary>
    /// Sender kinds start at 1, so an unset value of 0 selects no sender.
    /// </summary>
    public enum SmsApiTypes
    {
        kwtsms = 1,
        ForwardValueSMS = 2,
        SmsBox = 3,
        Dezsms = 4,
        SendGrid = 5,
    }

    /// <summary>
    /// The underlying int allows negatives: All is -2 and Normal is -1, and the member at 0 is what
    /// an unset value reads as. Enum.GetValues sorts by unsigned magnitude, so -2 and -1 come after
    /// 2.
    /// </summary>
    public enum SpecialOfferType
    {
        All = -2,
        Normal = -1,
        package = 0,
        visa = 1,
        umrah = 2,
    }

    /// <summary>
    /// The only member is 1, so any other number, including an unset 0, names no subscription.
    /// </summary>
    public enum SubscriptionType
    {
        NewsLetter = 1,
    }

    /// <summary>
    /// Nothing is defined at 0, so an unset commission basis is neither BaseFare nor TotalFare.
    /// </summary>
    public enum SupplierCommissionType
    {
        BaseFare = 1,
        TotalFare = 2,
    }

    /// <summary>
    /// The two modes are 1 and 2, and an unset value of 0 matches neither name.
    /// </summary>
    public enum SupplierPaymentMode
    {
        AG = 1,
        BSP = 2,
    }

    /// <summary>
    /// Labels add a hyphen or space, so "E-Ticket" is display text only and Enum.Parse accepts just
    /// "ETicket".
    /// </summary>
    public enum TicketType
    {
        [System.ComponentModel.Description("E-Ticket")]
        ETicket = 1,
        [System.ComponentModel.Description("Mobile Ticket")]
        MobileTicket = 2,
    }

    /// <summary>
    /// Ticketed is 0, so an unset TicketingStatus reads as ticketed. The members are not in numeric
    /// order, and most numbers outside 0 to 3 come from TransactionStatus. Refund 79, Refunded 59,
    /// PartialRefund 123 and 131 to 134 match there, and ReIssued 118 matches Reissue.
    /// </summary>
    public enum TicketingStatus
    {
        Confirmed = 1,
        Waiting = 2,
        Cancelled = 3,
        ReIssued = 118,
        /// <summary>
        /// At 120, Void carries the number that TransactionStatus names VoidAndCancel, while
        /// TransactionStatus has its own Void at 74.
        /// </summary>
        Void = 120,
        Refund = 79,
        Refunded = 59,
        /// <summary>
        /// At 122, Voidandcancel carries the number that TransactionStatus names
        /// PartialVoidAndCancel, and TransactionStatus puts VoidAndCancel at 120.
        /// </summary>
        Voidandcancel = 122,
        PartialRefund = 123,
        /// <summary>
        /// At 0 in this enum, the same number is PaymentDone in TransactionStatus. Confirmed 1 and
        /// Cancelled 3 also differ there, where 1 is Booked and 3 is Ticketed.
        /// </summary>
        Ticketed = 0,
        StockAllocated = 131,
        AllocationFailed = 132,
        StockAllocatedWithMinHold = 133,
        AllocationFailedWithMinHold = 134,
    }

    /// <summary>
    /// Push is 0 and is what an unset value reads as; the eight kinds run 0 to 7 without gaps.
    /// </summary>
    public enum TraacsERPTypes
    {
        Push = 0,
        ReIssue = 1,
        Refund = 2,
        Void = 3,
        AncilaryChange = 4,
        Receipt = 5,
        IsUpdate = 6,
        RefundUpdate = 7,
    }

    /// <summary>
    /// States run 0 to 7 in step order, and Initial is 0, so an unset flow starts at Initial. Order
    /// comparisons on the number hold only as far as this listing is ordered.
    /// </summary>
    public enum TransactionFlow
    {
        Initial = 0,
        PaymentCompleted = 1,
        PaymentFailed = 2,
        TicketingStarted = 3,
        PartiallyTicketed = 4,
        TicketingCompleted = 5,
        TicketingFailed = 6,
        TicketingPending = 7,
    }

    /// <summary>
    /// States run 0 to 152, with 126 and 127 undefined. PaymentDone is 0, so an unset
    /// TransactionStatus reads as paid, not as a fresh transaction. Many near-synonyms have
    /// separate numbers, such as CancelRequest 62 and RequestCancellation 71, so each compares
    /// unequal to the others.
    /// </summary>
    public enum TransactionStatus
    {
        PaymentDone = 0,
        Booked = 1,
        BookingQueued = 2,
        Ticketed = 3,
        CancelAndRefundRequestedToSupplier = 4,
        CancelAndRefundRequestedToHO = 5,
        RefundReceived = 6,
        RefundedToCustomer = 7,
        CancelledBooking = 8,
        RefundedToPax = 9,
        TicketingFailedAndRefunded = 10,
        CancelledBookingAndRequestedToRefund = 11,
        WaitingForAmendment = 12,
        Amended = 13,
        CancelAmendment = 14,
        CancellationRequested = 15,
        Invoiced = 16,
        Amendforpayment = 17,
        CashOnDelivery = 18,
        PartiallyTicketed = 19,
        TicketingFailed = 20,
        PaymentNotDone = 21,
        RetrieveTicketed = 22,
        CancelledFiledFare = 23,
        BookingFailed = 24,
        Confirmed = 25,
        PrinterLinkage = 26,
        BookingRetrived = 27,
        BookingIgnored = 28,
        ExtraMarkupAdded = 29,
        PaymentlinkCreated = 30,
        PaymentlinkCancelled = 31,
        Enquiry = 32,
        PendingForConfirmation = 33,
        BookingPending = 34,
        CancelAmendRequest = 35,
        PNRRetrieved = 36,
        ConfirmTicket = 37,
        CancelledBookingManually = 38,
        TransactionClosed = 39,
        CashCustomer = 40,
        CreditCardCustomer = 41,
        QueueForTicketing = 42,
        Online = 43,
        SyncPnr = 44,
        BookingSynced = 45,
        TicketSynced = 46,
        AmendRequested = 47,
        WaitingForAmend = 48,
        BookedUnavilable = 49,
        CabinChange = 50,
        ScheduleChange = 51,
        AmendChargeCalculated = 52,
        AmendApproved = 53,
        PendingTicket = 54,
        AmendRefund = 55,
        CancellationApproved = 56,
        ToBeRefunded = 57,
        CancellationTicket = 58,
        Refunded = 59,
        CancellationChargeCalculated = 60,
        CancellationRequest = 61,
        CancelRequest = 62,
        WaitingforRefund = 63,
        CancelledTicket = 64,
        Cancelled = 65,
        Amend = 66,
        AmendCharge = 67,
        TicketManually = 68,
        PendingForCancelation = 69,
        CancellationFailed = 70,
        RequestCancellation = 71,
        CancellationRequestedToAdmin = 72,
        PaymentInitiated = 73,
        /// <summary>
        /// At 74, Void differs from TicketVoid 104, Voided 114 and VoidAndCancel 120; each is a
        /// separate state.
        /// </summary>
        Void = 74,
        PartiallyCancelled = 75,
        PaxCreated = 76,
        FareUpdateBeforeTicket = 77,
        FareUpdateAfterTicket = 78,
        Refund = 79,
        CancelPartiallyRefund = 80,
        PartiallyRefundedToCustomer = 81,
        BaggageChange = 82,
        BookingClassChange = 83,
        PreBooking = 84,
        BookingNotConfirmed = 85,
        PushedforTicketing = 86,
        NotPushedforTicketing = 87,
        ErrorinPushingforTicketing = 88,
        PushedtoQCT = 89,
        NotPushedtoQCT = 90,
        ErrorinPushingtoQCT = 91,
        ItinerarySaved = 92,
        ErrorinRetriveTicketing = 93,
        ManualBooking = 94,
        PaymentlinkSent = 95,
        PayLaterPaymentDone = 96,
        PayLaterTicket = 97,
        PayLater = 98,
        CancelledTicketingManually = 99,
        InProgress = 100,
        Approved = 101,
        Rejected = 102,
        ManualTicket = 103,
        TicketVoid = 104,
        CheckStatus = 105,
        ConfirmNotTrack = 106,
        TicketNotTrack = 107,
        AncillaryRequested = 108,
        CalculateAncillaryCharge = 109,
        CancelAncillaryRequest = 110,
        BlankBooking = 111,
        VoidRequested = 112,
        VoidApproved = 113,
        Voided = 114,
        AirReIssue = 115,
        Parent = 116,
        AirRePricing = 117,
        Reissue = 118,
        RequestToTicketingQueue = 119,
        VoidAndCancel = 120,
        B2bHoldBooking = 121,
        PartialVoidAndCancel = 122,
        PartialRefund = 123,
        RefundAmount = 124,
        ConfirmTicketWithWallet = 125,
        /// <summary>
        /// The number after ConfirmTicketWithWallet (125) is 128, so 126 and 127 name no state, and
        /// Enum.IsDefined is false for them.
        /// </summary>
        TicketedManually = 128,
        ActionTrigger = 129,
        OnlineVoid = 130,
        StockAllocated = 131,
        AllocationFailed = 132,
        StockAllocatedWithMinHold = 133,
        AllocationFailedWithMinHold = 134,
        PayLaterExpired = 135,
        ChangeFareType = 136,
        AvailabilityCheck = 137,
        Ignored = 138,
        FlightUnavilable = 139,
        FlightFareupdate = 140,
        PartialCancellation = 141,
        LCCPaylater = 142,
        LccPaylaterPaymentDone = 143,
        HotelOnRequest = 144,
        Verified = 145,
        VerificationPending = 146,
        HoldBooking = 147,
        ReCheck = 148,
        TicketingQueue = 149,
        TicketingQueuePending = 150,
        TicketingQueueFailed = 151,
        AddAdditionalService = 152,
    }

    /// <summary>
    /// Kinds run 1 to 35 without gaps, and then Receipt jumps to 101. Nothing is at 0, so an unset
    /// TransactionType names no product.
    /// </summary>
    public enum TransactionType
    {
        Flight = 1,
        OfflineFlightBooking = 2,
        Hotel = 3,
        OfflineHotelBooking = 4,
        FlightHotel = 5,
        FlightDeal = 6,
        HotelDeal = 7,
        FlightHotelDeal = 8,
        Insurance = 9,
        MatchOffer = 10,
        Car = 11,
        Sports = 12,
        Rail = 13,
        Transfers = 14,
        Activities = 15,
        DirectPayment = 16,
        Cart = 17,
        Package = 18,
        Cruies = 19,
        TripPlanner = 20,
        StaticPackage = 21,
        AddOn = 22,
        MoneyExchange = 23,
        Visa = 24,
        Bus = 25,
        Transport = 26,
        ERP = 27,
        FixedPackage = 28,
        VirtualCard = 29,
        INVStaticPackage = 30,
        AdviserPackage = 31,
        SupplementServices = 32,
        MotoRental = 33,
        AgencyCreation = 34,
        Pass = 35,
        Receipt = 101,
    }

    /// <summary>
    /// OnWards is 1 and Returns is 2, matching the numbers of RailJourneyType, but they are
    /// separate types.
    /// </summary>
    public enum TransportDirectionType
    {
        OnWards = 1,
        Returns = 2,
    }

    /// <summary>
    /// OneWay 1 and RoundTrip 2 match RailTravelType by number, but this enum has no multi-city
    /// value 3.
    /// </summary>
    public enum TransportTravelType
    {
        OneWay = 1,
        RoundTrip = 2,
    }
}
