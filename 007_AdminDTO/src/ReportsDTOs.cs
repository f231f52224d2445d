/*
 * Holds the shapes of the back-office reports: one request per report, carrying the filters its
 * procedure reads (dates, branch, agency, API, property type and the report's own switches), the
 * shared result that most reports return as column-keyed rows with optional column totals, and the
 * two typed row shapes that the airline and top-clients reports map by column name (destination and
 * airline, or agency, with the bookings and their total). Integer filters are plain ints that read 0
 * when unset; the repository decides which of them become -1.
 */
namespace Admin.DTO
{
    /// <summary>
    /// Rows keep the procedure's columns in order, Columns lists the first row's keys and Totals
    /// holds the summed columns. All three start empty, so a report with no rows still serialises
    /// as empty lists rather than nulls.
    /// </summary>
    public class TransactionReportResultDTO
    {
        /// <summary>
        /// Each row maps a column name to its value, and the value type is object? so that a
        /// database null stays null; readers must cast each value to suit its own column.
        /// </summary>
        public List<Dictionary<string, object?>> Rows { get; set; } = new();
        /// <summary>
        /// A report that returns no rows has no first row, so this list stays empty.
        /// </summary>
        public List<string> Columns { get; set; } = new();
        /// <summary>
        /// The values are decimals keyed by column name, and a column with no total has no entry
        /// here, so a reader should check for the key before reading it.
        /// </summary>
        public Dictionary<string, decimal> Totals { get; set; } = new();
    }

    /// <summary>
    /// Row of the airline report, filled by Dapper from the columns of Ralvabex_GeograpicalReport
    /// whose names match a property.
    /// </summary>
    public class AirlineReportRowDTO
    {
        public string? Destination { get; set; }
        public string? AirlineCode { get; set; }
        /// <summary>
        /// Dapper fills a property only when a column of the same name exists, so Bookings reads 0
        /// and Total reads 0 when the procedure returns no such column.
        /// </summary>
        public int Bookings { get; set; }
        public decimal Total { get; set; }
    }

    /// <summary>
    /// Row of the top-clients report, filled by Dapper from the columns of Ralvabex_Top10Clients
    /// whose names match a property.
    /// </summary>
    public class TopClientsReportRowDTO
    {
        public int AgencyId { get; set; }
        public string? AgencyName { get; set; }
        /// <summary>
        /// As with the airline rows, any property whose column is absent keeps its default: 0 for
        /// the numbers and null for AgencyName.
        /// </summary>
        public int Bookings { get; set; }
        public decimal Total { get; set; }
    }

    /// <summary>
    /// FromDate and ToDate are non-nullable DateTime values, so a request that omits them carries
    /// DateTime.MinValue rather than null.
    /// </summary>
    public class TransactionReportRequestDTO
    {
        public DateTime FromDate { get; set; }
        public DateTime ToDate { get; set; }
        public int PaymentMode { get; set; }
        /// <summary>
        /// AgencyList is free text rather than an id. When it is not set it is null, not an empty
        /// string.
        /// </summary>
        public string? AgencyList { get; set; }
        public int ApiId { get; set; }
        public int IATABranchId { get; set; }
        public int PropertyType { get; set; }
    }

    /// <summary>
    /// The daily sales register takes the transaction report's filters plus TransactionStatus and a
    /// BookedBy text filter, but it has no PaymentMode.
    /// </summary>
    public class DailySalesRegisterRequestDTO
    {
        public DateTime FromDate { get; set; }
        public DateTime ToDate { get; set; }
        public int TransactionStatus { get; set; }
        public string? BookedBy { get; set; }
        public string? AgencyList { get; set; }
        public int ApiId { get; set; }
        public int IATABranchId { get; set; }
        public int PropertyType { get; set; }
    }

