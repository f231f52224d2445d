/*
 * Exposes the admin report endpoints as authorized POST actions that prepare the bound request,
 * call IReportsService and wrap the result in the ApiResponse envelope. Before delegating, most
 * report actions adjust the request. Defaults or an inline check copies the signed-in user's IATA
 * branch into a zero IATABranchId, some actions fill UserName or force TopType, and some read the
 * user id to pass alongside. Each service call then runs inside a try block, through SafeReport or
 * an equivalent one, which logs any exception and returns a "Report failed" envelope instead of
 * throwing. Responses built here, success or failure, go out through Ok with HTTP 200, so callers
 * must read the envelope to tell them apart.
 */
using Admin.DTO;
using Admin.Models.Common;
using Admin.Services.Reports;
using AdminApi.Auth;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;

namespace AdminApi.Controllers.Reports;

/// <summary>
/// Report endpoints under <c>/api/reports</c>; each report has its own POST
/// endpoint and failures are returned as a "Report failed" envelope.
/// </summary>
[ApiController]
[Route("api/reports")]
[Microsoft.AspNetCore.Authorization.Authorize]
public class ReportsApiController : ControllerBase
{
    /// <summary>
    /// Report and lookup queries; every action's data comes from here, and the controller only
    /// shapes requests and envelopes around it.
    /// </summary>
    private readonly IReportsService _service;
    /// <summary>
    /// Gives the signed-in user; Current() can return null, so reads in this class guard it with ?.
    /// and fall back to null, 0 or an empty string.
    /// </summary>
    private readonly ICurrentUserAccessor _current;
    /// <summary>
    /// Used only in the catch blocks, so failures are recorded server-side while the client sees a
    /// generic message.
    /// </summary>
    private readonly ILogger<ReportsApiController> _logger;

    /// <summary>
    /// Dependencies arrive through constructor injection and are kept for the controller's lifetime
    /// without further setup.
    /// </summary>
    public ReportsApiController(IReportsService service, ICurrentUserAccessor current, ILogger<ReportsApiController> logger)
    {
        _service = service;
        _current = current;
        _logger = logger;
    }

    /// <summary>
    /// Scopes the lookups to the user's IATA branch; with no signed-in user the service receives
    /// null rather than 0.
    /// </summary>
    [HttpPost("lookups")]
    public async Task<ActionResult<ApiResponse<ReportLookupsDTO>>> Lookups()
        => Ok(Envelope.Ok(await _service.GetLookups(_current.Current()?.IATABranchId)));

    /// <summary>
    /// Same pattern as Lookups but keyed by the user's company id, again null when there is no
    /// user.
    /// </summary>
    [HttpPost("saleslookups")]
    public async Task<ActionResult<ApiResponse<SalesReportLookupsDTO>>> SalesLookups()
        => Ok(Envelope.Ok(await _service.GetSalesReportLookups(_current.Current()?.CompanyId)));

    /// <summary>
    /// The :int route constraint means a non-numeric segment does not match this route, so the
    /// action never runs for it; the explicit type argument keeps the envelope typed as the
    /// read-only list the action declares.
    /// </summary>
    [HttpPost("apitypes/{transactionTypeId:int}")]
    public async Task<ActionResult<ApiResponse<IReadOnlyList<ApiOptionDTO>>>> ApiTypes(int transactionTypeId)
        => Ok(Envelope.Ok<IReadOnlyList<ApiOptionDTO>>(await _service.GetApiTypes(transactionTypeId)));

    /// <summary>
    /// Lookup calls like this one have no try block, so a service exception here is not turned into
    /// a "Report failed" envelope.
    /// </summary>
    [HttpPost("branchunitsforcompany/{companyId:int}")]
    public async Task<ActionResult<ApiResponse<IReadOnlyList<BranchUnitOptionDTO>>>> BranchUnitsForCompany(int companyId)
        => Ok(Envelope.Ok<IReadOnlyList<BranchUnitOptionDTO>>(await _service.GetBranchUnitsForCompany(companyId)));

