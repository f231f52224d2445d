/*
 * Exposes the after-sales actions on one flight booking as POST endpoints under
 * api/flightbookings/{id}/actions. Every action takes the same path: load the booking detail
 * through the repository, ask BookingAccess whether the current scope may see the booking's branch
 * and agency, require a positive TransactionTypeDetailId, then build a service request and hand it
 * to the actions service once. The request is built mostly from the stored header, with only a
 * reason, amounts and a few options taken from the body. Every outcome, including denied access
 * and failed validation, is returned as HTTP 200 with a success or failure envelope.
 */
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Admin.DTO;
using Admin.Models.Common;
using Admin.Models.Requests.FlightBooking;
using Admin.Repository.FlightBooking;
using Admin.Services.FlightBookings;
using AdminApi.Auth;
using AdminApi.Filters;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;

namespace AdminApi.Controllers.Booking.Flight;

/// <summary>
/// [Authorize] applies to every action here, so unauthenticated calls never reach an action body.
/// Each action adds its own RequirePermission name, and two pairs share one: refund with
/// refundtocustomer, and refundoffline with refundamount.
/// </summary>
[ApiController]
[Route("api/flightbookings")]
[Authorize]
[RequireCurrentUser]
public class FlightAfterSalesController : ControllerBase
{
    /// <summary>
    /// Source of the booking detail (header, passengers, payments) that every action reads before
    /// any validation or service call.
    /// </summary>
    private readonly IFlightBookingRepository  _repository;
    /// <summary>
    /// Does the supplier and accounting work; each action calls exactly one of its methods, and
    /// only after both checks pass.
    /// </summary>
    private readonly IFlightBookingActionsService _service;
    /// <summary>
    /// Supplies the acting user for the denial log and for ModifiedBy; every use in this class
    /// tolerates a null user.
    /// </summary>
    private readonly ICurrentUserAccessor _current;
    /// <summary>
    /// The scope handed to BookingAccess.CanSee; together with the booking's own branch and agency
    /// ids, it is the only input to the access decision.
    /// </summary>
    private readonly ICurrentUserScope _scope;
    /// <summary>
    /// Used only for the warning written when the access check fails.
    /// </summary>
    private readonly ILogger<FlightAfterSalesController> _logger;

    /// <summary>
    /// All five dependencies come from dependency injection and are stored unchanged; nothing is
    /// called here.
    /// </summary>
    public FlightAfterSalesController(IFlightBookingRepository repository, IFlightBookingActionsService service,ICurrentUserAccessor current, ICurrentUserScope scope, ILogger<FlightAfterSalesController> logger)
    {
        _repository = repository;
        _service  = service;
        _current = current;
        _scope = scope;
        _logger = logger;
    }

    /// <summary>
    /// Cancels a flight booking at the supplier (iDTicket) and records the refund.
    /// POST /api/flightbookings/{bookingId}/actions/cancel
    /// </summary>
    [HttpPost("{flightBookingId:long}/actions/cancel")]
    [RequirePermission("Flight Booking Cancellation")]
    public async Task<ActionResult<ApiResponse<object>>> CancelBooking(
        long flightBookingId,
        [FromBody] CancelBookingRequest body,
        CancellationToken ct)
    {
        // Loads the booking before anything else. When the body or its TransactionId is null, the
        // booking id doubles as the transaction id, so booking 812 with an empty body is looked up
        // as (812, 812).
        var detail = await _repository.GetDetail(flightBookingId, body?.TransactionId ?? flightBookingId);
        // The access check runs before the TransactionTypeDetailId check, so a user outside the
        // booking's branch or agency gets the not-found reply even when the body is also
        // incomplete.
        if (!BookingAccess.CanSee(_scope, detail.Header.IATABranchId, detail.Header.AgencyId))
        {
            // The user is fetched here only for the log; with no user the warning is still
            // written, with null in the user fields.
            var actor = _current.Current();
            _logger.LogWarning(
                "IDOR attempt on cancel-booking action: user {UserId} ({UserName}) tried to act on FlightBookingId={Id} owned by Branch={Br} Agency={Ag}",
                actor?.UserId, actor?.UserName, flightBookingId,
                detail.Header.IATABranchId, detail.Header.AgencyId);
            // Denied access is reported as not found, with code 404 inside an HTTP 200 envelope,
            // rather than as a forbidden status. The client sees the same envelope shape as any
            // other failure.
            return Ok(Envelope.Fail($"Booking {flightBookingId} not found", "404"));
        }

        // A missing body, a missing field, zero and negative values all collapse to a value of 0
        // or below and are rejected by the same check.
        var txTypeDetailId = body?.TransactionTypeDetailId ?? 0;
        // This check runs before any service call, so a rejected request leaves the supplier
        // untouched.
        if (txTypeDetailId <= 0)
            return Ok(Envelope.Fail(
                "TransactionTypeDetailId is required to cancel a booking.",
                "MISSING_TRANSACTION_DETAIL_ID"));

        // The user is read again because the earlier read happens only on the denial path.
        var authUser   = _current.Current();
        // ModifiedBy becomes the literal "system" both when there is no user and when the user has
        // a null name, so the service always receives a non-null name.
        var modifiedBy = authUser?.UserName ?? "system";

        // Owner ids, email, supplier PNR, route codes and currency come from the stored header,
        // not from the body; the body supplies only the reason and the refund amount, which is
        // passed as sent and may be null. TransactionId prefers the header value when it is
        // positive, then the body value, then the booking id: a header value of 0 with a body
        // TransactionId of 5001 gives 5001. ApiId and PaymentGatewayId are fixed at 0, and
        // UniversalRecord at null. OriginalPaymentReference is the first payment row's reference,
        // or null when there are no payment rows.
        var request = new FlightCancelBookingRequest
        {
            FlightBookingId          = flightBookingId,
            TransactionId            = detail.Header.TransactionId > 0 ? detail.Header.TransactionId : (body?.TransactionId ?? flightBookingId),
            TransactionTypeDetailId  = txTypeDetailId,
            AgencyId                 = detail.Header.AgencyId,
            IATABranchId             = detail.Header.IATABranchId,
            ModifiedBy               = modifiedBy,
            CancellationReason       = body?.Reason,

            Email      = detail.Header.GuestEmail,
            ApiId             = 0,
            SupplierPnr  = detail.Header.SupplierPNR,
            UniversalRecord    = null,
            StartPoint            = detail.Header.OrginCode,
            EndPoint              = detail.Header.DestinationCode,
            PaymentGatewayId              = 0,
            OriginalPaymentReference      = detail.Payments.FirstOrDefault()?.TransactionReference,
            RefundAmount             = body?.RefundAmount,
            Currency = detail.Header.Currency,
        };

        // The request's cancellation token is handed to the service; the controller itself never
        // checks it.
        var result = await _service.CancelBookingAsync(request, ct).ConfigureAwait(false);
        // refundSuccess and refundMessage are returned as separate fields next to the overall
        // message, so the client reads the refund outcome apart from the cancellation outcome.
        if (result.Success)
            return Ok(Envelope.Ok(
                new
                {
                    refundReferenceId = result.RefundReferenceId,
                    refundSuccess     = result.RefundSuccess,
                    refundMessage     = result.RefundMessage,
                    gdsMessage        = result.GdsMessage
                },
                result.Message));
        // Failures relay the service's message and code unchanged, still as HTTP 200.
        return Ok(Envelope.Fail(result.Message, result.Code));
    }


