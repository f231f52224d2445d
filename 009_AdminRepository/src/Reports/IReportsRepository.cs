/*
 * Contract for every admin report, grouped into transaction, login, management and package
 * sections. Each method takes its own request DTO and returns the rows of one report. Most reports
 * return rows as string-keyed dictionaries of nullable objects, so their columns are not fixed in
 * C# and callers read values by key. Only the airline and top-clients reports return typed row
 * DTOs.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Admin.DTO;

namespace Admin.Repository.Reports;

public interface IReportsRepository
{
    // Transaction
    Task<List<Dictionary<string, object?>>> GetTransactionReport(TransactionReportRequestDTO req);
    /// <summary>
    /// Dictionary rows give every untyped report the same return shape, so one generic table or
    /// export can display any of them.
    /// </summary>
    Task<List<Dictionary<string, object?>>> GetDailySalesRegister(DailySalesRegisterRequestDTO req);
    Task<List<Dictionary<string, object?>>> GetSalesReport(SalesReportRequestDTO req);
    /// <summary>
    /// This report is typed, so rows arrive as AirlineReportRowDTO. A new column needs a DTO
    /// change, not just a new dictionary key.
    /// </summary>
    Task<List<AirlineReportRowDTO>> GetAirlineReport(AirlineReportRequestDTO req);
    /// <summary>
    /// Also typed, returning rows as TopClientsReportRowDTO.
    /// </summary>
    Task<List<TopClientsReportRowDTO>> GetTopClientsReport(TopClientsReportRequestDTO req);
    Task<List<Dictionary<string, object?>>> GetLookToBookReport(LookToBookReportRequestDTO req);
    Task<List<Dictionary<string, object?>>> GetBillingReport(BillingReportRequestDTO req);
    Task<List<Dictionary<string, object?>>> GetCustomerInvoiceReport(CustomerInvoiceReportRequestDTO req);
    Task<List<Dictionary<string, object?>>> GetPaymentGatewayCommissionReport(PaymentGatewayCommissionRequestDTO req);
    Task<List<Dictionary<string, object?>>> GetDailyTransactionReport(DailyTransactionReportRequestDTO req);
    Task<List<Dictionary<string, object?>>> GetAccountSummaryReport(AccountSummaryReportRequestDTO req);
    Task<List<Dictionary<string, object?>>> GetCancelRefundReport(CancelRefundReportRequestDTO req);
    Task<List<Dictionary<string, object?>>> GetPassengerSalesReport(PassengerSalesReportRequestDTO req);
    Task<List<Dictionary<string, object?>>> GetStaffReport(StaffReportRequestDTO req);
    Task<List<Dictionary<string, object?>>> GetBookingCountReport(BookingCountReportRequestDTO req);
    Task<List<Dictionary<string, object?>>> GetSupplierReport(SupplierReportRequestDTO req);
    Task<List<Dictionary<string, object?>>> GetProductivityHotelReport(ProductivityHotelReportRequestDTO req);
    Task<List<Dictionary<string, object?>>> GetTopSellingReport(TopSellingReportRequestDTO req);
    Task<List<Dictionary<string, object?>>> GetTopDetailsReport(TopDetailsReportRequestDTO req);
    Task<List<Dictionary<string, object?>>> GetGeographicalReport(GeographicalReportRequestDTO req);
    Task<List<Dictionary<string, object?>>> GetCouponUsageReport(CouponUsageReportRequestDTO req);
    Task<List<Dictionary<string, object?>>> GetRedeemPointReport(RedeemPointReportRequestDTO req);
    Task<List<Dictionary<string, object?>>> GetTargetIncentiveReport(TargetIncentiveReportRequestDTO req);

    // Login
    Task<List<Dictionary<string, object?>>> GetLoginReport(LoginReportRequestDTO req);
    /// <summary>
    /// Login-section reports also cover login locks, log views, searches, URL tracking and schedule
    /// changes, all in dictionary rows.
    /// </summary>
    Task<List<Dictionary<string, object?>>> GetLoginLockReport(LoginLockReportRequestDTO req);
    Task<List<Dictionary<string, object?>>> GetLogViewReport(LogViewReportRequestDTO req);
    Task<List<Dictionary<string, object?>>> GetSearchReport(SearchReportRequestDTO req);
    Task<List<Dictionary<string, object?>>> GetTrackUrlReport(TrackUrlReportRequestDTO req);
    Task<List<Dictionary<string, object?>>> GetScheduleChangeReport(ScheduleChangeReportRequestDTO req);

    // Management
    Task<List<Dictionary<string, object?>>> GetSegmentCountReport(SegmentCountReportRequestDTO req);
    /// <summary>
    /// Management-section reports each have their own request DTO and all return dictionary rows.
    /// </summary>
    Task<List<Dictionary<string, object?>>> GetCargoReport(CargoReportRequestDTO req);
    Task<List<Dictionary<string, object?>>> GetSpaReport(SpaReportRequestDTO req);
    Task<List<Dictionary<string, object?>>> GetOfflineMeetReport(OfflineMeetReportRequestDTO req);
    Task<List<Dictionary<string, object?>>> GetBaggageInsuranceReport(BaggageInsuranceReportRequestDTO req);
    Task<List<Dictionary<string, object?>>> GetEmailReport(EmailReportRequestDTO req);
    Task<List<Dictionary<string, object?>>> GetWhatsAppStatusReport(WhatsAppStatusReportRequestDTO req);
    Task<List<Dictionary<string, object?>>> GetTraacsReport(TraacsReportRequestDTO req);
    Task<List<Dictionary<string, object?>>> GetIBMWatsonReport(IBMWatsonReportRequestDTO req);
    Task<List<Dictionary<string, object?>>> GetAPIQueryTrackReport(APIQueryTrackReportRequestDTO req);

    // Package
    Task<List<Dictionary<string, object?>>> GetPackageBookingsReport(PackageBookingsReportRequestDTO req);
    /// <summary>
    /// The inventory manifest request type lacks the ReportRequestDTO suffix that the other request
    /// types use.
    /// </summary>
    Task<List<Dictionary<string, object?>>> GetInventoryPackageManifestReport(InventoryPackageManifestRequestDTO req);
}