    [HttpPost("transaction")]
    public async Task<ActionResult<ApiResponse<TransactionReportResultDTO>>> Transaction([FromBody] TransactionReportRequestDTO req)
    {
        // Defaults runs before SafeReport, so an error while binding the dynamic request members
        // is outside SafeReport's try and propagates instead of becoming a failure envelope.
        Defaults(req);
        return await SafeReport(() => _service.GetTransactionReport(req));
    }

    [HttpPost("dailysalesregister")]
    public async Task<ActionResult<ApiResponse<TransactionReportResultDTO>>> DailySalesRegister([FromBody] DailySalesRegisterRequestDTO req)
    {
        Defaults(req);
        return await SafeReport(() => _service.GetDailySalesRegister(req));
    }

    [HttpPost("salesreport")]
    public async Task<ActionResult<ApiResponse<TransactionReportResultDTO>>> SalesReport([FromBody] SalesReportRequestDTO req)
    {
        Defaults(req);
        // A caller-supplied UserName wins; only null or empty is replaced, and the result is never
        // null because a missing user yields an empty string.
        if (string.IsNullOrEmpty(req.UserName))
        {
            req.UserName = _current.Current()?.UserName ?? string.Empty;
        }
        return await SafeReport(() => _service.GetSalesReport(req));
    }

    [HttpPost("airlinereport")]
    public async Task<ActionResult<ApiResponse<IReadOnlyList<AirlineReportRowDTO>>>> AirlineReport([FromBody] AirlineReportRequestDTO req)
    {
        // Has its own try block because SafeReport is fixed to TransactionReportResultDTO while
        // this report returns a row list; failure output matches SafeReport except for the logged
        // message.
        try { return Ok(Envelope.Ok<IReadOnlyList<AirlineReportRowDTO>>(await _service.GetAirlineReport(req))); }
        catch (Exception ex) { _logger.LogError(ex, "AirlineReport failed"); return Ok(Envelope.Fail("Report failed", "400")); }
    }

    [HttpPost("topclientsreport")]
    public async Task<ActionResult<ApiResponse<IReadOnlyList<TopClientsReportRowDTO>>>> TopClientsReport([FromBody] TopClientsReportRequestDTO req)
    {
        // Same hand-written try block as AirlineReport, for the same return-type reason.
        try { return Ok(Envelope.Ok<IReadOnlyList<TopClientsReportRowDTO>>(await _service.GetTopClientsReport(req))); }
        catch (Exception ex) { _logger.LogError(ex, "TopClientsReport failed"); return Ok(Envelope.Fail("Report failed", "400")); }
    }

    [HttpPost("looktobook")]
    public async Task<ActionResult<ApiResponse<TransactionReportResultDTO>>> LookToBook([FromBody] LookToBookReportRequestDTO req)
    {
        // Unlike Defaults, this inline fill ignores the dates. Request branch 0 with user branch
        // 17 becomes 17, request branch 5 stays 5, and a missing user reads as 0 so nothing
        // changes.
        if (req.IATABranchId == 0 && (_current.Current()?.IATABranchId ?? 0) > 0)
        {
            // Current() is read a second time here; the ! relies on it returning the same non-null
            // user that passed the check just above.
            req.IATABranchId = _current.Current()!.IATABranchId;
        }
        return await SafeReport(() => _service.GetLookToBookReport(req));
    }

    [HttpPost("billingreport")]
    public async Task<ActionResult<ApiResponse<TransactionReportResultDTO>>> BillingReport([FromBody] BillingReportRequestDTO req)
    {
        // Same branch fill as LookToBook, applied regardless of the request's dates.
        if (req.IATABranchId == 0 && (_current.Current()?.IATABranchId ?? 0) > 0)
        {
            req.IATABranchId = _current.Current()!.IATABranchId;
        }
        return await SafeReport(() => _service.GetBillingReport(req));
    }