    /// <summary>
    /// Voids the selected ticket(s) on a flight booking at the supplier (iDTicket VoidTicket)
    /// and records the refund.
    /// POST /api/flightbookings/{bookingId}/actions/void
    /// </summary>
    [HttpPost("{flightBookingId:long}/actions/void")]
    [RequirePermission("Ticket Void Action")]
    public async Task<ActionResult<ApiResponse<object>>> VoidTicket(
        long flightBookingId,
        [FromBody] VoidTicketRequest body,
        CancellationToken ct)
    {
        // Same load-then-check order as cancel; the loaded passenger list is needed again below to
        // build the default ticket list.
        var detail = await _repository.GetDetail(flightBookingId, body?.TransactionId ?? flightBookingId);
        if (!BookingAccess.CanSee(_scope, detail.Header.IATABranchId, detail.Header.AgencyId))
        {
            var actor = _current.Current();
            _logger.LogWarning(
                "IDOR attempt on void-ticket action: user {UserId} ({UserName}) tried to act on FlightBookingId={Id} owned by Branch={Br} Agency={Ag}",
                actor?.UserId, actor?.UserName, flightBookingId,
                detail.Header.IATABranchId, detail.Header.AgencyId);
            return Ok(Envelope.Fail($"Booking {flightBookingId} not found", "404"));
        }

        // Rejected on the same collapsed value of 0 or below as cancel, with a void-specific
        // message.
        var txTypeDetailId = body?.TransactionTypeDetailId ?? 0;
        if (txTypeDetailId <= 0)
            return Ok(Envelope.Fail(
                "TransactionTypeDetailId is required to void a ticket.",
                "MISSING_TRANSACTION_DETAIL_ID"));

        // Same ModifiedBy rule as cancel: a user name, else "system".
        var authUser   = _current.Current();
        var modifiedBy = authUser?.UserName ?? "system";

        // Built from the stored header as in cancel, but with no refund amount. For TicketNumbers,
        // ?? reacts only to null: an empty list in the body is sent as an empty list, not as
        // void-all. In the fallback, passengers whose ticket number is null, empty or whitespace
        // are left out, so three passengers with one unticketed yield two numbers.
        var request = new FlightVoidTicketRequest
        {
            FlightBookingId          = flightBookingId,
            TransactionId            = detail.Header.TransactionId > 0 ? detail.Header.TransactionId : (body?.TransactionId ?? flightBookingId),
            TransactionTypeDetailId  = txTypeDetailId,
            AgencyId                 = detail.Header.AgencyId,
            IATABranchId             = detail.Header.IATABranchId,
            ModifiedBy               = modifiedBy,
            VoidReason               = body?.Reason,

            Email      = detail.Header.GuestEmail,
            ApiId             = 0,
            SupplierPnr  = detail.Header.SupplierPNR,
            UniversalRecord    = null,
            StartPoint            = detail.Header.OrginCode,
            EndPoint              = detail.Header.DestinationCode,

            // null list => void all ticketed passengers; otherwise void the chosen tickets.
            TicketNumbers = body?.TicketNumbers ?? detail.Passengers
                .Where(p => !string.IsNullOrWhiteSpace(p.TicketNumber))
                .Select(p => p.TicketNumber)
                .ToList(),

            PaymentGatewayId = 0,
            OriginalPaymentReference = detail.Payments.FirstOrDefault()?.TransactionReference
        };

        // One service call per request. The reply mirrors cancel, but with the void reference,
        // flag and message.
        var result = await _service.VoidTicketAsync(request, ct).ConfigureAwait(false);
        if (result.Success)
            return Ok(Envelope.Ok(
                new
                {
                    voidReferenceId = result.VoidReferenceId,
                    voidSuccess     = result.VoidSuccess,
                    voidMessage     = result.VoidMessage,
                    gdsMessage      = result.GdsMessage
                },
                result.Message));
        // Service failures pass through with their own message and code.
        return Ok(Envelope.Fail(result.Message, result.Code));
    }

