/*
 * Runs the back-office reports by turning each request DTO into a set of named parameters and
 * calling one SQL Server stored procedure per report. The procedure name is either fixed or chosen
 * from the request's property type, variant or report type. Every public method follows the same
 * path: create a connection from the injected factory, add parameters with explicit DbTypes, swap
 * placeholder values in for unset filters, run the procedure, then pass the dynamic rows to
 * MaterialiseRows. Two reports instead return typed DTO lists that Dapper maps from column names.
 * No state is shared between calls beyond the factory, and no call order is required.
 */
using Admin.Repository.Connection;
using Admin.DTO;
using Admin.DataTypes.DataKinds;
using Dapper;
using System.Data;

namespace Admin.Repository.Reports;

/// <summary>
/// The only field is set once in the constructor and never changed. One instance can therefore
/// serve overlapping report calls, provided each Create call hands back its own connection.
/// </summary>
public class ReportsRepository : IReportsRepository
{
    /// <summary>
    /// Supplies a fresh connection for every report call. Each method disposes the connection it
    /// was given, and the factory itself is never disposed here.
    /// </summary>
    private readonly IDbConnectionFactory _connectionFactory;

    /// <summary>
    /// There is no null check. A null factory is accepted here and only fails, with a
    /// NullReferenceException, on the first report call that reaches Create.
    /// </summary>
    public ReportsRepository(IDbConnectionFactory conn) => _connectionFactory = conn;

    /// <summary>
    /// Integer filters go through exactly as received, without the zero-to-minus-one mapping many
    /// later reports apply, so an unset ApiId arrives as 0. Only a null AgencyList is replaced, by
    /// an empty string.
    /// </summary>
    public async Task<List<Dictionary<string, object?>>> GetTransactionReport(TransactionReportRequestDTO req)
    {
        // The using declaration disposes the connection when the method returns. By then the rows
        // have already been copied into dictionaries, so nothing returned depends on the open
        // connection.
        using var conn           = _connectionFactory.Create();
        var       p              = new DynamicParameters();
        // With CommandType.StoredProcedure, SqlClient binds parameters by name. The order of the
        // Add calls does not matter, but every name must match a parameter the procedure declares,
        // and renaming one makes the call fail.
        p.Add("@FromDate",      req.FromDate,      DbType.DateTime);
        p.Add("@ToDate",        req.ToDate,        DbType.DateTime);
        // PaymentMode, ApiId, IATABranchId and PropertyType are sent as Int32 values with no
        // placeholder substitution.
        p.Add("@PaymentMode",   req.PaymentMode,   DbType.Int32);
        p.Add("@AgencyList",    req.AgencyList         ?? string.Empty, DbType.String);
        p.Add("@APIId",         req.ApiId,         DbType.Int32);
        p.Add("@IATABranchId",  req.IATABranchId,  DbType.Int32);
        p.Add("@Propertytype",  req.PropertyType,  DbType.Int32);

        // The non-generic QueryAsync yields Dapper's dynamic rows. ToList turns them into a
        // List<object>, which is the shape MaterialiseRows expects before it casts each row to a
        // dictionary.
        var rows = await conn.QueryAsync("SelectTransactionReport", p,
            commandType: CommandType.StoredProcedure);
        return MaterialiseRows(rows.ToList());
    }

    public async Task<List<Dictionary<string, object?>>> GetDailySalesRegister(DailySalesRegisterRequestDTO req)
    {
        using var conn = _connectionFactory.Create();
        var p          = new DynamicParameters();
        p.Add("@FromDate",       req.FromDate,                   DbType.DateTime);
        p.Add("@ToDate",         req.ToDate,                     DbType.DateTime);
        p.Add("@BookingStatus",  req.TransactionStatus,          DbType.Int32);
        // BookedBy falls back to "All" only when it is null; an empty or whitespace string is
        // forwarded unchanged.
        p.Add("@BookedBy",       req.BookedBy           ?? "All", DbType.String);
        p.Add("@AgencyList",     req.AgencyList         ?? string.Empty, DbType.String);
        p.Add("@APIId",          req.ApiId,                      DbType.Int32);
        p.Add("@IATABranchId",   req.IATABranchId,               DbType.Int32);
        p.Add("@APITypeId",      req.PropertyType,               DbType.Int32);

        var rows = await conn.QueryAsync("SelectSalesReportOnSearch", p,
            commandType: CommandType.StoredProcedure);
        return MaterialiseRows(rows.ToList());
    }

    /// <summary>
    /// The procedure is chosen from PropertyType before any connection is created, so an unmatched
    /// type still runs, against SalesReportAllCommon, instead of failing. This parameter list must
    /// stay in step with GetPassengerSalesReport, which sends the same set.
    /// </summary>
    public async Task<List<Dictionary<string, object?>>> GetSalesReport(SalesReportRequestDTO req)
    {
        var sp  = ResolveSalesReportCommonSp(req.PropertyType);
        using var conn = _connectionFactory.Create();
        var p   = new DynamicParameters();

        p.Add("@TransactionStatus",     req.TransactionStatus,     DbType.Int32);
        p.Add("@AgencyList",            req.AgencyList             ?? string.Empty, DbType.String);
        p.Add("@APIId",                 req.ApiId,                 DbType.Int32);
        p.Add("@IATABranchId",          req.IATABranchId,          DbType.Int32);
        p.Add("@StartDate",             req.FromDate,              DbType.DateTime);
        p.Add("@EndDate",               req.ToDate,                DbType.DateTime);
        p.Add("@TypeId",                req.PropertyType,          DbType.Int32);
        p.Add("@UserType",              req.UserType,              DbType.Int32);
        // This uses IsNullOrEmpty, not IsNullOrWhiteSpace. Null or empty becomes "-1", while a
        // name made only of spaces is forwarded as it is.
        p.Add("@UserName",              string.IsNullOrEmpty(req.UserName) ? "-1" : req.UserName, DbType.String);
        p.Add("@MetaTypeId",            req.MetaTypeId,            DbType.Int32);
        // Null CountryId and SourceInfo become "All", while the other nullable strings in this
        // list become empty strings. Each default is chosen per parameter, not uniformly.
        p.Add("@CountryID",             req.CountryId              ?? "All", DbType.String);
        p.Add("@TransactionIdStatus",   req.TransactionIdStatus    ?? string.Empty, DbType.String);
        p.Add("@Airline",               req.Airline                ?? string.Empty, DbType.String);
        p.Add("@SourceInfo",            req.SourceInfo             ?? "All", DbType.String);
        p.Add("@InsuranceSearchType",   req.InsuranceSearchType    ?? string.Empty, DbType.String);
        p.Add("@IsBehalf",              req.IsBehalf,              DbType.Boolean);
        p.Add("@SalesGroup",            req.SalesGroupId,          DbType.Int16);
        // UserType is sent twice: as Int32 in @UserType and narrowed to short for @CustomerType.
        // In the default unchecked context a value above 32767 wraps, so 70000 arrives as 4464.
        p.Add("@CustomerType",          (short)req.UserType,       DbType.Int16);

        // Only Flight and FlightHotel send these four parameters. For every other property type
        // they are left out of the call entirely.
        if (req.PropertyType == (int)EnumProperty.Flight || req.PropertyType == (int)EnumProperty.FlightHotel)
        {
            p.Add("@PccHapId",                     req.PccHapId,                      DbType.Int32);
            p.Add("@DisplayManulaTicketSeperately", req.DisplayManulaTicketSeperately, DbType.Boolean);
            p.Add("@Source",                       req.Source                         ?? string.Empty, DbType.String);
            p.Add("@Destination",                  req.Destination                    ?? string.Empty, DbType.String);
        }

        var rows = await conn.QueryAsync(sp, p, commandType: CommandType.StoredProcedure);
        return MaterialiseRows(rows.ToList());
    }