    [HttpPost("customerinvoicereport")]
    public async Task<ActionResult<ApiResponse<TransactionReportResultDTO>>> CustomerInvoiceReport([FromBody] CustomerInvoiceReportRequestDTO req)
    {
        // Branch fill happens only when both FromDate and ToDate are set; see Defaults.
        Defaults(req);
        return await SafeReport(() => _service.GetCustomerInvoiceReport(req));
    }

    [HttpPost("pgcommissionreport")]
    public async Task<ActionResult<ApiResponse<TransactionReportResultDTO>>> PaymentGatewayCommissionReport([FromBody] PaymentGatewayCommissionRequestDTO req)
    {
        // Same date-gated branch fill as the other Defaults callers before the commission report
        // runs.
        Defaults(req);
        return await SafeReport(() => _service.GetPaymentGatewayCommissionReport(req));
    }

    /// <summary>
    /// No defaults are applied; the request reaches the service exactly as bound from the body.
    /// </summary>
    [HttpPost("dailytransactionreport")]
    public async Task<ActionResult<ApiResponse<TransactionReportResultDTO>>> DailyTransactionReport([FromBody] DailyTransactionReportRequestDTO req)
        => await SafeReport(() => _service.GetDailyTransactionReport(req));

    [HttpPost("accountsummaryreport")]
    public async Task<ActionResult<ApiResponse<TransactionReportResultDTO>>> AccountSummaryReport([FromBody] AccountSummaryReportRequestDTO req)
    {
        // Same date-gated branch fill as the other Defaults callers.
        Defaults(req);
        return await SafeReport(() => _service.GetAccountSummaryReport(req));
    }

    [HttpPost("cancelrefundreport")]
    public async Task<ActionResult<ApiResponse<TransactionReportResultDTO>>> CancelRefundReport([FromBody] CancelRefundReportRequestDTO req)
    {
        Defaults(req);
        return await SafeReport(() => _service.GetCancelRefundReport(req));
    }

    [HttpPost("passengersalesreport")]
    public async Task<ActionResult<ApiResponse<TransactionReportResultDTO>>> PassengerSalesReport([FromBody] PassengerSalesReportRequestDTO req)
    {
        Defaults(req);
        // Same UserName fallback as SalesReport, applied after the date-gated branch fill.
        if (string.IsNullOrEmpty(req.UserName)) req.UserName = _current.Current()?.UserName ?? string.Empty;
        return await SafeReport(() => _service.GetPassengerSalesReport(req));
    }

    [HttpPost("staffreport")]
    public async Task<ActionResult<ApiResponse<TransactionReportResultDTO>>> StaffReport([FromBody] StaffReportRequestDTO req)
    {
        Defaults(req);
        return await SafeReport(() => _service.GetStaffReport(req));
    }

    [HttpPost("bookingcountreport")]
    public async Task<ActionResult<ApiResponse<TransactionReportResultDTO>>> BookingCountReport([FromBody] BookingCountReportRequestDTO req)
    {
        // Same date-gated branch fill as the other Defaults callers.
        Defaults(req);
        return await SafeReport(() => _service.GetBookingCountReport(req));
    }

    /// <summary>
    /// Passed through unchanged, with no branch or user defaults.
    /// </summary>
    [HttpPost("supplierreport")]
    public async Task<ActionResult<ApiResponse<TransactionReportResultDTO>>> SupplierReport([FromBody] SupplierReportRequestDTO req)
        => await SafeReport(() => _service.GetSupplierReport(req));

    [HttpPost("productivityhotelreport")]
    public async Task<ActionResult<ApiResponse<TransactionReportResultDTO>>> ProductivityHotelReport([FromBody] ProductivityHotelReportRequestDTO req)
    {
        Defaults(req);
        return await SafeReport(() => _service.GetProductivityHotelReport(req));
    }

    [HttpPost("topsellingreport")]
    public async Task<ActionResult<ApiResponse<TransactionReportResultDTO>>> TopSellingReport([FromBody] TopSellingReportRequestDTO req)
    {
        // Same ungated branch fill as LookToBook.
        if (req.IATABranchId == 0 && (_current.Current()?.IATABranchId ?? 0) > 0)
        {
            req.IATABranchId = _current.Current()!.IATABranchId;
        }
        return await SafeReport(() => _service.GetTopSellingReport(req));
    }