    /// <summary>
    /// Pulls the current state of a booked PNR off the supplier (iDTicket RetrievePNR) and
    /// reconciles the local records (supplier PNR + airline PNR, status, fare breakdown,
    /// per-segment/passenger fares, ticket numbers, taxes).
    /// POST /api/flightbookings/{bookingId}/actions/retrievebooking
    /// </summary>
    [HttpPost("{flightBookingId:long}/actions/retrievebooking")]
    [RequirePermission("Retrieve Booked PNR")]
    public async Task<ActionResult<ApiResponse<object>>> RetrieveBooking(
        long flightBookingId,
        [FromBody] RetrieveBookingRequest body,
        CancellationToken ct)
    {
        // The loaded header also supplies both PNRs that are sent to the supplier below.
        var detail = await _repository.GetDetail(flightBookingId, body?.TransactionId ?? flightBookingId);
        if (!BookingAccess.CanSee(_scope, detail.Header.IATABranchId, detail.Header.AgencyId))
        {
            var actor = _current.Current();
            _logger.LogWarning(
                "IDOR attempt on retrieve-booking action: user {UserId} ({UserName}) tried to act on FlightBookingId={Id} owned by Branch={Br} Agency={Ag}",
                actor?.UserId, actor?.UserName, flightBookingId,
                detail.Header.IATABranchId, detail.Header.AgencyId);
            return Ok(Envelope.Fail($"Booking {flightBookingId} not found", "404"));
        }

        // Same guard as the other actions, here with a retrieve-specific message.
        var txTypeDetailId = body?.TransactionTypeDetailId ?? 0;
        if (txTypeDetailId <= 0)
            return Ok(Envelope.Fail(
                "TransactionTypeDetailId is required to retrieve a PNR.",
                "MISSING_TRANSACTION_DETAIL_ID"));

        var authUser   = _current.Current();
        var modifiedBy = authUser?.UserName ?? "system";

        // Sends both AirlinePNR (as Pnr) and SupplierPNR, plus the route codes. No amount or
        // payment data is included, since this action only refreshes the local records.
        var request = new Admin.Services.FlightBookings.FlightRetrieveBookingRequest
        {
            FlightBookingId         = flightBookingId,
            TransactionId            = detail.Header.TransactionId > 0 ? detail.Header.TransactionId : (body?.TransactionId ?? flightBookingId),
            TransactionTypeDetailId = txTypeDetailId,
            AgencyId                = detail.Header.AgencyId,
            IATABranchId            = detail.Header.IATABranchId,
            ModifiedBy              = modifiedBy,
            Email     = detail.Header.GuestEmail,
            ApiId            = 0,
            Pnr   = detail.Header.AirlinePNR,
            SupplierPnr = detail.Header.SupplierPNR,
            UniversalRecord   = null,
            StartPoint           = detail.Header.OrginCode,
            EndPoint             = detail.Header.DestinationCode
        };

        // The service result carries the reference id and refresh time that are returned on
        // success.
        var result = await _service.RetrieveBookingAsync(request, ct).ConfigureAwait(false);
        // gdsMessage repeats result.Message, the same text used as the envelope message, because
        // this result type is read for no separate supplier message.
        if (result.Success)
            return Ok(Envelope.Ok(
                new
                {
                    gdsReferenceId = result.GdsReferenceId,
                    refreshedAt    = result.RefreshedAt,
                    gdsMessage     = result.Message
                },
                result.Message));
        // Service failures pass through unchanged.
        return Ok(Envelope.Fail(result.Message, result.Code));
    }

    /// <summary>
    /// Sends an amend request for the booking on the supplier (iDTicket AmendRequest).
    /// The supplier replies with a chargeable amount; the amount left after the admin
    /// deducts supplier commission / processing fee / company charge is what the
    /// customer pays to complete the amendment.
    /// POST /api/flightbookings/{bookingId}/actions/amendrequest
    /// </summary>
    [HttpPost("{flightBookingId:long}/actions/amendrequest")]
    [RequirePermission("Flight Amend Request")]
    public Task<ActionResult<ApiResponse<object>>> AmendRequest(
        long flightBookingId,
        [FromBody] AmendRequestRequest body,
        CancellationToken ct)
        => AmendEndpoint(flightBookingId, body, isSendVariant: false, logLabel: "amend-request", ct);

    /// <summary>
    /// Dispatches a previously created/confirmed amend request to the supplier (iDTicket
    /// SendAmendRequest). Same chargeable-amount model as /actions/amendrequest.
    /// POST /api/flightbookings/{bookingId}/actions/sendamendrequest
    /// </summary>
    [HttpPost("{flightBookingId:long}/actions/sendamendrequest")]
    [RequirePermission("Flight Amend Flow And Action")]
    public Task<ActionResult<ApiResponse<object>>> SendAmendRequest(
        long flightBookingId,
        [FromBody] AmendRequestRequest body,
        CancellationToken ct)
        => AmendEndpoint(flightBookingId, body, isSendVariant: true, logLabel: "send-amend-request", ct);