    /// <summary>
    /// Calls Ralvabex_GeograpicalReport with the same three parameters as GetGeographicalReport, but
    /// maps each row onto AirlineReportRowDTO. Dapper matches columns to properties by name,
    /// ignores columns with no matching property and leaves unmatched properties at their defaults.
    /// </summary>
    public async Task<List<AirlineReportRowDTO>> GetAirlineReport(AirlineReportRequestDTO req)
    {
        using var conn = _connectionFactory.Create();
        var p          = new DynamicParameters();
        p.Add("@FromDate", req.FromDate, DbType.DateTime);
        p.Add("@ToDate",   req.ToDate,   DbType.DateTime);
        // Zero becomes -1, and any other value, negatives included, passes through. ApiId 0 is
        // sent as -1 and ApiId 12 as 12.
        p.Add("@APIId",    req.ApiId == 0 ? -1 : req.ApiId, DbType.Int32);

        var rows = await conn.QueryAsync<AirlineReportRowDTO>("Ralvabex_GeograpicalReport", p,
            commandType: CommandType.StoredProcedure);
        return rows.ToList();
    }

    /// <summary>
    /// The match ignores case, so "query detail" also selects the detail procedure. A null
    /// ReportType, or any other text such as "Query Details", falls to
    /// GetQueryVsProductivityReport.
    /// </summary>
    public async Task<List<Dictionary<string, object?>>> GetLookToBookReport(LookToBookReportRequestDTO req)
    {
        var sp = string.Equals(req.ReportType, "Query Detail", StringComparison.OrdinalIgnoreCase)
            ? "APIQueryTrackingDetailsReportNew"
            : "GetQueryVsProductivityReport";

        using var conn = _connectionFactory.Create();
        var p          = new DynamicParameters();
        p.Add("@FromDate",      req.FromDate,                                  DbType.DateTime);
        p.Add("@ToDate",        req.ToDate,                                    DbType.DateTime);
        // Only a positive AgencyId is sent, as its decimal text; zero or a negative id becomes the
        // string "-1". AgencyId 57 goes out as "57", AgencyId 0 as "-1".
        p.Add("@AgencyList",    req.AgencyId > 0 ? req.AgencyId.ToString() : "-1", DbType.String);
        // Null, empty and whitespace-only names all become "All".
        p.Add("@Username",      string.IsNullOrWhiteSpace(req.UserName) ? "All" : req.UserName, DbType.String);
        p.Add("@APIId",         req.ApiId == 0 ? -1 : req.ApiId,              DbType.Int32);
        // This report fills @TransTypeId from TransactionTypeId, whereas GetAPIQueryTrackReport
        // fills the same parameter from PropertyType.
        p.Add("@TransTypeId",   req.TransactionTypeId,                         DbType.Int32);
        p.Add("@IATABranchId",  req.IATABranchId,                              DbType.Int32);

        var rows = await conn.QueryAsync(sp, p, commandType: CommandType.StoredProcedure);
        return MaterialiseRows(rows.ToList());
    }

    /// <summary>
    /// Returns typed rows mapped by Dapper onto TopClientsReportRowDTO, so this path does not go
    /// through MaterialiseRows.
    /// </summary>
    public async Task<List<TopClientsReportRowDTO>> GetTopClientsReport(TopClientsReportRequestDTO req)
    {
        using var conn = _connectionFactory.Create();
        var p          = new DynamicParameters();
        p.Add("@FromDate",           req.FromDate,                   DbType.DateTime);
        p.Add("@ToDate",             req.ToDate,                     DbType.DateTime);
        p.Add("@APIId",              req.ApiId == 0 ? -1 : req.ApiId, DbType.Int32);
        p.Add("@TransactionTypeID",  req.TransactionTypeId,          DbType.Int32);

        var rows = await conn.QueryAsync<TopClientsReportRowDTO>("Ralvabex_Top10Clients", p,
            commandType: CommandType.StoredProcedure);
        return rows.ToList();
    }

    public async Task<List<Dictionary<string, object?>>> GetBillingReport(BillingReportRequestDTO req)
    {
        using var conn = _connectionFactory.Create();
        var p          = new DynamicParameters();
        p.Add("@SearchDate",   req.SearchDate,                                    DbType.DateTime);
        p.Add("@AgencyList",   req.AgencyId > 0 ? req.AgencyId.ToString() : "-1", DbType.String);
        p.Add("@Username",     "All",                                              DbType.String);
        p.Add("@APITypeID",    req.PropertyType,                                   DbType.Int32);
        p.Add("@APIId",        req.ApiId == 0 ? -1 : req.ApiId,                     DbType.Int32);
        p.Add("@IATABranchId", req.IATABranchId,                                   DbType.Int32);

        var rows = await conn.QueryAsync("SelectBillingHistory", p,
            commandType: CommandType.StoredProcedure);
        return MaterialiseRows(rows.ToList());
    }

    /// <summary>
    /// Only the two dates, TransactionStatus, AgencyId, IATABranchId and PropertyType come from the
    /// request; every other parameter is a constant in this method. Filtering on any of the others
    /// would need a new DTO field in place of its constant.
    /// </summary>
    public async Task<List<Dictionary<string, object?>>> GetCustomerInvoiceReport(CustomerInvoiceReportRequestDTO req)
    {
        using var conn = _connectionFactory.Create();
        var p          = new DynamicParameters();
        // Dapper sends a null value as a database NULL, not as an empty string. That is why these
        // filters differ from @SourceBookingCompany below, which is an empty string.
        p.Add("@ReferenceNumber",          null,                           DbType.String);
        p.Add("@LeadPassenger",            null,                           DbType.String);
        // The dates go out as "yyyy-MM-dd" text, so the time of day is dropped. A FromDate of
        // 18:45 on some day is sent as that day alone, as a string rather than a DateTime.
        p.Add("@FromDate",                 req.FromDate.ToString("yyyy-MM-dd"), DbType.String);
        p.Add("@ToDate",                   req.ToDate.ToString("yyyy-MM-dd"),   DbType.String);
        p.Add("@BookingStatus",            req.TransactionStatus,          DbType.Int32);
        p.Add("@BookedBy",                 "All",                          DbType.String);
        p.Add("@AgencyList",               req.AgencyId > 0 ? req.AgencyId.ToString() : "-1", DbType.String);
        // @APIId is fixed at -1 here instead of being read from the request, so the invoice report
        // cannot be narrowed to one supplier API.
        p.Add("@APIId",                    -1,                             DbType.Int32);
        p.Add("@IATABranchID",             req.IATABranchId,               DbType.Int32);
        p.Add("@APITypeId",                req.PropertyType,               DbType.Int32);
        p.Add("@SupplierPNR",              null,                           DbType.String);
        p.Add("@AirlinePNR",               null,                           DbType.String);
        p.Add("@IsHomeFailed",             false,                          DbType.Boolean);
        p.Add("@Email",                    null,                           DbType.String);
        p.Add("@PhoneNumber",              null,                           DbType.String);
        p.Add("@ConfirmationNumber",       null,                           DbType.String);
        p.Add("@MetaTypeId",               -1,                             DbType.Int32);
        p.Add("@PccHapId",                 -1,                             DbType.Int32);
        p.Add("@ISTQRwithPLDateCheck",     false,                          DbType.Boolean);
        p.Add("@PayLaterMinDate",          new DateTime(1900, 1, 1),       DbType.DateTime);
        p.Add("@PayLaterMaxDate",          new DateTime(1900, 1, 1),       DbType.DateTime);
        p.Add("@SourceBookingCompany",     string.Empty,                   DbType.String);
        p.Add("@IsBehalf",                 false,                          DbType.Boolean);
        p.Add("@InvContractOwnerId",       0,                              DbType.Int32);
        // BranchUnitId is sent as Int64 zero, the same Int64 type GetAccountSummaryReport uses for
        // the same parameter name.
        p.Add("@BranchUnitId",             0,                              DbType.Int64);

        var rows = await conn.QueryAsync("SelectTransactionReportOnSearch", p,
            commandType: CommandType.StoredProcedure);
        return MaterialiseRows(rows.ToList());
    }

