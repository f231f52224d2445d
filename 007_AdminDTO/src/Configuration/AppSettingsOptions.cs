/*
 * Holds the admin site's settings as one flat object: feature switches, service and storage
 * endpoints, mail and SMS text, date formats, the home time zone and timeouts. It has no logic.
 * Every property has a public getter and setter, and there is a parameterless constructor, so a
 * settings binder or plain assignment can fill it. Any property left unset keeps the initializer
 * shown here, and readers do their own parsing.
 */
namespace Admin.DTO.Configuration
{
    public class AppSettingsOptions
    {
        /// <summary>
        /// These switches have no initializer, so each stays false unless something sets it to
        /// true.
        /// </summary>
        public bool EnableMultiGWS { get; set; }
        public bool MultiSubBranchSales { get; set; }
        public bool UseCustomeViews { get; set; }
        public bool EnableHapDetails { get; set; }
        public bool NewPermissions { get; set; }
        public bool isSalesReportNew { get; set; }
        public bool EnableTransactionStatus { get; set; }
        public bool EnableCorporateUser { get; set; }
        public bool DualEntriesInTQRRefunded { get; set; }
        public bool EnableActionMail { get; set; }
        public bool EnableGraphReport { get; set; }
        public bool AddIPAddresToMail { get; set; }
        public bool UserDetailsRequest { get; set; }
        public bool DualEntriesForAll { get; set; }
        public bool FlightPlusHotelTransactionsOnDashBoard { get; set; }
        public bool EnableCommonFTP { get; set; }
        public bool IsPaymentGatewayActive { get; set; }
        public bool EnableFlyDubaiBaggageService { get; set; }
        public bool EnableFarekeyUpdateAndGetTicket { get; set; }
        public bool EnableSabreVersionUpgrade { get; set; }
        public bool EnableHotelSearchLog { get; set; }
        public bool UseAWSForImageUpload { get; set; }
        public bool EnableExternalAdmin { get; set; }
        public bool EnableExternalAdminPrevent { get; set; }
        public bool MultiLoginEnabled { get; set; }
        /// <summary>
        /// This is the only switch that starts as true, so leaving it unset keeps it on.
        /// </summary>
        public bool IsQuadaNia { get; set; } = true;
        /// <summary>
        /// From here most strings start as empty rather than null, so they are never null unless
        /// something assigns null. Several of them, such as EnableWebApi and EnableSearchLog, carry
        /// on/off settings as text instead of bool, so each reader parses them; the class does no
        /// conversion.
        /// </summary>
        public string IATALICENSED { get; set; } = string.Empty;
        public string EnableWebApi { get; set; } = string.Empty;
        public string EnableFlyDubaiAPI { get; set; } = string.Empty;
        public string Sports365Live { get; set; } = string.Empty;
        public string EnableWebServiceLog { get; set; } = string.Empty;
        public string EnableSearchLog { get; set; } = string.Empty;
        public string AWSBucketName { get; set; } = string.Empty;
        public string AWSS3Url { get; set; } = string.Empty;
        public string AWSAccessKey { get; set; } = string.Empty;
        public string AWSSecretKey { get; set; } = string.Empty;
        public string AWSRegionEndPoint { get; set; } = string.Empty;
        public string WebClientUrl { get; set; } = string.Empty;
        public string WebClientPaymentUrl { get; set; } = string.Empty;
        public string WebApiUrl { get; set; } = string.Empty;
        public string B2CSiteUrl { get; set; } = string.Empty;
        public string B2CServerUrl { get; set; } = string.Empty;
        public string B2BSiteUrl { get; set; } = string.Empty;
        public string CmsImagePath { get; set; } = string.Empty;
        public string SiteAddress { get; set; } = string.Empty;
        public string ExternalAdminLoginUrl { get; set; } = string.Empty;
        public string OfflineDealImagePhysicalPath { get; set; } = string.Empty;
        public string TraacsPushUrl { get; set; } = string.Empty;
        public string TraacsPushRefundUrl { get; set; } = string.Empty;
        public string ProjectName { get; set; } = string.Empty;
        public string ImgName { get; set; } = string.Empty;
        public string MailTemplatePath { get; set; } = string.Empty;
        public string TRAVELAGENT { get; set; } = string.Empty;
        public string HOMECOUNTRYCODE { get; set; } = string.Empty;
        /// <summary>
        /// CacheTimeOut has no initializer, so it is 0 unless set. CommissionCacheTimeOut starts at
        /// 14 instead. Neither property fixes a unit.
        /// </summary>
        public int CacheTimeOut { get; set; }
        public string BookingIdtag { get; set; } = string.Empty;
        public string SupportEmail { get; set; } = string.Empty;
        public string UseDefaultMailTemplate { get; set; } = string.Empty;
        public string SmsSubject { get; set; } = string.Empty;
        /// <summary>
        /// This follows .NET custom format rules, where dd is the day, MM the month and yyyy a
        /// four-digit year.
        /// </summary>
        public string DateFormat { get; set; } = "dd/MM/yyyy";
        public string DateFormatWithTime { get; set; } = string.Empty;
        /// <summary>
        /// Case matters here: in .NET format strings mm means minutes and yy a two-digit year, so
        /// this pattern cannot stand in for DateFormat in .NET formatting calls.
        /// </summary>
        public string DateFormatForScripts { get; set; } = "dd/mm/yy";
        public string DateConversionFormat { get; set; } = string.Empty;
        /// <summary>
        /// The default is a Windows time zone ID, not an IANA name.
        /// </summary>
        public string HomeTimeZone { get; set; } = "Arabian Standard Time";
        /// <summary>
        /// OffsetFromServerTime and ThreadTimeOut hold numbers as text, so callers must parse them.
        /// Nothing here checks that the text is numeric.
        /// </summary>
        public string OffsetFromServerTime { get; set; } = "-150";
        public string ThreadTimeOut { get; set; } = "250";
        public int CommissionCacheTimeOut { get; set; } = 14;
        public string IsCancellationPolicyCommon { get; set; } = string.Empty;
        public string ManageCancellationPolicyDate { get; set; } = string.Empty;
        public string HideVoucherFareAndPolicy { get; set; } = string.Empty;
        public string AllowedAPIs { get; set; } = string.Empty;
        public string EnableSuperBBForOneWay { get; set; } = string.Empty;
        public bool FareQuoteSuperBB { get; set; }
        public string BookBeforePayment { get; set; } = string.Empty;
    }
}