    /// <summary>
    /// PassengerSalesReportRequestDTO derives from this class, so any property added, removed or
    /// renamed here changes both requests.
    /// </summary>
    public class SalesReportRequestDTO
    {
        public DateTime FromDate { get; set; }
        public DateTime ToDate { get; set; }
        public int TransactionStatus { get; set; }
        public string? AgencyList { get; set; }
        public int ApiId { get; set; }
        public int IATABranchId { get; set; }
        public int PropertyType { get; set; }
        public int UserType { get; set; }
        public string? UserName { get; set; }
        public int MetaTypeId { get; set; }
        /// <summary>
        /// CountryId is a nullable string, unlike the int ids around it, so an unset value is null
        /// rather than 0.
        /// </summary>
        public string? CountryId { get; set; }
        public string? TransactionIdStatus { get; set; }
        public string? Airline { get; set; }
        public string? SourceInfo { get; set; }
        public string? InsuranceSearchType { get; set; }
        /// <summary>
        /// IsBehalf and DisplayManulaTicketSeperately are bools, so a request that leaves them out
        /// turns both switches off.
        /// </summary>
        public bool IsBehalf { get; set; }
        public int SalesGroupId { get; set; }
        public int PccHapId { get; set; }
        public bool DisplayManulaTicketSeperately { get; set; }
        public string? Source { get; set; }
        public string? Destination { get; set; }
    }

    /// <summary>
    /// The passenger sales report takes the same filters as the sales report.
    /// </summary>
    public class PassengerSalesReportRequestDTO : SalesReportRequestDTO
    {
    }

    /// <summary>
    /// This request has only a date range and one API filter.
    /// </summary>
    public class AirlineReportRequestDTO
    {
        public DateTime FromDate { get; set; }
        public DateTime ToDate { get; set; }
        public int ApiId { get; set; }
    }

    /// <summary>
    /// Beside the API filter this request adds TransactionTypeId, an int that reads 0 when unset.
    /// </summary>
    public class TopClientsReportRequestDTO
    {
        public DateTime FromDate { get; set; }
        public DateTime ToDate { get; set; }
        public int ApiId { get; set; }
        public int TransactionTypeId { get; set; }
    }

    /// <summary>
    /// ReportType is text, and any value passes through this type unchecked.
    /// </summary>
    public class LookToBookReportRequestDTO
    {
        public DateTime FromDate { get; set; }
        public DateTime ToDate { get; set; }
        public string? ReportType { get; set; }
        public int AgencyId { get; set; }
        public string? UserName { get; set; }
        public int ApiId { get; set; }
        public int TransactionTypeId { get; set; }
        public int IATABranchId { get; set; }
    }

    /// <summary>
    /// This request takes one SearchDate rather than a From/To range, and that date reads
    /// DateTime.MinValue when it is not sent.
    /// </summary>
    public class BillingReportRequestDTO
    {
        public DateTime SearchDate { get; set; }
        public int AgencyId { get; set; }
        public int PropertyType { get; set; }
        public int ApiId { get; set; }
        public int IATABranchId { get; set; }
    }

    /// <summary>
    /// This request filters by a single AgencyId rather than an AgencyList string, unlike the
    /// transaction and sales requests.
    /// </summary>
    public class CustomerInvoiceReportRequestDTO
    {
        public DateTime FromDate { get; set; }
        public DateTime ToDate { get; set; }
        public int TransactionStatus { get; set; }
        public int AgencyId { get; set; }
        public int IATABranchId { get; set; }
        public int PropertyType { get; set; }
    }

    /// <summary>
    /// Of the two gateway requests, this one alone adds an agency list and a branch filter to the
    /// gateway and property type filters.
    /// </summary>
    public class PaymentGatewayCommissionRequestDTO
    {
        public DateTime FromDate { get; set; }
        public DateTime ToDate { get; set; }
        public int PropertyType { get; set; }
        public int PaymentGatewayId { get; set; }
        public string? AgencyList { get; set; }
        public int IATABranchId { get; set; }
    }

    /// <summary>
    /// Its filters are a subset of the gateway commission request: the same dates, PropertyType and
    /// PaymentGatewayId, with no agency or branch.
    /// </summary>
    public class DailyTransactionReportRequestDTO
    {
        public DateTime FromDate { get; set; }
        public DateTime ToDate { get; set; }
        public int PropertyType { get; set; }
        public int PaymentGatewayId { get; set; }
    }

    public class AccountSummaryReportRequestDTO
    {
        public DateTime FromDate { get; set; }
        public DateTime ToDate { get; set; }
        /// <summary>
        /// BranchUnitId is a long, while the other ids here are ints; both read 0 when unset.
        /// </summary>
        public long BranchUnitId { get; set; }
        public int IATABranchId { get; set; }
        public int AgencyId { get; set; }
    }

