using System.Linq;
using System.Security.Claims;
using Admin.DataTypes.DataKinds;
using Admin.DTO;
using Admin.Models.Common;
using Admin.Models.Requests.FlightBooking;
using Admin.Services.FlightBookings;
using Admin.Repository.FlightBooking;
using AdminApi.Auth;
using AdminApi.Filters;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;

namespace AdminApi.Controllers.Booking.Flight;

/// <summary>
/// Row-action endpoints for the new admin UI.
///
/// Endpoints:
///   GET  /api/flightbookings/{id}/actions                 -> allowed-actions list
///   POST /api/flightbookings/{id}/actions/printticket     -> { url } for the popup
///   POST /api/flightbookings/{id}/actions/viewticket      -> { url } for the popup
///   POST /api/flightbookings/{id}                         -> booking detail
///   POST /api/flightbookings/{id}/actions/{name}          -> NOT_PORTED placeholder
/// </summary>
[ApiController]
[Route("api/flightbookings")]
[Authorize]
[RequireCurrentUser]
public class FlightBookingController : ControllerBase
{
    private readonly IFlightBookingRepository _repository;
    private readonly IFlightBookingActionsService _actions;
    private readonly ICurrentUserAccessor _current;
    private readonly ICurrentUserScope _scope;
    private readonly IPermissionChecker _permissions;
    private readonly ILogger<FlightBookingController> _logger;

    public FlightBookingController(
        IFlightBookingRepository repository,
        IFlightBookingActionsService service,
        ICurrentUserAccessor current,
        ICurrentUserScope scope,
        IPermissionChecker permissions,
        ILogger<FlightBookingController> logger)
    {
        _repository = repository;
        _actions = service;
        _current = current;
        _scope = scope;
        _permissions = permissions;
        _logger = logger;
    }

    /// <summary>
    /// GET /api/flightbookings/{id}/actions[?transactionId=N]
    /// Returns the allowed actions for this booking and this operator. The
    /// optional transactionId query takes precedence over the route parameter
    /// when it is greater than zero.
    /// </summary>
    [HttpGet("{flightBookingId:long}/actions")]
    public async Task<ActionResult<ApiResponse<IReadOnlyList<FlightNextAction>>>> GetActions(
        long flightBookingId,
        [FromQuery] long? transactionId)
    {
        // Resolve the booking detail first so we can verify ownership before
        // exposing ANY action menu.
        var txId = transactionId is > 0 ? transactionId.Value : flightBookingId;
        var detail = await _repository.GetDetail(flightBookingId, txId);

        // IDOR guard for the actions menu too: don't let a `transactionId`
        // query param bypass branch scoping. Same 404-style shape as GetDetail
        // so callers don't learn whether the booking exists.
        if (!BookingAccess.CanSee(_scope, detail.Header.IATABranchId, detail.Header.AgencyId))
        {
            // Log the attempt instead of failing silently.
            var actor = _current.Current();
            _logger.LogWarning(
                "IDOR attempt on action-list: user {UserId} ({UserName}) tried to enumerate actions for FlightBookingId={Id} owned by Branch={Br} Agency={Ag}",
                actor?.UserId, actor?.UserName,
                flightBookingId,
                detail.Header.IATABranchId, detail.Header.AgencyId);
            return Ok(Envelope.Fail(
                $"Booking {flightBookingId} not found", "404"));
        }

        var transactionIdResolved = detail.Header.TransactionId > 0
            ? detail.Header.TransactionId
            : txId;

        // Operator customer type: the first entry of the user's CustomerType
        // list, or 0 when the list is missing or empty.
        int operatorType = _current.Current()?.CustomerType is { Count: > 0 } ct
            ? ct[0]
            : 0;

        // Role-restricted actions are suppressed for operators who don't hold
        // the respective permission. The check is handed to the service as a
        // closure so the service stays free of any ICurrentUserScope/IPermissionChecker
        // dependency.
        var query = new FlightActionQuery
        {
            TransactionId = transactionIdResolved,
            CurrentStatus = detail.Header.TransactionStatus,
            OperatorCustomerType = operatorType,
        };
        var actions = await _actions.GetAllowedActionsAsync(
            query,
            name => _scope.BypassNavFilter || _permissions.Has(name),
            HttpContext.RequestAborted);

        return Ok(Envelope.Ok(actions));
    }

    /// <summary>
    /// POST /api/flightbookings/{id}/actions/printticket → { url } for the popup window.
    /// </summary>
    [HttpPost("{flightBookingId:long}/actions/printticket")]
    public async Task<ActionResult<ApiResponse<Admin.Models.Responses.FlightBooking.TicketUrlResult>>>
        PrintTicket(long flightBookingId, [FromBody] FlightTicketActionRequest body)
        => await TicketUrlEndpoint(flightBookingId, body, _actions.GetPrintTicketUrl);