    /// <summary>
    /// AgencyList is taken as a caller-built string. A null or empty list becomes "-1", not the
    /// empty string GetTransactionReport and the sales reports send.
    /// </summary>
    public async Task<List<Dictionary<string, object?>>> GetPaymentGatewayCommissionReport(PaymentGatewayCommissionRequestDTO req)
    {
        using var conn = _connectionFactory.Create();
        var p          = new DynamicParameters();
        p.Add("@FromDate",          req.FromDate,      DbType.DateTime);
        p.Add("@Todate",            req.ToDate,        DbType.DateTime);
        p.Add("@APITypeId",         req.PropertyType,  DbType.Int32);
        p.Add("@PaymentGatewayId",  req.PaymentGatewayId, DbType.Int32);
        p.Add("@AgencyList",        string.IsNullOrEmpty(req.AgencyList) ? "-1" : req.AgencyList, DbType.String);
        p.Add("@IATABranchId",      req.IATABranchId,                             DbType.Int32);

        var rows = await conn.QueryAsync("SelectPaymentGatewayReportOnSearch", p,
            commandType: CommandType.StoredProcedure);
        return MaterialiseRows(rows.ToList());
    }

    /// <summary>
    /// Filters on dates, property type and payment gateway only. There is no agency or branch
    /// filter on this path.
    /// </summary>
    public async Task<List<Dictionary<string, object?>>> GetDailyTransactionReport(DailyTransactionReportRequestDTO req)
    {
        using var conn = _connectionFactory.Create();
        var p          = new DynamicParameters();
        p.Add("@FromDate",         req.FromDate,         DbType.DateTime);
        p.Add("@Todate",           req.ToDate,           DbType.DateTime);
        p.Add("@APITypeId",        req.PropertyType,     DbType.Int32);
        p.Add("@PaymentGatewayId", req.PaymentGatewayId, DbType.Int32);

        var rows = await conn.QueryAsync("SelectDailyTransactionReportOnSearch", p,
            commandType: CommandType.StoredProcedure);
        return MaterialiseRows(rows.ToList());
    }

    public async Task<List<Dictionary<string, object?>>> GetAccountSummaryReport(AccountSummaryReportRequestDTO req)
    {
        using var conn = _connectionFactory.Create();
        var p          = new DynamicParameters();
        p.Add("@BranchUnitId", req.BranchUnitId,                                    DbType.Int64);
        p.Add("@BranchId",     req.IATABranchId,                                    DbType.Int32);
        p.Add("@AgencyId",     req.AgencyId,                                        DbType.Int32);
        p.Add("@FromDate",     req.FromDate,                                        DbType.DateTime);
        p.Add("@ToDate",       req.ToDate,                                          DbType.DateTime);
        p.Add("@BookingTag",   string.Empty,                                        DbType.String);

        var rows = await conn.QueryAsync("SelectFlightTransactionDetails", p,
            commandType: CommandType.StoredProcedure);
        return MaterialiseRows(rows.ToList());
    }

    public async Task<List<Dictionary<string, object?>>> GetCancelRefundReport(CancelRefundReportRequestDTO req)
    {
        using var conn = _connectionFactory.Create();
        var p          = new DynamicParameters();
        p.Add("@FromDate",        req.FromDate,                                          DbType.DateTime);
        p.Add("@ToDate",          req.ToDate,                                            DbType.DateTime);
        p.Add("@APIId",           req.ApiId == 0 ? -1 : req.ApiId,                       DbType.Int32);
        p.Add("@AgencyList",      req.AgencyId > 0 ? req.AgencyId.ToString() : "-1",    DbType.String);
        p.Add("@Status",          req.TransactionStatus,                                  DbType.Int32);
        p.Add("@APITypeId",       req.PropertyType,                                       DbType.Int32);
        p.Add("@IATABranchId",    req.IATABranchId,                                       DbType.Int32);

        var rows = await conn.QueryAsync("SelectCancellationQueueReport", p,
            commandType: CommandType.StoredProcedure);
        return MaterialiseRows(rows.ToList());
    }

    /// <summary>
    /// Every filter is read through sales, typed as SalesReportRequestDTO. The parameter set is
    /// therefore identical to GetSalesReport, and the two must change together.
    /// </summary>
    public async Task<List<Dictionary<string, object?>>> GetPassengerSalesReport(PassengerSalesReportRequestDTO req)
    {
        SalesReportRequestDTO sales = req;

        // Matches ResolveSalesReportCommonSp in every arm except Flight, which calls
        // sp_GetPassengerSalesReport_FlightCommon instead of Usp_GetSalesReport_FlightCommon. Any
        // other or unknown type falls to SalesReportAllCommon.
        var sp = sales.PropertyType switch
        {
            (int)EnumProperty.Flight              => "sp_GetPassengerSalesReport_FlightCommon",
            (int)EnumProperty.Hotel               => "Usp_GetSalesReport_HotelCommon",
            (int)EnumProperty.Activities          => "SalesRegisterReportForActivities",
            (int)EnumProperty.Transfer            => "Usp_GetSalesReport_Transferscommon",
            (int)EnumProperty.Insurance           => "Usp_GetSalesReport_InsuranceCommon",
            (int)EnumProperty.Sports              => "Usp_GetSalesReport_SportsCommon",
            (int)EnumProperty.FlightHotel         => "Usp_GetSalesReport_FlightHotelCommon",
            (int)EnumProperty.UmrahVisa           => "Usp_GetSalesReport_WelrivikCommon",
            (int)EnumProperty.MotoRental          => "Usp_GetSalesReport_MotoRentalCommon",
            _                                     => "SalesReportAllCommon"
        };

        using var conn = _connectionFactory.Create();
        var p          = new DynamicParameters();
        p.Add("@TransactionStatus",   sales.TransactionStatus,              DbType.Int32);
        p.Add("@AgencyList",          sales.AgencyList   ?? string.Empty,   DbType.String);
        p.Add("@APIId",               sales.ApiId,                           DbType.Int32);
        p.Add("@IATABranchId",        sales.IATABranchId,                    DbType.Int32);
        p.Add("@StartDate",           sales.FromDate,                        DbType.DateTime);
        p.Add("@EndDate",             sales.ToDate,                          DbType.DateTime);
        p.Add("@TypeId",              sales.PropertyType,                    DbType.Int32);
        p.Add("@UserType",            sales.UserType,                        DbType.Int32);
        // Null or empty becomes "-1", and whitespace is forwarded, as in GetSalesReport.
        p.Add("@UserName",            string.IsNullOrEmpty(sales.UserName) ? "-1" : sales.UserName, DbType.String);
        p.Add("@MetaTypeId",          sales.MetaTypeId,                      DbType.Int32);
        p.Add("@CountryID",           sales.CountryId ?? "All",              DbType.String);
        p.Add("@TransactionIdStatus", sales.TransactionIdStatus ?? string.Empty, DbType.String);
        p.Add("@Airline",             sales.Airline      ?? string.Empty,   DbType.String);
        p.Add("@SourceInfo",          sales.SourceInfo   ?? "All",          DbType.String);
        p.Add("@InsuranceSearchType", sales.InsuranceSearchType ?? string.Empty, DbType.String);
        p.Add("@IsBehalf",            sales.IsBehalf,                        DbType.Boolean);
        p.Add("@SalesGroup",          sales.SalesGroupId,                    DbType.Int16);
        // The same narrowing to short as in GetSalesReport: UserType 70000 reaches @CustomerType
        // as 4464.
        p.Add("@CustomerType",        (short)sales.UserType,                 DbType.Int16);

        // As in GetSalesReport, only Flight and FlightHotel get the four extra flight parameters.
        if (sales.PropertyType == (int)EnumProperty.Flight || sales.PropertyType == (int)EnumProperty.FlightHotel)
        {
            p.Add("@PccHapId",                     sales.PccHapId,                      DbType.Int32);
            p.Add("@DisplayManulaTicketSeperately", sales.DisplayManulaTicketSeperately, DbType.Boolean);
            p.Add("@Source",                       sales.Source       ?? string.Empty, DbType.String);
            p.Add("@Destination",                  sales.Destination  ?? string.Empty, DbType.String);
        }

        var rows = await conn.QueryAsync(sp, p, commandType: CommandType.StoredProcedure);
        return MaterialiseRows(rows.ToList());
    }