    /// <summary>
    /// Every filter apart from the dates is an int here, so each one that is left out reads 0.
    /// </summary>
    public class CancelRefundReportRequestDTO
    {
        public DateTime FromDate { get; set; }
        public DateTime ToDate { get; set; }
        public int ApiId { get; set; }
        public int AgencyId { get; set; }
        public int TransactionStatus { get; set; }
        public int PropertyType { get; set; }
        public int IATABranchId { get; set; }
    }

    /// <summary>
    /// IATABranchId is not sent to the procedure; the controller's date defaults read and fill it.
    /// </summary>
    public class StaffReportRequestDTO
    {
        public DateTime FromDate { get; set; }
        public DateTime ToDate { get; set; }
        /// <summary>
        /// The procedure receives AgencyId, UserName, PropertyType, ApiId and TransactionStatus;
        /// UserName is null when it is not given.
        /// </summary>
        public int AgencyId { get; set; }
        public string? UserName { get; set; }
        public int PropertyType { get; set; }
        public int ApiId { get; set; }
        public int TransactionStatus { get; set; }
        public int IATABranchId { get; set; }
    }

    /// <summary>
    /// It has the same filter set as the segment count request: dates, agency, API, branch and
    /// property type.
    /// </summary>
    public class BookingCountReportRequestDTO
    {
        public DateTime FromDate { get; set; }
        public DateTime ToDate { get; set; }
        public int AgencyId { get; set; }
        public int ApiId { get; set; }
        public int IATABranchId { get; set; }
        public int PropertyType { get; set; }
    }

    /// <summary>
    /// This request filters only by property type and API.
    /// </summary>
    public class SupplierReportRequestDTO
    {
        public DateTime FromDate { get; set; }
        public DateTime ToDate { get; set; }
        public int PropertyType { get; set; }
        public int ApiId { get; set; }
    }

    /// <summary>
    /// This request has no PropertyType, unlike the other agency/API/branch requests.
    /// </summary>
    public class ProductivityHotelReportRequestDTO
    {
        public DateTime FromDate { get; set; }
        public DateTime ToDate { get; set; }
        public int AgencyId { get; set; }
        public int ApiId { get; set; }
        public int IATABranchId { get; set; }
    }

    /// <summary>
    /// IATABranchId is not sent to the procedure; the controller fills it from the current user.
    /// </summary>
    public class TopSellingReportRequestDTO
    {
        public DateTime FromDate { get; set; }
        public DateTime ToDate { get; set; }
        /// <summary>
        /// Ranking is an int, so an unset value reaches the service as 0.
        /// </summary>
        public int Ranking { get; set; }
        public string? UserId { get; set; }
        public int AgencyId { get; set; }
        public int ApiId { get; set; }
        public int PropertyType { get; set; }
        /// <summary>
        /// Airlines and GroupBy are free text, passed on as given or as null.
        /// </summary>
        public string? Airlines { get; set; }
        public string? GroupBy { get; set; }
        public int IATABranchId { get; set; }
    }

    /// <summary>
    /// TopType is set by the endpoint: 1 for top customers, 2 for top vendors.
    /// </summary>
    public class TopDetailsReportRequestDTO
    {
        public DateTime FromDate { get; set; }
        public DateTime ToDate { get; set; }
        /// <summary>
        /// Any TopType other than 1 or 2 is not checked by this type.
        /// </summary>
        public int TopType { get; set; }
        public int PropertyType { get; set; }
    }

    /// <summary>
    /// This request has the same three fields as the airline report request: the dates and ApiId.
    /// </summary>
    public class GeographicalReportRequestDTO
    {
        public DateTime FromDate { get; set; }
        public DateTime ToDate { get; set; }
        public int ApiId { get; set; }
    }

    public class CouponUsageReportRequestDTO
    {
        public DateTime FromDate { get; set; }
        public DateTime ToDate { get; set; }
        /// <summary>
        /// SummaryMode is an int switch that reads 0 when unset; CouponCode is nullable text.
        /// </summary>
        public int SummaryMode { get; set; }
        public string? CouponCode { get; set; }
        public int AgencyId { get; set; }
        public int IATABranchId { get; set; }
    }