    [HttpPost("topcustomersreport")]
    public async Task<ActionResult<ApiResponse<TransactionReportResultDTO>>> TopCustomersReport([FromBody] TopDetailsReportRequestDTO req)
    {
        // Customers and vendors share one service call; TopType 1 here always overwrites whatever
        // the client sent.
        req.TopType = 1;
        return await SafeReport(() => _service.GetTopDetailsReport(req));
    }

    [HttpPost("topvendorsreport")]
    public async Task<ActionResult<ApiResponse<TransactionReportResultDTO>>> TopVendorsReport([FromBody] TopDetailsReportRequestDTO req)
    {
        // TopType 2 selects the vendor variant and likewise overrides the client's value.
        req.TopType = 2;
        return await SafeReport(() => _service.GetTopDetailsReport(req));
    }

    /// <summary>
    /// Passed through unchanged, with no branch or user defaults.
    /// </summary>
    [HttpPost("geographicalreport")]
    public async Task<ActionResult<ApiResponse<TransactionReportResultDTO>>> GeographicalReport([FromBody] GeographicalReportRequestDTO req)
        => await SafeReport(() => _service.GetGeographicalReport(req));

    [HttpPost("couponusagereport")]
    public async Task<ActionResult<ApiResponse<TransactionReportResultDTO>>> CouponUsageReport([FromBody] CouponUsageReportRequestDTO req)
    {
        // Ungated branch fill written on one line; same behaviour as LookToBook.
        if (req.IATABranchId == 0 && (_current.Current()?.IATABranchId ?? 0) > 0) req.IATABranchId = _current.Current()!.IATABranchId;
        return await SafeReport(() => _service.GetCouponUsageReport(req));
    }

    [HttpPost("redeempointreport")]
    public async Task<ActionResult<ApiResponse<TransactionReportResultDTO>>> RedeemPointReport([FromBody] RedeemPointReportRequestDTO req)
        => await SafeReport(() => _service.GetRedeemPointReport(req));

    [HttpPost("targetincentivereport")]
    public async Task<ActionResult<ApiResponse<TransactionReportResultDTO>>> TargetIncentiveReport([FromBody] TargetIncentiveReportRequestDTO req)
        => await SafeReport(() => _service.GetTargetIncentiveReport(req));

    [HttpPost("loginreport")]
    public async Task<ActionResult<ApiResponse<TransactionReportResultDTO>>> LoginReport([FromBody] LoginReportRequestDTO req)
        => await SafeReport(() => _service.GetLoginReport(req));

    [HttpPost("loginlockreport")]
    public async Task<ActionResult<ApiResponse<TransactionReportResultDTO>>> LoginLockReport([FromBody] LoginLockReportRequestDTO req)
        => await SafeReport(() => _service.GetLoginLockReport(req));

    [HttpPost("logreport")]
    public async Task<ActionResult<ApiResponse<TransactionReportResultDTO>>> LogReport([FromBody] LogViewReportRequestDTO req)
    {
        // Same one-line branch fill before the log view report runs.
        if (req.IATABranchId == 0 && (_current.Current()?.IATABranchId ?? 0) > 0) req.IATABranchId = _current.Current()!.IATABranchId;
        return await SafeReport(() => _service.GetLogViewReport(req));
    }

    [HttpPost("searchreport")]
    public async Task<ActionResult<ApiResponse<TransactionReportResultDTO>>> SearchReport([FromBody] SearchReportRequestDTO req)
        => await SafeReport(() => _service.GetSearchReport(req));

    [HttpPost("trackurlreport")]
    public async Task<ActionResult<ApiResponse<TransactionReportResultDTO>>> TrackUrlReport([FromBody] TrackUrlReportRequestDTO req)
        => await SafeReport(() => _service.GetTrackUrlReport(req));