    public async Task<List<Dictionary<string, object?>>> GetStaffReport(StaffReportRequestDTO req)
    {
        using var conn = _connectionFactory.Create();
        var p          = new DynamicParameters();
        p.Add("@FromDate",        req.FromDate,                                         DbType.DateTime);
        p.Add("@ToDate",          req.ToDate,                                           DbType.DateTime);
        p.Add("@AgencyList",      req.AgencyId > 0 ? req.AgencyId.ToString() : "-1",   DbType.String);
        p.Add("@UserName",        string.IsNullOrWhiteSpace(req.UserName) ? "-1" : req.UserName, DbType.String);
        p.Add("@Property",        req.PropertyType,                                     DbType.Int32);
        p.Add("@API",             req.ApiId == 0 ? -1 : req.ApiId,                     DbType.Int32);
        p.Add("@Status",          req.TransactionStatus,                                DbType.Int32);

        var rows = await conn.QueryAsync("SelectStaffReportnew", p,
            commandType: CommandType.StoredProcedure);
        return MaterialiseRows(rows.ToList());
    }

    public async Task<List<Dictionary<string, object?>>> GetBookingCountReport(BookingCountReportRequestDTO req)
    {
        using var conn = _connectionFactory.Create();
        var p          = new DynamicParameters();
        p.Add("@FromDate",       req.FromDate,                                DbType.DateTime);
        p.Add("@ToDate",         req.ToDate,                                  DbType.DateTime);
        p.Add("@BookedBy",       "All",                                       DbType.String);
        p.Add("@AgencyList",     req.AgencyId > 0 ? req.AgencyId.ToString() : "-1", DbType.String);
        p.Add("@APIId",          req.ApiId == 0 ? -1 : req.ApiId,             DbType.Int32);
        p.Add("@IATABranchId",   req.IATABranchId,                            DbType.Int32);
        p.Add("@Propertytype",   req.PropertyType,                            DbType.Int32);

        var rows = await conn.QueryAsync("SelectBookingCountReportOnSearch", p,
            commandType: CommandType.StoredProcedure);
        return MaterialiseRows(rows.ToList());
    }

    /// <summary>
    /// Sends only dates, property type and API id; ApiId 0 becomes -1.
    /// </summary>
    public async Task<List<Dictionary<string, object?>>> GetSupplierReport(SupplierReportRequestDTO req)
    {
        using var conn = _connectionFactory.Create();
        var p          = new DynamicParameters();
        p.Add("@FromDate",      req.FromDate,                             DbType.DateTime);
        p.Add("@ToDate",        req.ToDate,                               DbType.DateTime);
        p.Add("@propertytype",  req.PropertyType,                         DbType.Int32);
        p.Add("@APIId",         req.ApiId == 0 ? -1 : req.ApiId,         DbType.Int32);

        var rows = await conn.QueryAsync("GetSupplierReport", p,
            commandType: CommandType.StoredProcedure);
        return MaterialiseRows(rows.ToList());
    }

    /// <summary>
    /// Sends no property type parameter at all, only dates, agency, API and branch.
    /// </summary>
    public async Task<List<Dictionary<string, object?>>> GetProductivityHotelReport(ProductivityHotelReportRequestDTO req)
    {
        using var conn = _connectionFactory.Create();
        var p          = new DynamicParameters();
        p.Add("@FromDate",      req.FromDate,                                          DbType.DateTime);
        p.Add("@ToDate",        req.ToDate,                                            DbType.DateTime);
        p.Add("@AgencyList",    req.AgencyId > 0 ? req.AgencyId.ToString() : "-1",    DbType.String);
        p.Add("@APIId",         req.ApiId == 0 ? -1 : req.ApiId,                      DbType.Int32);
        p.Add("@IATABranchId",  req.IATABranchId,                                      DbType.Int32);

        var rows = await conn.QueryAsync("SelectProductivityReportHotel", p,
            commandType: CommandType.StoredProcedure);
        return MaterialiseRows(rows.ToList());
    }

    /// <summary>
    /// A blank or whitespace UserId becomes "-1", and null Airlines and GroupBy become empty
    /// strings. Ranking is forwarded unchanged.
    /// </summary>
    public async Task<List<Dictionary<string, object?>>> GetTopSellingReport(TopSellingReportRequestDTO req)
    {
        using var conn = _connectionFactory.Create();
        var p          = new DynamicParameters();
        p.Add("@FromDate",    req.FromDate,                                          DbType.DateTime);
        p.Add("@ToDate",      req.ToDate,                                            DbType.DateTime);
        p.Add("@Ranking",     req.Ranking,                                           DbType.Int32);
        p.Add("@UserId",      string.IsNullOrWhiteSpace(req.UserId) ? "-1" : req.UserId, DbType.String);
        p.Add("@AgencyList",  req.AgencyId > 0 ? req.AgencyId.ToString() : "-1",    DbType.String);
        p.Add("@APIId",       req.ApiId == 0 ? -1 : req.ApiId,                      DbType.Int32);
        p.Add("@Property",    req.PropertyType,                                      DbType.Int32);
        p.Add("@Airlines",    req.Airlines     ?? string.Empty,                     DbType.String);
        p.Add("@GroupBy",     req.GroupBy      ?? string.Empty,                     DbType.String);

        var rows = await conn.QueryAsync("TopSellingDetails", p,
            commandType: CommandType.StoredProcedure);
        return MaterialiseRows(rows.ToList());
    }