    /// <summary>
    /// Besides the dates, the only filter is a nullable user name.
    /// </summary>
    public class RedeemPointReportRequestDTO
    {
        public DateTime FromDate { get; set; }
        public DateTime ToDate { get; set; }
        public string? UserName { get; set; }
    }

    public class TargetIncentiveReportRequestDTO
    {
        public int AgencyId { get; set; }
        public string? UserId { get; set; }
        /// <summary>
        /// Month is plain text with no date type, so this class enforces no format; it is the only
        /// request here with no date range.
        /// </summary>
        public string? Month { get; set; }
    }

    public class LoginReportRequestDTO
    {
        public DateTime FromDate { get; set; }
        public DateTime ToDate { get; set; }
        public string? UserName { get; set; }
        public string? IpAddress { get; set; }
        /// <summary>
        /// Flag is an int that reads 0 when it is omitted.
        /// </summary>
        public int Flag { get; set; }
        public int AgencyId { get; set; }
    }

    public class LoginLockReportRequestDTO
    {
        /// <summary>
        /// The only field is a user name, which stays null when the request leaves it out.
        /// </summary>
        public string? UserName { get; set; }
    }

    /// <summary>
    /// ReferenceNumber is the one text filter beside the usual int filters.
    /// </summary>
    public class LogViewReportRequestDTO
    {
        public DateTime FromDate { get; set; }
        public DateTime ToDate { get; set; }
        public int IATABranchId { get; set; }
        public int PropertyType { get; set; }
        public int AgencyId { get; set; }
        public int ApiId { get; set; }
        public int TransactionStatus { get; set; }
        public string? ReferenceNumber { get; set; }
    }

    /// <summary>
    /// StartPoint and PreferredAirlines are nullable strings and PropertyType is the only numeric
    /// filter.
    /// </summary>
    public class SearchReportRequestDTO
    {
        public DateTime FromDate { get; set; }
        public DateTime ToDate { get; set; }
        public string? StartPoint { get; set; }
        public string? PreferredAirlines { get; set; }
        public int PropertyType { get; set; }
    }

    public class TrackUrlReportRequestDTO
    {
        public DateTime FromDate { get; set; }
        public DateTime ToDate { get; set; }
        public string? UserName { get; set; }
        public string? IpAddress { get; set; }
        /// <summary>
        /// OrderBy is free text, and IsDescending reads false when it is not sent.
        /// </summary>
        public string? OrderBy { get; set; }
        public bool IsDescending { get; set; }
    }

    /// <summary>
    /// IATABranchId is not sent to the procedure; the controller fills it from the current user.
    /// </summary>
    public class ScheduleChangeReportRequestDTO
    {
        public DateTime FromDate { get; set; }
        public DateTime ToDate { get; set; }
        public int AgencyId { get; set; }
        public int PropertyType { get; set; }
        public int ApiId { get; set; }
        /// <summary>
        /// SupplierPnr is the only text filter, and it is null when it is omitted.
        /// </summary>
        public string? SupplierPnr { get; set; }
        public int IATABranchId { get; set; }
    }

    /// <summary>
    /// The filters match the booking count request, though the properties are declared in a
    /// different order.
    /// </summary>
    public class SegmentCountReportRequestDTO
    {
        public DateTime FromDate { get; set; }
        public DateTime ToDate { get; set; }
        public int AgencyId { get; set; }
        public int PropertyType { get; set; }
        public int ApiId { get; set; }
        public int IATABranchId { get; set; }
    }

    /// <summary>
    /// The cargo, spa, offline-meet and baggage-insurance requests share this two-date shape but
    /// are separate types, so each can gain filters on its own.
    /// </summary>
    public class CargoReportRequestDTO
    {
        public DateTime FromDate { get; set; }
        public DateTime ToDate { get; set; }
    }

    public class SpaReportRequestDTO
    {
        public DateTime FromDate { get; set; }
        public DateTime ToDate { get; set; }
    }

    public class OfflineMeetReportRequestDTO
    {
        public DateTime FromDate { get; set; }
        public DateTime ToDate { get; set; }
    }

