/*
 * Numeric identifiers for supplier and integration connections. Values are explicit and not
 * contiguous: several numbers between 38 and 153 are unused, and a separate 1000 to 1004 block
 * holds catch-all kinds. Casts from int depend on these exact numbers, so changing a value would
 * reassign any number already held elsewhere; a new member needs an unused number.
 */
namespace Admin.DataTypes.DataKinds
{
    public enum APITypes
    {
        /// <summary>
        /// Numbering starts at 1, so default(APITypes) is 0, which matches no member and fails
        /// Enum.IsDefined.
        /// </summary>
        GalileoFlight = 1,
        RedBus = 2,
        GalileoHotel = 3,
        AmadeusFlight = 4,
        QuantumHotel = 5,
        DotWHotel = 6,
        TravcoHotel = 7,
        WhiteSandsHotel = 8,
        GlobalResHotel = 9,
        CtnHotel = 10,
        TBOHotel = 11,
        HotelBedsHotel = 12,
        MikiNetHotel = 13,
        TravelInsurance = 14,
        FlyDubai = 15,
        RezliveOtramHotel = 16,
        MashaerHotel = 17,
        TeamAmericaHotel = 18,
        RoomsXmlHotel = 19,
        VanillaHotel = 20,
        XmlHub = 21,
        CaxHotel = 22,
        OfflineHotel = 23,
        HitchHicker = 24,
        GallileoUapiFlight = 25,
        TravelFusion = 26,
        GTAHotel = 27,
        TouricoHotel = 28,
        GalilioHotelUAPI = 29,
        OrbitzHotel = 30,
        TravelInsuranceISA = 31,
        Sabre = 32,
        PlanetTravelNet = 33,
        XmlOut = 34,
        HoojoozatHotel = 35,
        HotelsPro = 36,
        TotalStay = 37,
        JazeeraFlight = 38,
        /// <summary>
        /// Value jumps from 38 to 40; 39 is unassigned.
        /// </summary>
        HolidayAutos = 40,
        SabreCar = 41,
        /// <summary>
        /// 42 to 44 are skipped before this member.
        /// </summary>
        Sports365 = 45,
        HolidayCheck = 46,
        ZeusInsurance = 47,
        TravelFusionRail = 48,
        GTATransfers = 49,
        TrilliumHotel = 50,
        TBSWebService = 51,
        DarinaHolidays = 52,
        HotelbedsApitude = 53,
        RoyalOceanHotel = 54,
        LotsofHotel = 55,
        MystiFly = 56,
        HBApitudeActivities = 57,
        HotelBedsTransfers = 58,
        TravelGuardInsurance = 59,
        /// <summary>
        /// 60 is skipped before this member.
        /// </summary>
        OfflineFlightDbProvider = 61,
        CharteredFlight = 62,
        WataniyaAirways = 63,
        TravelFusionHotel = 64,
        BCRMAffilaitesCar = 65,
        HelenHolidaysHotelProvider = 66,
        AirArabiaG9 = 67,
        WebHotelier = 68,
        FlightDealApi = 69,
        SpiderHolidays = 70,
        AirArabia3O = 71,
        AirArabiaE5 = 72,
        AirArabiaAirways = 73,
        OnurAir = 74,
        EgyptExpress = 75,
        kangarooRewards = 76,
        BDCHotel = 77,
        FareLogics = 78,
        Expedia = 79,
        AgodaHotel = 80,

        /// <summary>
        /// The catch-all block starts here; declaration order is not numeric, since Online is 1001
        /// and Others 1000, and Enum.GetValues lists members by value, not by order written.
        /// </summary>
        Online = 1001,
        Others = 1000,
        FlightOthers = 1002,
        TransfersOthers = 1003,
        ActivityOthers = 1004,
        /// <summary>
        /// Numbering resumes at 81 after the 1000-range block, continuing from 80.
        /// </summary>
        TGFlight = 81,
        TGHotel = 82,
        TBOAir = 83,
        IndiGoAir = 84,
        TPConnect = 85,
        AliBaba = 86,
        /// <summary>
        /// 87 to 89 are unused.
        /// </summary>
        ITrip = 90,
        JabamaHotel = 91,
        ERPMaster = 92,
        /// <summary>
        /// 93 and 94 are unused.
        /// </summary>
        TBOAirINTL = 95,
        SabreCSLodging = 96,
        QICInsurance = 97,
        SalamAir = 98,
        FlyADeal = 99,
        AirIndiaExpressold = 100,
        AirArabia3L = 101,
        BritishAirways = 102,
        Flynas = 103,
        GoAir = 104,
        CaxXMLout = 105,
        SpiceJet = 106,
        AirIndiaExpress = 107,
        APISO = 108,
        /// <summary>
        /// This value differs from IPackageTypes.FixedPackage (1), so the two enums cannot be cast
        /// into each other; 109 and 110 are unused.
        /// </summary>
        FixedPackage = 111,
        /// <summary>
        /// 112 is unused.
        /// </summary>
        IndiGoAirNavitaire = 113,
        InventoryFlight = 114,
        InventoryHotel = 115,
        InventoryTransfer = 116,
        InventoryBus = 117,
        InventorySightSeeing = 118,
        AirSial = 119,
        AirArabiaOne = 120,
        AtharvaHotel = 121,
        Vervotech = 122,
        /// <summary>
        /// This value differs from IPackageTypes.StaticPackage (2), so converting between the two
        /// needs an explicit mapping.
        /// </summary>
        StaticPackage = 123,
        QTech = 124,
        KSABedsActivity = 125,
        MawasimHotel = 126,
        Emirates = 127,
        Stax = 128,
        OmanAir = 129,
        GalieloUAPIRest = 130,
        TripAdvisorReview = 131,
        RefundProtect = 132,
        AmadeusFlightAQC = 133,
        HaramainTrain = 134,
        Verteil = 135,
        FlyWT = 136,
        RidaHotel = 137,
        FlexibleAutos = 138,
        SabreNDC = 139,
        NuCoreNDC = 140,
        EuroRail = 141,
        EuroRailPass = 142,
        /// <summary>
        /// 143 and 144 are unused.
        /// </summary>
        DMCRegency = 145,
        TBOHotelJson = 146,
        /// <summary>
        /// 147 is unused.
        /// </summary>
        SpiderTTHotel = 148,
        DMCTransferz = 149,
        UAPIJsonNDC = 150,
        FlyCham = 151,
        IwayTransfer = 152,
        AirCairo = 153


    }
}