    /// <summary>
    /// Shared body of the amendrequest and sendamendrequest routes. The two differ only in the
    /// permission on their route, the service method chosen through isSendVariant, and logLabel,
    /// which appears only in the denial warning.
    /// </summary>
    private async Task<ActionResult<ApiResponse<object>>> AmendEndpoint(
        long flightBookingId, AmendRequestRequest body,
        bool isSendVariant, string logLabel, CancellationToken ct)
    {
        // Same transaction id fallback as the other actions: body TransactionId, else the booking
        // id.
        var detail = await _repository.GetDetail(flightBookingId, body?.TransactionId ?? flightBookingId);
        if (!BookingAccess.CanSee(_scope, detail.Header.IATABranchId, detail.Header.AgencyId))
        {
            var actor = _current.Current();
            // logLabel is the first template value, so the warning names which of the two routes
            // was denied.
            _logger.LogWarning(
                "IDOR attempt on {Label} action: user {UserId} ({UserName}) tried FlightBookingId={Id} owned by Branch={Br} Agency={Ag}",
                logLabel, actor?.UserId, actor?.UserName, flightBookingId,
                detail.Header.IATABranchId, detail.Header.AgencyId);
            return Ok(Envelope.Fail($"Booking {flightBookingId} not found", "404"));
        }

        // One message serves both variants.
        var txTypeDetailId = body?.TransactionTypeDetailId ?? 0;
        if (txTypeDetailId <= 0)
            return Ok(Envelope.Fail(
                "TransactionTypeDetailId is required to amend a booking.",
                "MISSING_TRANSACTION_DETAIL_ID"));

        var authUser   = _current.Current();
        var modifiedBy = authUser?.UserName ?? "system";

        // The body's Reason becomes AmendmentDescription. No amount, payment reference or airline
        // PNR is sent; only the supplier PNR and route identify the booking to the supplier.
        var request = new FlightAmendRequestRequest
        {
            FlightBookingId          = flightBookingId,
            TransactionId            = detail.Header.TransactionId > 0 ? detail.Header.TransactionId : (body?.TransactionId ?? flightBookingId),
            TransactionTypeDetailId  = txTypeDetailId,
            AgencyId                 = detail.Header.AgencyId,
            IATABranchId             = detail.Header.IATABranchId,
            ModifiedBy               = modifiedBy,
            AmendmentDescription     = body?.Reason,
            Email      = detail.Header.GuestEmail,
            ApiId             = 0,
            SupplierPnr  = detail.Header.SupplierPNR,
            UniversalRecord    = null,
            StartPoint            = detail.Header.OrginCode,
            EndPoint              = detail.Header.DestinationCode,
        };

        // true selects SendAmendRequestAsync (sendamendrequest) and false selects
        // AmendRequestAsync (amendrequest). Only one of the two is awaited.
        var result = isSendVariant
            ? await _service.SendAmendRequestAsync(request, ct).ConfigureAwait(false)
            : await _service.AmendRequestAsync(request, ct).ConfigureAwait(false);

        // Both variants share this reply shape: the reference id and the supplier message.
        if (result.Success)
            return Ok(Envelope.Ok(new { gdsReferenceId = result.GdsReferenceId, gdsMessage = result.GdsMessage }, result.Message));
        return Ok(Envelope.Fail(result.Message, result.Code));
    }

    /// <summary>
    /// Pushes the booking's fare/charge accounting (agency credit transactions plus the
    /// booking's passenger + selected payment rows) to Traacs so it lands in the right GL.
    /// POST /api/flightbookings/{bookingId}/actions/pushtotraacs
    /// </summary>
    [HttpPost("{flightBookingId:long}/actions/pushtotraacs")]
    [RequirePermission("Traacs Edit Option")]
    public async Task<ActionResult<ApiResponse<object>>> PushToTraacs(
        long flightBookingId,
        [FromBody] PushToTraacsRequest body,
        CancellationToken ct)
    {
        // Loads and checks the booking exactly like the supplier actions, even though this one
        // pushes accounting data.
        var detail = await _repository.GetDetail(flightBookingId, body?.TransactionId ?? flightBookingId);
        if (!BookingAccess.CanSee(_scope, detail.Header.IATABranchId, detail.Header.AgencyId))
        {
            var actor = _current.Current();
            _logger.LogWarning(
                "IDOR attempt on push-to-traacs action: user {UserId} ({UserName}) tried FlightBookingId={Id} owned by Branch={Br} Agency={Ag}",
                actor?.UserId, actor?.UserName, flightBookingId,
                detail.Header.IATABranchId, detail.Header.AgencyId);
            return Ok(Envelope.Fail($"Booking {flightBookingId} not found", "404"));
        }

        // Required here as for every other action.
        var txTypeDetailId = body?.TransactionTypeDetailId ?? 0;
        if (txTypeDetailId <= 0)
            return Ok(Envelope.Fail(
                "TransactionTypeDetailId is required to push to Traacs.",
                "MISSING_TRANSACTION_DETAIL_ID"));

        // The override stays null unless the body has non-blank text that parses, ignoring case,
        // as a TraacsPayloadKind. Unknown text is dropped without an error, and the push goes
        // ahead with no override.
        Admin.Services.Traacs.TraacsPayloadKind? payloadKindOverride = null;
        // body! holds here because IsNullOrWhiteSpace returned false for
        // body?.PayloadKindOverride, which rules out a null body. Enum.TryParse also accepts
        // numeric text.
        if (!string.IsNullOrWhiteSpace(body?.PayloadKindOverride) &&
            global::System.Enum.TryParse<Admin.Services.Traacs.TraacsPayloadKind>(body!.PayloadKindOverride, ignoreCase: true, out var parsedKind))
        {
            payloadKindOverride = parsedKind;
        }

        // The user name is read only after the override is parsed, so it does not depend on the
        // override.
        var authUser   = _current.Current();
        var modifiedBy = authUser?.UserName ?? "system";

        // Amount and Currency are the stored booking total and currency, and BookingStatusCode is
        // the stored TransactionStatus. Pnr uses the airline PNR and falls back to the supplier
        // PNR only when the airline PNR is null, so an empty airline PNR is still sent as it is.
        var request = new FlightPushToTraacsRequest
        {
            FlightBookingId              = flightBookingId,
            TransactionId                = detail.Header.TransactionId > 0 ? detail.Header.TransactionId : (body?.TransactionId ?? flightBookingId),
            TransactionTypeDetailId      = txTypeDetailId,
            AgencyId                     = detail.Header.AgencyId,
            IATABranchId                 = detail.Header.IATABranchId,
            ModifiedBy                   = modifiedBy,
            Email          = detail.Header.GuestEmail,
            BookingStatusCode = detail.Header.TransactionStatus,
            Amount         = detail.Header.TotalAmount,
            Currency       = detail.Header.Currency,
            Pnr            = detail.Header.AirlinePNR ?? detail.Header.SupplierPNR,
            PayloadKindOverride = payloadKindOverride
        };

        // Only this call pushes anything; all earlier steps only read and validate.
        var result = await _service.PushToTraacsAsync(request, ct).ConfigureAwait(false);

        // payloadKind echoes the kind the service reports, so the client can see the kind used
        // whether or not an override was given.
        if (result.Success)
            return Ok(Envelope.Ok(
                new
                {
                    traacsReferenceId = result.TraacsReferenceId,
                    pushedAt          = result.PushedAt,
                    payloadKind       = result.PayloadKind
                },
                result.Message));
        // Service failures pass through with their own code.
        return Ok(Envelope.Fail(result.Message, result.Code));
    }