    /// <summary>
    /// All four values pass through unchanged; no placeholder substitution is applied.
    /// </summary>
    public async Task<List<Dictionary<string, object?>>> GetTopDetailsReport(TopDetailsReportRequestDTO req)
    {
        using var conn = _connectionFactory.Create();
        var p          = new DynamicParameters();
        p.Add("@FromDate",      req.FromDate,      DbType.DateTime);
        p.Add("@ToDate",        req.ToDate,        DbType.DateTime);
        p.Add("@TopType",       req.TopType,       DbType.Int32);
        p.Add("@propertytype",  req.PropertyType,  DbType.Int32);

        var rows = await conn.QueryAsync("TopDetails", p,
            commandType: CommandType.StoredProcedure);
        return MaterialiseRows(rows.ToList());
    }

    /// <summary>
    /// Calls the same procedure with the same parameters as GetAirlineReport, but returns
    /// dictionaries. Every column the procedure emits is kept, repeated names included under
    /// suffixed keys.
    /// </summary>
    public async Task<List<Dictionary<string, object?>>> GetGeographicalReport(GeographicalReportRequestDTO req)
    {
        using var conn = _connectionFactory.Create();
        var p          = new DynamicParameters();
        p.Add("@FromDate",  req.FromDate,                         DbType.DateTime);
        p.Add("@ToDate",    req.ToDate,                           DbType.DateTime);
        p.Add("@APIId",     req.ApiId == 0 ? -1 : req.ApiId,     DbType.Int32);

        var rows = await conn.QueryAsync("Ralvabex_GeograpicalReport", p,
            commandType: CommandType.StoredProcedure);
        return MaterialiseRows(rows.ToList());
    }

    public async Task<List<Dictionary<string, object?>>> GetCouponUsageReport(CouponUsageReportRequestDTO req)
    {
        using var conn = _connectionFactory.Create();
        var p          = new DynamicParameters();
        p.Add("@SummaryMode",   req.SummaryMode,                                   DbType.Int32);
        p.Add("@CouponCode",    req.CouponCode  ?? string.Empty,                   DbType.String);
        p.Add("@DateStart",     req.FromDate,                                      DbType.DateTime);
        p.Add("@DateEnd",       req.ToDate,                                        DbType.DateTime);
        p.Add("@AgencyList",    req.AgencyId > 0 ? req.AgencyId.ToString() : "-1", DbType.String);
        p.Add("@IATABranchId",  req.IATABranchId,                                  DbType.Int32);

        var rows = await conn.QueryAsync("REPORT_CouponCodeUsage", p,
            commandType: CommandType.StoredProcedure);
        return MaterialiseRows(rows.ToList());
    }

    /// <summary>
    /// A blank or whitespace UserName becomes "All"; the date range is the only other filter.
    /// </summary>
    public async Task<List<Dictionary<string, object?>>> GetRedeemPointReport(RedeemPointReportRequestDTO req)
    {
        using var conn = _connectionFactory.Create();
        var p          = new DynamicParameters();
        p.Add("@UserName",   string.IsNullOrWhiteSpace(req.UserName) ? "All" : req.UserName, DbType.String);
        p.Add("@StartDate",  req.FromDate,  DbType.DateTime);
        p.Add("@EndDate",    req.ToDate,    DbType.DateTime);

        var rows = await conn.QueryAsync("SelectRedeemPointReport", p,
            commandType: CommandType.StoredProcedure);
        return MaterialiseRows(rows.ToList());
    }

    /// <summary>
    /// Sends no date range. A blank Month becomes "All", a null UserId becomes an empty string, and
    /// a whitespace-only UserId is forwarded as it is.
    /// </summary>
    public async Task<List<Dictionary<string, object?>>> GetTargetIncentiveReport(TargetIncentiveReportRequestDTO req)
    {
        using var conn = _connectionFactory.Create();
        var p          = new DynamicParameters();
        p.Add("@AgencyId",  req.AgencyId,  DbType.Int32);
        p.Add("@UserId",    req.UserId     ?? string.Empty, DbType.String);
        p.Add("@Month",     string.IsNullOrWhiteSpace(req.Month) ? "All" : req.Month, DbType.String);

        var rows = await conn.QueryAsync("GetTargetIncentivesMonth", p,
            commandType: CommandType.StoredProcedure);
        return MaterialiseRows(rows.ToList());
    }

    public async Task<List<Dictionary<string, object?>>> GetLoginReport(LoginReportRequestDTO req)
    {
        using var conn = _connectionFactory.Create();
        var p          = new DynamicParameters();
        p.Add("@Date",        req.FromDate,       DbType.DateTime);
        p.Add("@Todate",      req.ToDate,         DbType.DateTime);
        p.Add("@UserName",    req.UserName        ?? string.Empty, DbType.String);
        p.Add("@IpAddress",   req.IpAddress       ?? string.Empty, DbType.String);
        p.Add("@flag",        req.Flag,           DbType.Int32);
        p.Add("@AgencyID",    req.AgencyId,       DbType.Int32);

        var rows = await conn.QueryAsync("SelectLoginReportDetailsnew", p,
            commandType: CommandType.StoredProcedure);
        return MaterialiseRows(rows.ToList());
    }

    /// <summary>
    /// Sends no dates or other filters; the only input used is whether UserName has any text.
    /// </summary>
    public async Task<List<Dictionary<string, object?>>> GetLoginLockReport(LoginLockReportRequestDTO req)
    {
        using var conn = _connectionFactory.Create();
        var p          = new DynamicParameters();
        // A null, empty or whitespace name sends @Flag 4 and leaves @UserName out of the call. Any
        // other name sends @Flag 5 together with that name.
        if (string.IsNullOrWhiteSpace(req.UserName))
            p.Add("@Flag",     4, DbType.Int32);
        else
        {
            p.Add("@Flag",     5, DbType.Int32);
            p.Add("@UserName", req.UserName, DbType.String);
        }

        var rows = await conn.QueryAsync("UpdateUnSuccessfulLoginCountDetails", p,
            commandType: CommandType.StoredProcedure);
        return MaterialiseRows(rows.ToList());
    }

    public async Task<List<Dictionary<string, object?>>> GetLogViewReport(LogViewReportRequestDTO req)
    {
        using var conn = _connectionFactory.Create();
        var p          = new DynamicParameters();
        p.Add("@iataBranchId",    req.IATABranchId,  DbType.Int32);
        p.Add("@transactionType", req.PropertyType,  DbType.Int32);
        p.Add("@idAgency",        req.AgencyId,      DbType.Int32);
        p.Add("@idApi",           req.ApiId,         DbType.Int32);
        p.Add("@transactionStatus", req.TransactionStatus, DbType.Int32);
        // DbType.Date sends only the calendar day, so any time of day on FromDate or ToDate is not
        // passed to the procedure.
        p.Add("@fromDate",        req.FromDate,      DbType.Date);
        p.Add("@toDate",          req.ToDate,        DbType.Date);
        p.Add("@referenceNO",     req.ReferenceNumber ?? string.Empty, DbType.String);

        var rows = await conn.QueryAsync("usp_SelectLogViewReport", p,
            commandType: CommandType.StoredProcedure);
        return MaterialiseRows(rows.ToList());
    }