    public class BaggageInsuranceReportRequestDTO
    {
        public DateTime FromDate { get; set; }
        public DateTime ToDate { get; set; }
    }

    public class EmailReportRequestDTO
    {
        public DateTime FromDate { get; set; }
        public DateTime ToDate { get; set; }
        /// <summary>
        /// TransactionReference is a long, while Status is an int; both read 0 when unset.
        /// </summary>
        public int Status { get; set; }
        public long TransactionReference { get; set; }
    }

    public class WhatsAppStatusReportRequestDTO
    {
        public DateTime FromDate { get; set; }
        public DateTime ToDate { get; set; }
        /// <summary>
        /// The WhatsApp request declares the same filters as the email request with the last two
        /// swapped, so code that relies on property order will see them differ.
        /// </summary>
        public long TransactionReference { get; set; }
        public int Status { get; set; }
    }

    public class TraacsReportRequestDTO
    {
        public DateTime FromDate { get; set; }
        public DateTime ToDate { get; set; }
        /// <summary>
        /// Like the top-selling request, this one carries Ranking and GroupBy, and adds a
        /// ReferenceNumber and a Status.
        /// </summary>
        public int Ranking { get; set; }
        public string? GroupBy { get; set; }
        public int PropertyType { get; set; }
        public string? ReferenceNumber { get; set; }
        public int Status { get; set; }
    }

    public class IBMWatsonReportRequestDTO
    {
        public DateTime FromDate { get; set; }
        public DateTime ToDate { get; set; }
        public int PropertyType { get; set; }
        /// <summary>
        /// All four switches are bools, so a request that sends none of them has every switch off.
        /// </summary>
        public bool IsBooked { get; set; }
        public bool IsDropOff { get; set; }
        public bool IsRegistered { get; set; }
        public bool IsGuest { get; set; }
    }

    /// <summary>
    /// The meta look-to-book report reads no filter yet: its service answers with a fixed notice
    /// row.
    /// </summary>
    public class MetaLookToBookReportRequestDTO
    {
    }

    /// <summary>
    /// It has the same fields as the look-to-book request except that PropertyType takes the place
    /// of TransactionTypeId.
    /// </summary>
    public class APIQueryTrackReportRequestDTO
    {
        public DateTime FromDate { get; set; }
        public DateTime ToDate { get; set; }
        public string? ReportType { get; set; }
        public int AgencyId { get; set; }
        public string? UserName { get; set; }
        public int ApiId { get; set; }
        public int PropertyType { get; set; }
        public int IATABranchId { get; set; }
    }

    public class PackageBookingsReportRequestDTO
    {
        public DateTime FromDate { get; set; }
        public DateTime ToDate { get; set; }
        public int IATABranchId { get; set; }
        public int AgencyId { get; set; }
        /// <summary>
        /// SupplierManagementId and PackageId are longs that read 0 when unset.
        /// </summary>
        public long SupplierManagementId { get; set; }
        public string? ReferenceNumber { get; set; }
        public long PackageId { get; set; }
    }

    /// <summary>
    /// Variant picks the procedure: 2 package manifest, 3 inventory stock, 4 all-contracts stock,
    /// anything else the supplier manifest of PropertyType.
    /// </summary>
    public class InventoryPackageManifestRequestDTO
    {
        /// <summary>
        /// An unset Variant reads 0 and so falls to the supplier manifest branch; for example,
        /// Variant 3 selects the inventory stock procedure instead.
        /// </summary>
        public int Variant { get; set; }
        public DateTime FromDate { get; set; }
        public DateTime ToDate { get; set; }
        public int PropertyType { get; set; }
        public int IATABranchId { get; set; }
        public int AgencyId { get; set; }
        public long SupplierManagementId { get; set; }
        public string? TransactionIdStatus { get; set; }
        public string? ReferenceNumber { get; set; }
        public long PackageId { get; set; }
        /// <summary>
        /// SupplierId, ContractInventoryId and DetailId are long ids that read 0 when the request
        /// does not send them.
        /// </summary>
        public long SupplierId { get; set; }
        public long ContractInventoryId { get; set; }
        public long DetailId { get; set; }
    }
}