    /// <summary>
    /// Sends a refund flow request for the booking on the supplier (iDTicket RefundBooking).
    /// The supplier returns a refundable amount; the admin enters that same amount and the
    /// refund is settled. The operator account earns nothing from the refund.
    /// POST /api/flightbookings/{bookingId}/actions/refund
    /// </summary>
    [HttpPost("{flightBookingId:long}/actions/refund")]
    [RequirePermission("Flight Refund Received")]
    public async Task<ActionResult<ApiResponse<object>>> RefundBooking(
        long flightBookingId,
        [FromBody] RefundBookingRequest body,
        CancellationToken ct)
    {
        // Same load and access sequence; the stored total and payments read here feed the refund
        // request.
        var detail = await _repository.GetDetail(flightBookingId, body?.TransactionId ?? flightBookingId);
        if (!BookingAccess.CanSee(_scope, detail.Header.IATABranchId, detail.Header.AgencyId))
        {
            var actor = _current.Current();
            _logger.LogWarning(
                "IDOR attempt on refund-booking action: user {UserId} ({UserName}) tried to act on FlightBookingId={Id} owned by Branch={Br} Agency={Ag}",
                actor?.UserId, actor?.UserName, flightBookingId,
                detail.Header.IATABranchId, detail.Header.AgencyId);
            return Ok(Envelope.Fail($"Booking {flightBookingId} not found", "404"));
        }

        // Same guard and wording as the offline refund action.
        var txTypeDetailId = body?.TransactionTypeDetailId ?? 0;
        if (txTypeDetailId <= 0)
            return Ok(Envelope.Fail(
                "TransactionTypeDetailId is required to refund a booking.",
                "MISSING_TRANSACTION_DETAIL_ID"));

        var authUser   = _current.Current();
        var modifiedBy = authUser?.UserName ?? "system";

        // Unlike cancel, no supplier PNR or route is sent. The body's RefundAmount, which may be
        // null, travels with BookingTotalAmount (the stored total), the stored currency and the
        // first payment row's reference, and the gateway id is fixed at 0.
        var request = new FlightRefundBookingRequest
        {
            FlightBookingId          = flightBookingId,
            TransactionId            = detail.Header.TransactionId > 0 ? detail.Header.TransactionId : (body?.TransactionId ?? flightBookingId),
            TransactionTypeDetailId  = txTypeDetailId,
            AgencyId                 = detail.Header.AgencyId,
            IATABranchId             = detail.Header.IATABranchId,
            ModifiedBy               = modifiedBy,
            RefundReason             = body?.Reason,
            Email      = detail.Header.GuestEmail,
            PaymentGatewayId              = 0,
            OriginalPaymentReference      = detail.Payments.FirstOrDefault()?.TransactionReference,
            RefundAmount             = body?.RefundAmount,
            BookingTotalAmount       = detail.Header.TotalAmount,
            Currency                 = detail.Header.Currency,
        };

        // The single service call that performs the refund flow.
        var result = await _service.RefundBookingAsync(request, ct).ConfigureAwait(false);

        // refundedAmount and refundedCurrency come from the service result, not from the body, so
        // they report what the service settled rather than what was asked for.
        if (result.Success)
            return Ok(Envelope.Ok(
                new
                {
                    refundReferenceId = result.RefundReferenceId,
                    refundedAmount    = result.RefundedAmount,
                    refundedCurrency  = result.RefundedCurrency,
                    refundSuccess     = result.RefundSuccess,
                    refundMessage     = result.RefundMessage
                },
                result.Message));
        // Service failures pass through unchanged.
        return Ok(Envelope.Fail(result.Message, result.Code));
    }