    /// <summary>
    /// Null StartPoint and PreferredAirlines become empty strings; the property type is forwarded
    /// unchanged.
    /// </summary>
    public async Task<List<Dictionary<string, object?>>> GetSearchReport(SearchReportRequestDTO req)
    {
        using var conn = _connectionFactory.Create();
        var p          = new DynamicParameters();
        p.Add("@FromDate",          req.FromDate,           DbType.DateTime);
        p.Add("@ToDate",            req.ToDate,             DbType.DateTime);
        p.Add("@StartPoint",        req.StartPoint          ?? string.Empty, DbType.String);
        p.Add("@PreferredAirlines", req.PreferredAirlines   ?? string.Empty, DbType.String);
        p.Add("@propertytype",      req.PropertyType,       DbType.Int32);

        var rows = await conn.QueryAsync("selectSearchReport", p,
            commandType: CommandType.StoredProcedure);
        return MaterialiseRows(rows.ToList());
    }

    /// <summary>
    /// OrderBy is forwarded as text and IsDescending as a boolean, so any sorting happens inside
    /// the procedure. Null strings become empty strings.
    /// </summary>
    public async Task<List<Dictionary<string, object?>>> GetTrackUrlReport(TrackUrlReportRequestDTO req)
    {
        using var conn = _connectionFactory.Create();
        var p          = new DynamicParameters();
        p.Add("@FromDate",   req.FromDate,                  DbType.DateTime);
        p.Add("@ToDate",     req.ToDate,                    DbType.DateTime);
        p.Add("@UserName",   req.UserName  ?? string.Empty, DbType.String);
        p.Add("@IPAddress",  req.IpAddress ?? string.Empty, DbType.String);
        p.Add("@OrderBy",    req.OrderBy   ?? string.Empty, DbType.String);
        p.Add("@ISDESC",     req.IsDescending,              DbType.Boolean);

        var rows = await conn.QueryAsync("SelectTrackUrlReport", p,
            commandType: CommandType.StoredProcedure);
        return MaterialiseRows(rows.ToList());
    }

    public async Task<List<Dictionary<string, object?>>> GetScheduleChangeReport(ScheduleChangeReportRequestDTO req)
    {
        using var conn = _connectionFactory.Create();
        var p          = new DynamicParameters();
        p.Add("@FromDate",    req.FromDate,                                     DbType.DateTime);
        p.Add("@ToDate",      req.ToDate,                                       DbType.DateTime);
        p.Add("@AgencyList",  req.AgencyId > 0 ? req.AgencyId.ToString() : "-1", DbType.String);
        p.Add("@Property",    req.PropertyType,                                  DbType.Int32);
        p.Add("@API",         req.ApiId == 0 ? -1 : req.ApiId,                  DbType.Int32);
        p.Add("@PNR",         req.SupplierPnr ?? string.Empty,                   DbType.String);

        var rows = await conn.QueryAsync("sp_GetScheduleChangeData", p,
            commandType: CommandType.StoredProcedure);
        return MaterialiseRows(rows.ToList());
    }

    public async Task<List<Dictionary<string, object?>>> GetSegmentCountReport(SegmentCountReportRequestDTO req)
    {
        using var conn = _connectionFactory.Create();
        var p          = new DynamicParameters();
        p.Add("@FromDate",      req.FromDate,                                      DbType.DateTime);
        p.Add("@ToDate",        req.ToDate,                                        DbType.DateTime);
        p.Add("@BookedBy",      "All",                                             DbType.String);
        p.Add("@AgencyList",    req.AgencyId > 0 ? req.AgencyId.ToString() : "-1", DbType.String);
        p.Add("@APITypeId",     req.PropertyType,                                  DbType.Int32);
        p.Add("@APIId",         req.ApiId == 0 ? -1 : req.ApiId,                  DbType.Int32);
        p.Add("@IATABranchID",  req.IATABranchId,                                  DbType.Int32);

        var rows = await conn.QueryAsync("SelectSegmentCountReportOnSearch", p,
            commandType: CommandType.StoredProcedure);
        return MaterialiseRows(rows.ToList());
    }

    public async Task<List<Dictionary<string, object?>>> GetCargoReport(CargoReportRequestDTO req)
    {
        using var conn = _connectionFactory.Create();
        var p          = new DynamicParameters();
        p.Add("@DateStart", req.FromDate, DbType.DateTime);
        p.Add("@DateEnd",   req.ToDate,   DbType.DateTime);

        var rows = await conn.QueryAsync("REPORT_GetCargoDetails", p,
            commandType: CommandType.StoredProcedure);
        return MaterialiseRows(rows.ToList());
    }

    public async Task<List<Dictionary<string, object?>>> GetSpaReport(SpaReportRequestDTO req)
    {
        using var conn = _connectionFactory.Create();
        var p          = new DynamicParameters();
        p.Add("@DateStart", req.FromDate, DbType.DateTime);
        p.Add("@DateEnd",   req.ToDate,   DbType.DateTime);

        var rows = await conn.QueryAsync("REPORT_GetSpaDetails", p,
            commandType: CommandType.StoredProcedure);
        return MaterialiseRows(rows.ToList());
    }

    public async Task<List<Dictionary<string, object?>>> GetOfflineMeetReport(OfflineMeetReportRequestDTO req)
    {
        using var conn = _connectionFactory.Create();
        var p          = new DynamicParameters();
        p.Add("@DateStart", req.FromDate, DbType.DateTime);
        p.Add("@DateEnd",   req.ToDate,   DbType.DateTime);

        var rows = await conn.QueryAsync("REPORT_GetOfflinemeetDetails", p,
            commandType: CommandType.StoredProcedure);
        return MaterialiseRows(rows.ToList());
    }

    public async Task<List<Dictionary<string, object?>>> GetBaggageInsuranceReport(BaggageInsuranceReportRequestDTO req)
    {
        using var conn = _connectionFactory.Create();
        var p          = new DynamicParameters();
        p.Add("@startDate", req.FromDate, DbType.DateTime);
        p.Add("@endDate",   req.ToDate,   DbType.DateTime);

        var rows = await conn.QueryAsync("GetBaggageInsuranceReports", p,
            commandType: CommandType.StoredProcedure);
        return MaterialiseRows(rows.ToList());
    }

    public async Task<List<Dictionary<string, object?>>> GetEmailReport(EmailReportRequestDTO req)
    {
        using var conn = _connectionFactory.Create();
        var p          = new DynamicParameters();
        p.Add("@StartDate",       req.FromDate,         DbType.DateTime);
        p.Add("@EndDate",         req.ToDate,           DbType.DateTime);
        p.Add("@Status",          req.Status,           DbType.Int32);
        p.Add("@SourceName",      string.Empty,         DbType.String);
        p.Add("@SourceUrl",       string.Empty,         DbType.String);
        p.Add("@Transactionid",   req.TransactionReference, DbType.Int64);

        var rows = await conn.QueryAsync("GetEmailReport", p,
            commandType: CommandType.StoredProcedure);
        return MaterialiseRows(rows.ToList());
    }

    public async Task<List<Dictionary<string, object?>>> GetWhatsAppStatusReport(WhatsAppStatusReportRequestDTO req)
    {
        using var conn = _connectionFactory.Create();
        var p          = new DynamicParameters();
        p.Add("@FromDate",       req.FromDate,             DbType.DateTime);
        p.Add("@ToDate",         req.ToDate,               DbType.DateTime);
        p.Add("@transactionid",  req.TransactionReference, DbType.Int64);
        p.Add("@sendStatus",     req.Status,               DbType.Int32);

        var rows = await conn.QueryAsync("GetWhatsappDetailsReport", p,
            commandType: CommandType.StoredProcedure);
        return MaterialiseRows(rows.ToList());
    }