    [HttpPost("schedulechangereport")]
    public async Task<ActionResult<ApiResponse<TransactionReportResultDTO>>> ScheduleChangeReport([FromBody] ScheduleChangeReportRequestDTO req)
    {
        // Same one-line branch fill before the schedule change report runs.
        if (req.IATABranchId == 0 && (_current.Current()?.IATABranchId ?? 0) > 0) req.IATABranchId = _current.Current()!.IATABranchId;
        return await SafeReport(() => _service.GetScheduleChangeReport(req));
    }

    [HttpPost("segmentcountreport")]
    public async Task<ActionResult<ApiResponse<TransactionReportResultDTO>>> SegmentCountReport([FromBody] SegmentCountReportRequestDTO req)
    {
        // The user id is read before the lambda and captured by it; with no signed-in user the
        // service receives 0.
        var currentUserId = _current.Current()?.UserId ?? 0;
        if (req.IATABranchId == 0 && (_current.Current()?.IATABranchId ?? 0) > 0) req.IATABranchId = _current.Current()!.IATABranchId;
        return await SafeReport(() => _service.GetSegmentCountReport(req, currentUserId));
    }

    [HttpPost("cargoreport")]
    public async Task<ActionResult<ApiResponse<TransactionReportResultDTO>>> CargoReport([FromBody] CargoReportRequestDTO req)
    {
        // Only the user id is supplied; the request's branch is left as the client sent it.
        var currentUserId = _current.Current()?.UserId ?? 0;
        return await SafeReport(() => _service.GetCargoReport(req, currentUserId));
    }

    [HttpPost("spareport")]
    public async Task<ActionResult<ApiResponse<TransactionReportResultDTO>>> SpaReport([FromBody] SpaReportRequestDTO req)
    {
        var currentUserId = _current.Current()?.UserId ?? 0;
        return await SafeReport(() => _service.GetSpaReport(req, currentUserId));
    }

    [HttpPost("offlinemeetreport")]
    public async Task<ActionResult<ApiResponse<TransactionReportResultDTO>>> OfflineMeetReport([FromBody] OfflineMeetReportRequestDTO req)
    {
        var currentUserId = _current.Current()?.UserId ?? 0;
        return await SafeReport(() => _service.GetOfflineMeetReport(req, currentUserId));
    }

    [HttpPost("baggageinsurancereport")]
    public async Task<ActionResult<ApiResponse<TransactionReportResultDTO>>> BaggageInsuranceReport([FromBody] BaggageInsuranceReportRequestDTO req)
    {
        var currentUserId = _current.Current()?.UserId ?? 0;
        return await SafeReport(() => _service.GetBaggageInsuranceReport(req, currentUserId));
    }

    [HttpPost("emailreport")]
    public async Task<ActionResult<ApiResponse<TransactionReportResultDTO>>> EmailReport([FromBody] EmailReportRequestDTO req)
    {
        var currentUserId = _current.Current()?.UserId ?? 0;
        return await SafeReport(() => _service.GetEmailReport(req, currentUserId));
    }

    [HttpPost("whatsappstatusreport")]
    public async Task<ActionResult<ApiResponse<TransactionReportResultDTO>>> WhatsAppStatusReport([FromBody] WhatsAppStatusReportRequestDTO req)
    {
        var currentUserId = _current.Current()?.UserId ?? 0;
        return await SafeReport(() => _service.GetWhatsAppStatusReport(req, currentUserId));
    }

    [HttpPost("traacsreport")]
    public async Task<ActionResult<ApiResponse<TransactionReportResultDTO>>> TraacsReport([FromBody] TraacsReportRequestDTO req)
    {
        // Same user-id capture as the other reports that take a second argument, with no branch
        // fill.
        var currentUserId = _current.Current()?.UserId ?? 0;
        return await SafeReport(() => _service.GetTraacsReport(req, currentUserId));
    }

    [HttpPost("ibmwatsonreport")]
    public async Task<ActionResult<ApiResponse<TransactionReportResultDTO>>> IBMWatsonReport([FromBody] IBMWatsonReportRequestDTO req)
    {
        var currentUserId = _current.Current()?.UserId ?? 0;
        return await SafeReport(() => _service.GetIBMWatsonReport(req, currentUserId));
    }

