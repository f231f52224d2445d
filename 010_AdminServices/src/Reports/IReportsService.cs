/*
 * Contract for business reports. Each report takes its own request DTO, and most return the shared
 * TransactionReportResultDTO. Airline and top-client reports return typed row lists instead.
 * Several lookup methods supply the values that report filters are built from.
 */
using Admin.DTO;

namespace Admin.Services.Reports;

public interface IReportsService
{
    /// <summary>
    /// Transaction report, daily sales register and sales report all return the shared result shape
    /// and take only their request DTO.
    /// </summary>
    Task<TransactionReportResultDTO> GetTransactionReport(TransactionReportRequestDTO req);
    Task<TransactionReportResultDTO> GetDailySalesRegister(DailySalesRegisterRequestDTO req);
    Task<TransactionReportResultDTO> GetSalesReport(SalesReportRequestDTO req);
    /// <summary>
    /// The airline and top-clients reports return typed row lists, not the shared result type.
    /// </summary>
    Task<List<AirlineReportRowDTO>> GetAirlineReport(AirlineReportRequestDTO req);
    Task<List<TopClientsReportRowDTO>> GetTopClientsReport(TopClientsReportRequestDTO req);
    /// <summary>
    /// The look-to-book report takes only its request DTO; the meta look-to-book report further
    /// down also takes the user id.
    /// </summary>
    Task<TransactionReportResultDTO> GetLookToBookReport(LookToBookReportRequestDTO req);
    /// <summary>
    /// General report lookups are scoped by the user's optional branch id.
    /// </summary>
    Task<ReportLookupsDTO> GetLookups(int? userBranchId);
    /// <summary>
    /// Sales report lookups are scoped by an optional company id instead of a branch id.
    /// </summary>
    Task<SalesReportLookupsDTO> GetSalesReportLookups(int? userCompanyId);
    /// <summary>
    /// API types are listed per transaction type, in the same ApiOptionDTO shape that payment
    /// gateway settings use.
    /// </summary>
    Task<List<ApiOptionDTO>> GetApiTypes(int transactionTypeId);
    /// <summary>
    /// Branch units are listed for one company id.
    /// </summary>
    Task<List<BranchUnitOptionDTO>> GetBranchUnitsForCompany(int companyId);
    /// <summary>
    /// The reports from billing down to schedule change take only their request DTO and return the
    /// shared result type.
    /// </summary>
    Task<TransactionReportResultDTO> GetBillingReport(BillingReportRequestDTO req);
    Task<TransactionReportResultDTO> GetCustomerInvoiceReport(CustomerInvoiceReportRequestDTO req);
    Task<TransactionReportResultDTO> GetPaymentGatewayCommissionReport(PaymentGatewayCommissionRequestDTO req);
    Task<TransactionReportResultDTO> GetDailyTransactionReport(DailyTransactionReportRequestDTO req);
    Task<TransactionReportResultDTO> GetAccountSummaryReport(AccountSummaryReportRequestDTO req);
    Task<TransactionReportResultDTO> GetCancelRefundReport(CancelRefundReportRequestDTO req);
    Task<TransactionReportResultDTO> GetPassengerSalesReport(PassengerSalesReportRequestDTO req);
    /// <summary>
    /// The staff report has the same shape as its neighbours: a request DTO in and the shared
    /// result type out.
    /// </summary>
    Task<TransactionReportResultDTO> GetStaffReport(StaffReportRequestDTO req);
    Task<TransactionReportResultDTO> GetBookingCountReport(BookingCountReportRequestDTO req);
    Task<TransactionReportResultDTO> GetSupplierReport(SupplierReportRequestDTO req);
    Task<TransactionReportResultDTO> GetProductivityHotelReport(ProductivityHotelReportRequestDTO req);
    Task<TransactionReportResultDTO> GetTopSellingReport(TopSellingReportRequestDTO req);
    Task<TransactionReportResultDTO> GetTopDetailsReport(TopDetailsReportRequestDTO req);
    Task<TransactionReportResultDTO> GetGeographicalReport(GeographicalReportRequestDTO req);
    Task<TransactionReportResultDTO> GetCouponUsageReport(CouponUsageReportRequestDTO req);
    Task<TransactionReportResultDTO> GetRedeemPointReport(RedeemPointReportRequestDTO req);
    Task<TransactionReportResultDTO> GetTargetIncentiveReport(TargetIncentiveReportRequestDTO req);
    /// <summary>
    /// The login, login lock and log view reports follow the same request-in, shared-result-out
    /// pattern.
    /// </summary>
    Task<TransactionReportResultDTO> GetLoginReport(LoginReportRequestDTO req);
    Task<TransactionReportResultDTO> GetLoginLockReport(LoginLockReportRequestDTO req);
    Task<TransactionReportResultDTO> GetLogViewReport(LogViewReportRequestDTO req);
    Task<TransactionReportResultDTO> GetSearchReport(SearchReportRequestDTO req);
    Task<TransactionReportResultDTO> GetTrackUrlReport(TrackUrlReportRequestDTO req);
    Task<TransactionReportResultDTO> GetScheduleChangeReport(ScheduleChangeReportRequestDTO req);
    /// <summary>
    /// From here to the end of the contract, every report also takes the current user id along with
    /// its request DTO.
    /// </summary>
    Task<TransactionReportResultDTO> GetSegmentCountReport(SegmentCountReportRequestDTO req, long currentUserId);
    Task<TransactionReportResultDTO> GetCargoReport(CargoReportRequestDTO req, long currentUserId);
    Task<TransactionReportResultDTO> GetSpaReport(SpaReportRequestDTO req, long currentUserId);
    Task<TransactionReportResultDTO> GetOfflineMeetReport(OfflineMeetReportRequestDTO req, long currentUserId);
    Task<TransactionReportResultDTO> GetBaggageInsuranceReport(BaggageInsuranceReportRequestDTO req, long currentUserId);
    /// <summary>
    /// The email and WhatsApp status reports use the same signature pattern as the other
    /// user-scoped reports.
    /// </summary>
    Task<TransactionReportResultDTO> GetEmailReport(EmailReportRequestDTO req, long currentUserId);
    Task<TransactionReportResultDTO> GetWhatsAppStatusReport(WhatsAppStatusReportRequestDTO req, long currentUserId);
    Task<TransactionReportResultDTO> GetTraacsReport(TraacsReportRequestDTO req, long currentUserId);
    Task<TransactionReportResultDTO> GetIBMWatsonReport(IBMWatsonReportRequestDTO req, long currentUserId);
    /// <summary>
    /// Unlike every other report here, this one is synchronous and returns the result directly
    /// rather than a Task.
    /// </summary>
    TransactionReportResultDTO GetMetaLookToBookReport(MetaLookToBookReportRequestDTO req, long currentUserId);
    Task<TransactionReportResultDTO> GetAPIQueryTrackReport(APIQueryTrackReportRequestDTO req, long currentUserId);
    /// <summary>
    /// The package bookings and inventory package manifest reports close the list, also scoped by
    /// the current user id.
    /// </summary>
    Task<TransactionReportResultDTO> GetPackageBookingsReport(PackageBookingsReportRequestDTO req, long currentUserId);
    Task<TransactionReportResultDTO> GetInventoryPackageManifestReport(InventoryPackageManifestRequestDTO req, long currentUserId);
}