    /// <summary>
    /// Records a refund that was already settled offline (no gateway call) for a flight
    /// booking. The operator account earns nothing from the refund; cancellation charges
    /// are recorded as agency/company debits.
    /// POST /api/flightbookings/{bookingId}/actions/refundoffline
    /// </summary>
    [HttpPost("{flightBookingId:long}/actions/refundoffline")]
    [RequirePermission("RefundTicket")]
    public async Task<ActionResult<ApiResponse<object>>> RefundOffline(
        long flightBookingId,
        [FromBody] RefundOfflineRequest body,
        CancellationToken ct)
    {
        // Same load and access sequence as the other refund actions.
        var detail = await _repository.GetDetail(flightBookingId, body?.TransactionId ?? flightBookingId);
        if (!BookingAccess.CanSee(_scope, detail.Header.IATABranchId, detail.Header.AgencyId))
        {
            var actor = _current.Current();
            _logger.LogWarning(
                "IDOR attempt on refund-offline action: user {UserId} ({UserName}) tried FlightBookingId={Id} owned by Branch={Br} Agency={Ag}",
                actor?.UserId, actor?.UserName, flightBookingId,
                detail.Header.IATABranchId, detail.Header.AgencyId);
            return Ok(Envelope.Fail($"Booking {flightBookingId} not found", "404"));
        }

        // Shares its message and code with the refund action, so only the route tells the two
        // failures apart.
        var txTypeDetailId = body?.TransactionTypeDetailId ?? 0;
        if (txTypeDetailId <= 0)
            return Ok(Envelope.Fail(
                "TransactionTypeDetailId is required to refund a booking.",
                "MISSING_TRANSACTION_DETAIL_ID"));

        var authUser   = _current.Current();
        var modifiedBy = authUser?.UserName ?? "system";

        // Each body passenger line becomes a PassengerRefundLine: null CancelChargeAgency,
        // RefundAmountFromAgency and CancelChargeCompany turn into 0, and RefundAmount is kept as
        // sent. A line with CancelChargeAgency 25 and nothing else is sent as 25, 0, 0. With no
        // PassengerRefunds list in the body, the whole ?. chain yields null; an empty list stays
        // empty.
        var request = new FlightRefundOfflineRequest
        {
            FlightBookingId          = flightBookingId,
            TransactionId            = detail.Header.TransactionId > 0 ? detail.Header.TransactionId : (body?.TransactionId ?? flightBookingId),
            TransactionTypeDetailId  = txTypeDetailId,
            AgencyId                 = detail.Header.AgencyId,
            IATABranchId             = detail.Header.IATABranchId,
            ModifiedBy               = modifiedBy,
            RefundReason             = body?.Reason,
            Email      = detail.Header.GuestEmail,
            PassengerRefunds = body?.PassengerRefunds
                ?.Select(p => new PassengerRefundLine
                {
                    PassengerId           = p.PassengerId,
                    RefundAmount          = p.RefundAmount,
                    CancelChargeAgency    = p.CancelChargeAgency ?? 0m,
                    RefundAmountFromAgency = p.RefundAmountFromAgency ?? 0m,
                    CancelChargeCompany   = p.CancelChargeCompany ?? 0m,
                })
                .ToList(),
            TotalRefundAmount        = body?.TotalRefundAmount,
            BookingTotalAmount       = detail.Header.TotalAmount,
            Currency                 = detail.Header.Currency,
        };

        // No payment reference or gateway id is part of this request; the service receives only
        // amounts, passenger lines and stored booking values.
        var result = await _service.RefundOfflineAsync(request, ct).ConfigureAwait(false);

        // passengersProcessed and finalStatus come from the service, so the client learns how many
        // lines were applied and the resulting status.
        if (result.Success)
            return Ok(Envelope.Ok(
                new
                {
                    refundedAmount      = result.RefundedAmount,
                    refundedCurrency    = result.RefundedCurrency,
                    passengersProcessed = result.PassengersProcessed,
                    finalStatus         = result.FinalStatus
                },
                result.Message));
        // Service failures pass through unchanged.
        return Ok(Envelope.Fail(result.Message, result.Code));
    }