    [HttpPost("metalooktobookreport")]
    public async Task<ActionResult<ApiResponse<TransactionReportResultDTO>>> MetaLookToBookReport([FromBody] MetaLookToBookReportRequestDTO req)
    {
        var currentUserId = _current.Current()?.UserId ?? 0;
        return await SafeReport(async () => _service.GetMetaLookToBookReport(req, currentUserId));
    }

    [HttpPost("apiquerytrackreport")]
    public async Task<ActionResult<ApiResponse<TransactionReportResultDTO>>> APIQueryTrackReport([FromBody] APIQueryTrackReportRequestDTO req)
    {
        var currentUserId = _current.Current()?.UserId ?? 0;
        // Combines both defaults: the captured user id and the ungated branch fill.
        if (req.IATABranchId == 0 && (_current.Current()?.IATABranchId ?? 0) > 0) req.IATABranchId = _current.Current()!.IATABranchId;
        return await SafeReport(() => _service.GetAPIQueryTrackReport(req, currentUserId));
    }

    [HttpPost("packagebookingsreport")]
    public async Task<ActionResult<ApiResponse<TransactionReportResultDTO>>> PackageBookingsReport([FromBody] PackageBookingsReportRequestDTO req)
    {
        var currentUserId = _current.Current()?.UserId ?? 0;
        // Same user id plus branch fill combination as APIQueryTrackReport.
        if (req.IATABranchId == 0 && (_current.Current()?.IATABranchId ?? 0) > 0) req.IATABranchId = _current.Current()!.IATABranchId;
        return await SafeReport(() => _service.GetPackageBookingsReport(req, currentUserId));
    }

    [HttpPost("inventorypackagemanifestreport")]
    public async Task<ActionResult<ApiResponse<TransactionReportResultDTO>>> InventoryPackageManifestReport([FromBody] InventoryPackageManifestRequestDTO req)
    {
        var currentUserId = _current.Current()?.UserId ?? 0;
        // Same user id plus branch fill combination as APIQueryTrackReport.
        if (req.IATABranchId == 0 && (_current.Current()?.IATABranchId ?? 0) > 0) req.IATABranchId = _current.Current()!.IATABranchId;
        return await SafeReport(() => _service.GetInventoryPackageManifestReport(req, currentUserId));
    }

    /// <summary>
    /// Leaves the request untouched when either date is unset; otherwise
    /// fills in the current user's IATA branch when the request has none.
    /// </summary>
    private void Defaults(dynamic req)
    {
        // Members are bound at run time through dynamic, so any request type with FromDate, ToDate
        // and IATABranchId works. For example, a request with FromDate unset returns here and
        // keeps IATABranchId 0 even when the user has a branch.
        if (req.FromDate == default(DateTime) || req.ToDate == default(DateTime)) return;
        // Current() is read once into a local, so the check and the assignment below see the same
        // user.
        var user = _current.Current();
        // Copies the branch only when the request has none and the user's branch is positive, so
        // an explicit request branch always wins.
        if (req.IATABranchId == 0 && (user?.IATABranchId ?? 0) > 0) req.IATABranchId = user!.IATABranchId;
    }

    /// <summary>
    /// Takes a delegate rather than a task so the service call starts inside the try. That catches
    /// both an exception thrown while starting the call and one raised when the returned task is
    /// awaited. The "400" travels only inside the envelope; the HTTP status stays 200 because the
    /// result goes through Ok, and exception details reach only the log.
    /// </summary>
    private async Task<ActionResult<ApiResponse<TransactionReportResultDTO>>> SafeReport(Func<Task<TransactionReportResultDTO>> fn)
    {
        try { return Ok(Envelope.Ok(await fn())); }
        catch (Exception ex) { _logger.LogError(ex, "Report failed"); return Ok(Envelope.Fail("Report failed", "400")); }
    }
}