    public async Task<List<Dictionary<string, object?>>> GetTraacsReport(TraacsReportRequestDTO req)
    {
        using var conn = _connectionFactory.Create();
        var p          = new DynamicParameters();
        p.Add("@FromDate",    req.FromDate,        DbType.DateTime);
        p.Add("@ToDate",      req.ToDate,          DbType.DateTime);
        p.Add("@Ranking",     req.Ranking,         DbType.Int32);
        p.Add("@GroupById",   req.GroupBy          ?? string.Empty, DbType.String);
        p.Add("@Propertytype", req.PropertyType,   DbType.Int32);
        p.Add("@RefNo",       req.ReferenceNumber  ?? string.Empty, DbType.String);
        p.Add("@Status",      req.Status,          DbType.Int32);

        var rows = await conn.QueryAsync("sp_SelectTraacsReport", p,
            commandType: CommandType.StoredProcedure);
        return MaterialiseRows(rows.ToList());
    }

    /// <summary>
    /// Only Hotel selects the hotel procedure; Flight and every other property type use the flight
    /// procedure.
    /// </summary>
    public async Task<List<Dictionary<string, object?>>> GetIBMWatsonReport(IBMWatsonReportRequestDTO req)
    {
        var sp = req.PropertyType switch
        {
            (int)EnumProperty.Flight => "GetIBMWatsonReport_Flight",
            (int)EnumProperty.Hotel  => "GetIBMWatsonReport_Hotel",
            _                        => "GetIBMWatsonReport_Flight"
        };

        using var conn = _connectionFactory.Create();
        var p          = new DynamicParameters();
        p.Add("@StartDate",     req.FromDate,     DbType.DateTime);
        p.Add("@EndDate",       req.ToDate,       DbType.DateTime);
        p.Add("@IsBooked",      req.IsBooked,     DbType.Boolean);
        p.Add("@IsDropOff",     req.IsDropOff,    DbType.Boolean);
        p.Add("@IsRegistered",  req.IsRegistered, DbType.Boolean);
        p.Add("@IsGuest",       req.IsGuest,      DbType.Boolean);

        var rows = await conn.QueryAsync(sp, p,
            commandType: CommandType.StoredProcedure);
        return MaterialiseRows(rows.ToList());
    }

    public async Task<List<Dictionary<string, object?>>> GetAPIQueryTrackReport(APIQueryTrackReportRequestDTO req)
    {
        var sp = string.Equals(req.ReportType, "Query Detail", StringComparison.OrdinalIgnoreCase)
            ? "APIQueryTrackingDetailsReportNew"
            : "GetQueryVsProductivityReport";

        using var conn = _connectionFactory.Create();
        var p          = new DynamicParameters();
        p.Add("@FromDate",      req.FromDate,                                          DbType.DateTime);
        p.Add("@ToDate",        req.ToDate,                                            DbType.DateTime);
        p.Add("@AgencyList",    req.AgencyId > 0 ? req.AgencyId.ToString() : "-1",    DbType.String);
        p.Add("@Username",      string.IsNullOrWhiteSpace(req.UserName) ? "All" : req.UserName, DbType.String);
        p.Add("@APIId",         req.ApiId == 0 ? -1 : req.ApiId,                      DbType.Int32);
        p.Add("@TransTypeId",   req.PropertyType,                                      DbType.Int32);
        p.Add("@IATABranchId",  req.IATABranchId,                                      DbType.Int32);

        var rows = await conn.QueryAsync(sp, p, commandType: CommandType.StoredProcedure);
        return MaterialiseRows(rows.ToList());
    }

    public async Task<List<Dictionary<string, object?>>> GetPackageBookingsReport(PackageBookingsReportRequestDTO req)
    {
        using var conn = _connectionFactory.Create();
        var p          = new DynamicParameters();
        p.Add("@StartDate",           req.FromDate,                                      DbType.DateTime);
        p.Add("@EndDate",             req.ToDate,                                        DbType.DateTime);
        p.Add("@IATABranchId",        req.IATABranchId,                                  DbType.Int32);
        p.Add("@AgencyIDAll",         req.AgencyId > 0 ? req.AgencyId.ToString() : "-1", DbType.String);
        p.Add("@SupplierManagementId", req.SupplierManagementId,                         DbType.Int64);
        p.Add("@UserType",            1,                                                 DbType.Int32);
        p.Add("@ReferenceNo",         req.ReferenceNumber ?? string.Empty,               DbType.String);
        p.Add("@BookingIdtag",        string.Empty,                                      DbType.String);
        p.Add("@PackageId",           req.PackageId,                                     DbType.Int64);

        var rows = await conn.QueryAsync("GetPackageBookingDetailsForBookingManifest", p,
            commandType: CommandType.StoredProcedure);
        return MaterialiseRows(rows.ToList());
    }

    // Variant routing: 2 → package manifest SP; 3 → stock report SP; 4 → all-contracts stock SP; otherwise → supplier manifest SP
    public async Task<List<Dictionary<string, object?>>> GetInventoryPackageManifestReport(InventoryPackageManifestRequestDTO req)
    {
        // Each arm awaits its own helper, so only the chosen variant's procedure runs. Variant 1,
        // 0, negative values and anything above 4 all reach SupplierManifestVariant.
        return req.Variant switch
        {
            2 => await SupplierManifestPackageVariant(req),
            3 => await InventoryStockVariant(req),
            4 => await InventoryAllContractsStockVariant(req),
            _ => await SupplierManifestVariant(req)
        };
    }

    /// <summary>
    /// Property types are matched as plain numbers 1 to 7 rather than EnumProperty members. Any
    /// other number, such as 0 or 8, falls back to the flight manifest procedure.
    /// </summary>
    private async Task<List<Dictionary<string, object?>>> SupplierManifestVariant(InventoryPackageManifestRequestDTO req)
    {
        var sp = req.PropertyType switch
        {
            1 => "GetSuplierManifestReportForFlight",
            2 => "GetSuplierManifestReportForHotel",
            3 => "GetSuplierManifestReportForActivity",
            4 => "GetSuplierManifestReportForBus",
            5 => "GetSuplierManifestReportForTransfer",
            6 => "GetSuplierManifestReportForVisa",
            7 => "GetSuplierManifestReportForInsurance",
            _ => "GetSuplierManifestReportForFlight"
        };

        using var conn = _connectionFactory.Create();
        var p          = new DynamicParameters();
        p.Add("@StartDate",           req.FromDate,             DbType.DateTime);
        p.Add("@EndDate",             req.ToDate,               DbType.DateTime);
        p.Add("@IATABranchId",        req.IATABranchId,         DbType.Int32);
        p.Add("@AgencyIDAll",         req.AgencyId > 0 ? req.AgencyId.ToString() : "-1", DbType.String);
        p.Add("@SupplierManagementId", req.SupplierManagementId, DbType.Int64);
        // A null TransactionIdStatus becomes the string "-1", whereas the sales reports send an
        // empty string for null.
        p.Add("@TransactionIdStatus", req.TransactionIdStatus ?? "-1", DbType.String);
        p.Add("@UserType",            1,                        DbType.Int32);
        p.Add("@ReferenceNo",         req.ReferenceNumber ?? string.Empty, DbType.String);
        p.Add("@BookingIdtag",        string.Empty,             DbType.String);
        // @ContractCreatedUserId is fixed at -1, so no creator filter can be passed from the
        // request.
        p.Add("@ContractCreatedUserId", -1,                     DbType.Int32);

        var rows = await conn.QueryAsync(sp, p, commandType: CommandType.StoredProcedure);
        return MaterialiseRows(rows.ToList());
    }