    /// <summary>
    /// Finalises a refund the admin has already received from the supplier — writes the
    /// agency credit to the client account (appears in the agency ledger) and blocks the
    /// booking transaction detail. Runs no gateway call (the refund happens at the supplier
    /// outside the gateway flow). The operator account earns nothing from the refund.
    /// POST /api/flightbookings/{bookingId}/actions/refundtocustomer
    /// </summary>
    [HttpPost("{flightBookingId:long}/actions/refundtocustomer")]
    [RequirePermission("Flight Refund Received")]
    public async Task<ActionResult<ApiResponse<object>>> RefundToCustomer(
        long flightBookingId,
        [FromBody] RefundToCustomerRequest body,
        CancellationToken ct)
    {
        // Same load and access sequence as the other actions.
        var detail = await _repository.GetDetail(flightBookingId, body?.TransactionId ?? flightBookingId);
        if (!BookingAccess.CanSee(_scope, detail.Header.IATABranchId, detail.Header.AgencyId))
        {
            var actor = _current.Current();
            // Unlike most actions here, this warning logs only the user and the booking id, not
            // the owning branch and agency.
            _logger.LogWarning(
                "IDOR attempt on refund-to-customer action: user {UserId} ({UserName}) tried FlightBookingId={Id}",
                actor?.UserId, actor?.UserName, flightBookingId);
            return Ok(Envelope.Fail($"Booking {flightBookingId} not found", "404"));
        }

        // Required here as for every other action.
        var txTypeDetailId = body?.TransactionTypeDetailId ?? 0;
        if (txTypeDetailId <= 0)
            return Ok(Envelope.Fail(
                "TransactionTypeDetailId is required to finalise the refund.",
                "MISSING_TRANSACTION_DETAIL_ID"));

        var authUser   = _current.Current();
        var modifiedBy = authUser?.UserName ?? "system";

        // ForceWalletCredit is false when the body or the field is null, and RefundPaymentMode is
        // passed as raw text without a check here. As in the other refund actions, the gateway id
        // is fixed at 0 and the first payment row's reference is sent.
        var request = new FlightRefundToCustomerRequest
        {
            FlightBookingId          = flightBookingId,
            TransactionId            = detail.Header.TransactionId > 0 ? detail.Header.TransactionId : (body?.TransactionId ?? flightBookingId),
            TransactionTypeDetailId  = txTypeDetailId,
            AgencyId                 = detail.Header.AgencyId,
            IATABranchId             = detail.Header.IATABranchId,
            ModifiedBy               = modifiedBy,
            RefundReason             = body?.Reason,
            Email      = detail.Header.GuestEmail,
            PaymentGatewayId              = 0,
            OriginalPaymentReference      = detail.Payments.FirstOrDefault()?.TransactionReference,
            RefundAmount             = body?.RefundAmount,
            BookingTotalAmount       = detail.Header.TotalAmount,
            Currency                 = detail.Header.Currency,
            RefundPaymentMode        = body?.RefundPaymentMode,
            ForceWalletCredit        = body?.ForceWalletCredit ?? false,
        };

        // Calls RefundedToCustomerAsync, a service method separate from the one used by the refund
        // route, even though both routes share a permission.
        var result = await _service.RefundedToCustomerAsync(request, ct).ConfigureAwait(false);

        // Both refundReferenceId and walletReferenceId are returned, together with creditPath, so
        // the client can show whichever the service filled.
        if (result.Success)
            return Ok(Envelope.Ok(
                new
                {
                    refundedAmount    = result.RefundedAmount,
                    refundedCurrency  = result.RefundedCurrency,
                    creditPath        = result.CreditPath,
                    refundReferenceId = result.RefundReferenceId,
                    walletReferenceId = result.WalletReferenceId
                },
                result.Message));
        // Service failures pass through unchanged.
        return Ok(Envelope.Fail(result.Message, result.Code));
    }


    /// <summary>
    /// Amount-based supplier RefundBooking (iDTicket POST_REFBOOK §2.8.2): the supplier
    /// returns a refundable amount; the admin distributes that amount across the booking's
    /// passenger(s) (per-passenger amounts). The operator account earns nothing from the refund.
    /// POST /api/flightbookings/{bookingId}/actions/refundamount
    /// </summary>
    [HttpPost("{flightBookingId:long}/actions/refundamount")]
    [RequirePermission("RefundTicket")]
    public async Task<ActionResult<ApiResponse<object>>> RefundAmount(
        long flightBookingId,
        [FromBody] RefundAmountRequest body,
        CancellationToken ct)
    {
        // Same load and access sequence as the other actions.
        var detail = await _repository.GetDetail(flightBookingId, body?.TransactionId ?? flightBookingId);
        if (!BookingAccess.CanSee(_scope, detail.Header.IATABranchId, detail.Header.AgencyId))
        {
            var actor = _current.Current();
            // Like refundtocustomer, this warning omits the owning branch and agency.
            _logger.LogWarning(
                "IDOR attempt on refund-amount action: user {UserId} ({UserName}) tried FlightBookingId={Id}",
                actor?.UserId, actor?.UserName, flightBookingId);
            return Ok(Envelope.Fail($"Booking {flightBookingId} not found", "404"));
        }

        // Required before the distribution is read.
        var txTypeDetailId = body?.TransactionTypeDetailId ?? 0;
        if (txTypeDetailId <= 0)
            return Ok(Envelope.Fail(
                "TransactionTypeDetailId is required to distribute a refund amount.",
                "MISSING_TRANSACTION_DETAIL_ID"));

        var authUser   = _current.Current();
        var modifiedBy = authUser?.UserName ?? "system";

        // Each distribution line carries only a passenger id and an amount, and a null
        // Distribution stays null. TotalRefundAmount and the lines are passed as sent: two lines
        // of 100 and 150 with a total of 250 reach the service unchanged. No payment reference or
        // gateway id is included.
        var request = new FlightRefundAmountRequest
        {
            FlightBookingId         = flightBookingId,
            TransactionId           = detail.Header.TransactionId > 0 ? detail.Header.TransactionId : (body?.TransactionId ?? flightBookingId),
            TransactionTypeDetailId = txTypeDetailId,
            AgencyId                = detail.Header.AgencyId,
            IATABranchId            = detail.Header.IATABranchId,
            ModifiedBy              = modifiedBy,
            RefundReason            = body?.Reason,
            Email     = detail.Header.GuestEmail,
            TotalRefundAmount       = body?.TotalRefundAmount,
            Distribution            = body?.Distribution?
                .Select(d => new Admin.Services.FlightBookings.RefundAmountLine
                {
                    PassengerId = d.PassengerId,
                    Amount      = d.Amount
                })
                .ToList(),
            BookingTotalAmount      = detail.Header.TotalAmount,
            Currency                = detail.Header.Currency,
            RefundPaymentMode       = body?.RefundPaymentMode,
        };

        // The single service call that applies the distribution.
        var result = await _service.RefundAmountAsync(request, ct).ConfigureAwait(false);

        // walletReferenceId is returned with the amount, currency, passenger count and final
        // status from the service.
        if (result.Success)
            return Ok(Envelope.Ok(
                new
                {
                    refundedAmount      = result.RefundedAmount,
                    refundedCurrency    = result.RefundedCurrency,
                    passengersProcessed = result.PassengersProcessed,
                    finalStatus         = result.FinalStatus,
                    walletReferenceId   = result.WalletReferenceId
                },
                result.Message));
        // Service failures pass through unchanged.
        return Ok(Envelope.Fail(result.Message, result.Code));
    }