    /// <summary>
    /// POST /api/flightbookings/{id}/actions/viewticket → { url } for the popup window.
    /// </summary>
    [HttpPost("{flightBookingId:long}/actions/viewticket")]
    public async Task<ActionResult<ApiResponse<Admin.Models.Responses.FlightBooking.TicketUrlResult>>>
        ViewTicket(long flightBookingId, [FromBody] FlightTicketActionRequest body)
        => await TicketUrlEndpoint(flightBookingId, body, _actions.GetViewTicketUrl);

    /// <summary>
    /// Shared body for PrintTicket/ViewTicket: ownership check, build context, resolve URL,
    /// return the standard envelope. The two actions differ only in which builder they call.
    /// </summary>
    private async Task<ActionResult<ApiResponse<Admin.Models.Responses.FlightBooking.TicketUrlResult>>>
        TicketUrlEndpoint(
            long flightBookingId,
            FlightTicketActionRequest body,
            Func<Admin.Services.FlightBookings.FlightBookingActionContext, string?> build)
    {
        // IDOR guard for ticket print/view — a guessed FlightBookingId must NOT
        // return an itinerary URL for a booking the caller doesn't own.
        var detail = await _repository.GetDetail(
            flightBookingId,
            body?.TransactionId ?? flightBookingId);
        if (!BookingAccess.CanSee(_scope, detail.Header.IATABranchId, detail.Header.AgencyId))
        {
            var actor = _current.Current();
            _logger.LogWarning(
                "IDOR attempt on ticket-url action: user {UserId} ({UserName}) tried to act on FlightBookingId={Id} owned by Branch={Br} Agency={Ag}",
                actor?.UserId, actor?.UserName,
                flightBookingId,
                detail.Header.IATABranchId, detail.Header.AgencyId);
            return Ok(Envelope.Fail(
                $"Booking {flightBookingId} not found", "404"));
        }

        var ctx = new Admin.Services.FlightBookings.FlightBookingActionContext
        {
            TransactionId = detail.Header.TransactionId > 0
                ? detail.Header.TransactionId
                : flightBookingId,
            TransactionTypeId = (int)TransactionType.Flight,
            TransactionTypeDetailId = body?.TransactionTypeDetailId ?? 0,
            Culture = string.IsNullOrWhiteSpace(body?.Culture) ? "en" : body!.Culture!,
            HidePrice = body?.HidePrice ?? false,
        };

        var url = build(ctx);
        if (string.IsNullOrEmpty(url))
        {
            // URL not configured or not found — return a structured error envelope
            // so the UI can surface a toast instead of opening a popup pointed at
            // a blank URL.
            return Ok(Envelope.Fail(
                "Ticket print URL is not configured. Set AppSettings:B2BSiteUrl in appsettings.json.",
                "TICKET_URL_NOT_CONFIGURED"));
        }

        var result = new Admin.Models.Responses.FlightBooking.TicketUrlResult { Url = url };
        return Ok(Envelope.Ok(result));
    }

    /// <summary>
    /// POST /api/flightbookings/{id} — body carries { transactionId, transactionTypeDetailId, transactionTypeId }
    /// Returns the full detail view of a flight booking.
    /// </summary>
    [HttpPost("{flightBookingId:long}")]
    public async Task<ActionResult<ApiResponse<FlightBookingDetailDTO>>> GetDetail(
        long flightBookingId,
        [FromBody] GetFlightBookingDetailRequest body)
    {
        // Body carries the TransactionId from FindTransaction.
        // Coalesce to flightBookingId so a request without it
        // still resolves to itself.
        var txId = body?.TransactionId ?? 0;
        if (txId <= 0) txId = flightBookingId;

        var detail = await _repository.GetDetail(flightBookingId, txId);

        // Cross-agency / cross-branch IDOR guard: an agency-scoped agent must NOT
        // be able to read other agencies' bookings just by guessing
        // a transaction_id.
        if (!BookingAccess.CanSee(_scope, detail.Header.IATABranchId, detail.Header.AgencyId))
        {
            // Worth surfacing so the security team can catch ID-guessing
            // patterns across user pools.
            var actor = _current.Current();
            _logger.LogWarning(
                "IDOR attempt: user {UserId} ({UserName}) tried to read FlightBookingId={Id} owned by Branch={Br} Agency={Ag}",
                actor?.UserId, actor?.UserName,
                flightBookingId,
                detail.Header.IATABranchId, detail.Header.AgencyId);
            // Return 404 (not 403) so callers can't enumerate which IDs exist
            // for other agencies.
            return Ok(Envelope.Fail($"Booking {flightBookingId} not found", "404"));
        }

        return Ok(Envelope.Ok(detail));
    }

    /// <summary>
    /// POST /api/flightbookings/{id}/actions/{actionName} → NOT_PORTED placeholder.
    /// Callers get a clear "not yet implemented" envelope instead of a silent 404 or 500.
    /// </summary>
    [HttpPost("{flightBookingId:long}/actions/{actionName}")]
    public ActionResult<ApiResponse<object>> PostAction(long flightBookingId, string actionName)
    {
        return Ok(Envelope.Fail(
            $"Action '{actionName}' is not yet implemented in the new admin. Use the legacy admin for this workflow.",
            "NOT_PORTED"));
    }
}