    private async Task<List<Dictionary<string, object?>>> SupplierManifestPackageVariant(InventoryPackageManifestRequestDTO req)
    {
        using var conn = _connectionFactory.Create();
        var p          = new DynamicParameters();
        p.Add("@StartDate",           req.FromDate,             DbType.DateTime);
        p.Add("@EndDate",             req.ToDate,               DbType.DateTime);
        p.Add("@IATABranchId",        req.IATABranchId,         DbType.Int32);
        p.Add("@AgencyIDAll",         req.AgencyId > 0 ? req.AgencyId.ToString() : "-1", DbType.String);
        p.Add("@SupplierManagementId", req.SupplierManagementId, DbType.Int64);
        p.Add("@UserType",            1,                        DbType.Int32);
        p.Add("@ReferenceNo",         req.ReferenceNumber ?? string.Empty, DbType.String);
        p.Add("@BookingIdtag",        string.Empty,             DbType.String);
        p.Add("@PackageId",           req.PackageId,            DbType.Int64);

        var rows = await conn.QueryAsync("GetPackageBookingDetailsForBookingManifest", p,
            commandType: CommandType.StoredProcedure);
        return MaterialiseRows(rows.ToList());
    }

    private async Task<List<Dictionary<string, object?>>> InventoryStockVariant(InventoryPackageManifestRequestDTO req)
    {
        // One connection is created up front and used by whichever branch runs; the using
        // declaration disposes it on either return.
        using var conn = _connectionFactory.Create();

        // PackageId > 0 selects the Inventory Package Stock SP regardless of PropertyType
        if (req.PackageId > 0)
        {
            var pkg = new DynamicParameters();
            pkg.Add("@StartDate",  req.FromDate, DbType.DateTime);
            pkg.Add("@EndDate",    req.ToDate,   DbType.DateTime);
            pkg.Add("@PackageId",  req.PackageId, DbType.Int64);
            // The package path sends FromDate and ToDate with their time of day, unlike the
            // per-product path below, which truncates both.
            var pkgRows = await conn.QueryAsync("GetInventoryPackageStockReport", pkg,
                commandType: CommandType.StoredProcedure);
            return MaterialiseRows(pkgRows.ToList());
        }

        // Only types 1 to 5 have their own stock procedures; 6, 7 and any other number fall back
        // to the flight stock procedure.
        var sp = req.PropertyType switch
        {
            1 => "GetInventoryFlightStockReport",
            2 => "GetInventoryHotelStockReport",
            3 => "GetInventoryActivityStockReport",
            4 => "GetInventoryBusStockReport",
            5 => "GetInventoryTransferStockReport",
            _ => "GetInventoryFlightStockReport"
        };

        var p = new DynamicParameters();
        // Date truncates to midnight, so a ToDate of 23:59 on some day is sent as 00:00 on that
        // same day.
        p.Add("@StartDate",           req.FromDate.Date,        DbType.DateTime);
        p.Add("@EndDate",             req.ToDate.Date,          DbType.DateTime);
        // SupplierId, ContractInventoryId and DetailId are sent as Int64 unchanged, zero included,
        // with no placeholder substitution.
        p.Add("@SupplierId",          req.SupplierId,           DbType.Int64);
        p.Add("@ContractInventoryId", req.ContractInventoryId,  DbType.Int64);
        p.Add("@DetailId",            req.DetailId,             DbType.Int64);

        var rows = await conn.QueryAsync(sp, p, commandType: CommandType.StoredProcedure);
        return MaterialiseRows(rows.ToList());
    }

    /// <summary>
    /// Ignores PropertyType, PackageId and every id filter on the request; only the date range
    /// reaches the procedure.
    /// </summary>
    private async Task<List<Dictionary<string, object?>>> InventoryAllContractsStockVariant(InventoryPackageManifestRequestDTO req)
    {
        using var conn = _connectionFactory.Create();
        var p          = new DynamicParameters();
        p.Add("@StartDate", req.FromDate, DbType.DateTime);
        p.Add("@EndDate",   req.ToDate,   DbType.DateTime);

        var rows = await conn.QueryAsync("GetAllInventoryFlightStockReport", p,
            commandType: CommandType.StoredProcedure);
        return MaterialiseRows(rows.ToList());
    }

    // Materialises IDictionary rows to List<Dictionary<string,object?>> preserving column order.
    private static List<Dictionary<string, object?>> MaterialiseRows(List<object> rows)
    {
        // An empty rows list gives an empty result. Otherwise there is exactly one dictionary per
        // input row, in input order.
        var result = new List<Dictionary<string, object?>>();
        foreach (var row in rows)
        {
            // The cast relies on each row being one of Dapper's dynamic rows, which implement
            // IDictionary<string, object>. A row of any other type throws InvalidCastException
            // here.
            var dict     = (IDictionary<string, object?>)row;
            // Capacity is set to the column count, which is also the final key count, because
            // every column, renamed or not, adds exactly one key.
            var ordered  = new Dictionary<string, object?>(dict.Count);
            foreach (var kvp in dict)
            {
                // Enumerating a Dapper row yields every column, repeats included. Without this
                // check a repeated name would overwrite the earlier value.
                if (!ordered.ContainsKey(kvp.Key))
                    ordered[kvp.Key] = kvp.Value;
                else
                {
                    // Suffixes start at 2 because the first occurrence keeps the bare name:
                    // columns Amount, Amount, Amount become Amount, Amount_2 and Amount_3.
                    var i = 2;
                    while (ordered.ContainsKey($"{kvp.Key}_{i}")) i++;
                    ordered[$"{kvp.Key}_{i}"] = kvp.Value;
                }
            }
            // Each row is renamed on its own. Keys line up across rows only because every row of
            // one result set carries the same columns in the same order.
            result.Add(ordered);
        }
        return result;
    }

    /// <summary>
    /// Used only by GetSalesReport. Any property type not listed here resolves to
    /// SalesReportAllCommon rather than throwing.
    /// </summary>
    private static string ResolveSalesReportCommonSp(int propertyType) => propertyType switch
    {
        (int)EnumProperty.Flight      => "Usp_GetSalesReport_FlightCommon",
        (int)EnumProperty.Hotel       => "Usp_GetSalesReport_HotelCommon",
        (int)EnumProperty.Activities  => "SalesRegisterReportForActivities",
        (int)EnumProperty.Transfer    => "Usp_GetSalesReport_Transferscommon",
        (int)EnumProperty.Insurance   => "Usp_GetSalesReport_InsuranceCommon",
        (int)EnumProperty.Sports      => "Usp_GetSalesReport_SportsCommon",
        (int)EnumProperty.FlightHotel => "Usp_GetSalesReport_FlightHotelCommon",
        (int)EnumProperty.UmrahVisa   => "Usp_GetSalesReport_WelrivikCommon",
        (int)EnumProperty.MotoRental  => "Usp_GetSalesReport_MotoRentalCommon",
        _                             => "SalesReportAllCommon"
    };
}