    /// <summary>
    /// Splits the selected passengers off a booking into a brand-new PNR at the supplier
    /// (iDTicket SplitPNR) — new modified-booking record, new TX / booking detail / new
    /// OnlineOrderRef, plus an AmendmentType note and agency cancellation/processing/amend
    /// charges on the new PNR; the selected passengers are replaced with new booking
    /// passengers holding the supplier-issued pax ids, and the Traacs void/sale file
    /// sequence advances. The browser then navigates to the new booking's page.
    /// POST /api/flightbookings/{bookingId}/actions/splitpnr
    /// </summary>
    [HttpPost("{flightBookingId:long}/actions/splitpnr")]
    [RequirePermission("Split PNR")]
    public async Task<ActionResult<ApiResponse<object>>> SplitPnr(
        long flightBookingId,
        [FromBody] SplitPnrRequest body,
        CancellationToken ct)
    {
        // Same load and access sequence; the stored PNRs and route read here go into the split
        // request.
        var detail = await _repository.GetDetail(flightBookingId, body?.TransactionId ?? flightBookingId);
        if (!BookingAccess.CanSee(_scope, detail.Header.IATABranchId, detail.Header.AgencyId))
        {
            var actor = _current.Current();
            _logger.LogWarning(
                "IDOR attempt on split-pnr action: user {UserId} ({UserName}) tried FlightBookingId={Id} owned by Branch={Br} Agency={Ag}",
                actor?.UserId, actor?.UserName, flightBookingId,
                detail.Header.IATABranchId, detail.Header.AgencyId);
            return Ok(Envelope.Fail($"Booking {flightBookingId} not found", "404"));
        }

        // Checked before the passenger selection, so a request missing both fields reports this
        // error first.
        var txTypeDetailId = body?.TransactionTypeDetailId ?? 0;
        if (txTypeDetailId <= 0)
            return Ok(Envelope.Fail(
                "TransactionTypeDetailId is required to split a booking.",
                "MISSING_TRANSACTION_DETAIL_ID"));

        // A null list becomes an empty array, so a missing body, a missing field and an empty
        // array all fail with NO_PASSENGERS_SELECTED before any supplier call.
        var paxIdsToSplit = body?.PassengerIdsToSplit ?? global::System.Array.Empty<long>();
        if (paxIdsToSplit.Length == 0)
            return Ok(Envelope.Fail(
                "Select at least one passenger to split off into a new PNR.",
                "NO_PASSENGERS_SELECTED"));

        // Same ModifiedBy rule: a user name, else "system".
        var authUser   = _current.Current();
        var modifiedBy = authUser?.UserName ?? "system";

        // The selected passenger ids are passed as sent. As in retrieve, both the airline and the
        // supplier PNR go to the service, with ApiId 0 and no UniversalRecord.
        var request = new FlightSplitPnrRequest
        {
            FlightBookingId         = flightBookingId,
            TransactionId           = detail.Header.TransactionId > 0 ? detail.Header.TransactionId : (body?.TransactionId ?? flightBookingId),
            TransactionTypeDetailId = txTypeDetailId,
            AgencyId                = detail.Header.AgencyId,
            IATABranchId            = detail.Header.IATABranchId,
            ModifiedBy              = modifiedBy,
            PassengerIdsToSplit     = paxIdsToSplit,
            Reason                  = body?.Reason,
            Email     = detail.Header.GuestEmail,
            ApiId            = 0,
            Pnr   = detail.Header.AirlinePNR,
            SupplierPnr = detail.Header.SupplierPNR,
            UniversalRecord   = null,
            StartPoint           = detail.Header.OrginCode,
            EndPoint             = detail.Header.DestinationCode,
        };

        // The single call that performs the split at the supplier and locally.
        var result = await _service.SplitPnrAsync(request, ct).ConfigureAwait(false);

        // newFlightBookingId is the id of the booking created by the split, which the client needs
        // to open the new booking's page. newSupplierPnr and passengersSplit describe the result.
        if (result.Success)
            return Ok(Envelope.Ok(
                new
                {
                    newFlightBookingId = result.NewFlightBookingId,
                    newSupplierPnr     = result.NewSupplierPnr,
                    gdsReferenceId     = result.GdsReferenceId,
                    splitAt            = result.SplitAt,
                    passengersSplit    = result.PassengersSplit,
                    gdsMessage         = result.GdsMessage
                },
                result.Message));
        // On failure no new booking id is returned, only the service's message and code.
        return Ok(Envelope.Fail(result.Message, result.Code));
    }
}
