/*
 * Runs the admin actions on one flight booking and builds ticket links for the back-office screen.
 * Every action except the allowed-actions query follows the same sequence. It loads the
 * cancellation context by TransactionTypeDetailId and returns early when that context is absent or
 * already in the target status. It then writes a best-effort audit row, calls one external side
 * (GDS adapter, payment gateway, wallet or Traacs), writes the new transaction status through the
 * repository, and maps each outcome to a typed result with an error code. The integer status
 * constants are shared across the methods, so one action's target status becomes another action's
 * idempotency, terminal or source check. The action methods catch failures at each step and again
 * around their whole body, so callers get Failure results instead of exceptions;
 * GetAllowedActionsAsync and the URL builders have no such guard.
 */
using Admin.DataTypes;
using Admin.DataTypes.DataKinds;
using Admin.DTO.Configuration;
using Admin.Repository.FlightBooking;
using Admin.Services.Traacs;
using Admin.Services.Payment;
using Admin.Services.Wallet;
using Admin.Suppliers.Abstractions;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;

namespace Admin.Services.FlightBookings
{
    /// <summary>
    /// Concrete implementation of <see cref="IFlightBookingActionsService"/>.
    ///   • URL builders — pure string composition against
    ///     <see cref="AppSettingsOptions.B2BSiteUrl"/>.
    ///   • Admin actions — cancel, void, PNR retrieve, refunds, amend
    ///     requests, Traacs push and PNR split.  Each loads the cancellation
    ///     context, writes an audit row, calls the supplier / payment /
    ///     wallet / Traacs side and flips the transaction status.
    ///   • Allowed-action resolution for the booking screen.
    /// </summary>
    public sealed class FlightBookingActionsService : IFlightBookingActionsService
    {
        /// <summary>
        /// Read through .Value at each use. B2BSiteUrl, the two Traacs push URLs and
        /// EnableTransactionStatus all come from here. Being an IOptionsSnapshot, it reflects the
        /// configuration as bound for the current scope rather than a value frozen at construction.
        /// </summary>
        private readonly IOptionsSnapshot<AppSettingsOptions>      _appSettings;
        /// <summary>
        /// Single persistence gateway for every action. It loads the cancellation and action
        /// contexts, writes the audit rows and writes the status changes. The int returned by
        /// UpdateTransactionAndCancellationStatus is treated as an affected-row count everywhere:
        /// zero or less means nothing changed and is reported as a failure.
        /// </summary>
        private readonly IFlightBookingRepository                  _repository;
        /// <summary>
        /// Handles refunds and authorization voids. Cancel and void treat its failures as non-fatal
        /// and still flip the status. RefundBookingAsync and the gateway branch of
        /// RefundedToCustomerAsync abort before the status flip when it throws or rejects.
        /// </summary>
        private readonly IPaymentGateway                           _paymentGateway;
        /// <summary>
        /// Supplier side for cancel, void, retrieve, amend and split. Each request is addressed by
        /// ApiId taken from the caller and HapId taken from the loaded cancellation context, so the
        /// context must be loaded first.
        /// </summary>
        private readonly IGdsAdapter                               _gdsAdapter;
        /// <summary>
        /// Used only on the wallet-credit branches of RefundedToCustomerAsync and
        /// RefundAmountAsync, chosen by the resolved payment mode.
        /// </summary>
        private readonly IWalletService                            _walletService;
        /// <summary>
        /// Used only by PushToTraacsAsync. No booking status is written around its call.
        /// </summary>
        private readonly ITraacsService                            _traacsService;
        private readonly ILogger<FlightBookingActionsService>      _logger;

        /// <summary>
        /// Transaction status codes shared by every action. One method writes a code as
        /// BookingStatusChange.TransactionStatus, and other methods compare the loaded context's
        /// TransactionStatus against it. Changing a value here therefore moves the write and every
        /// check that reads it in the same step.
        /// </summary>
        private const int StatusCancelledBooking                     = 8;
        private const int StatusTicketVoid                           = 104;
        /// <summary>
        /// Stamped on the "started" audit rows written before an external call. It marks history
        /// only and is never the status a booking is moved to.
        /// </summary>
        private const int StatusActionTrigger                        = 129;
        /// <summary>
        /// Used only as the audit status of the PNR retrieve, written through InsertPnrSyncAudit
        /// rather than the ActionTrigger audit.
        /// </summary>
        private const int StatusSyncPnr                              = 38;
        private const int StatusRefundReceived                       = 19;
        private const int StatusRefund                               = 5;
        private const int StatusCancelledBookingManually             = 9;
        private const int StatusRefundedToCustomer                   = 7;
        private const int StatusToBeRefunded                         = 57;
        private const int StatusRefunded                             = 59;
        private const int StatusPartialRefund                        = 123;
        private const int StatusRefundAmountDistribute               = 124;
        private const int StatusCancelAndRefundRequestedToSupplier   = 4;
        /// <summary>
        /// Kept apart from StatusRefundReceived. RefundedToCustomerAsync accepts only this code as
        /// a refund-received source, while PushToTraacsAsync classifies both codes as refund
        /// statuses.
        /// </summary>
        private const int StatusLegacyRefundReceived                 = 6;
        /// <summary>
        /// Payment-mode values, not transaction statuses. A resolved payment mode equal to either
        /// of these sends the refund to the agency wallet instead of the payment gateway.
        /// </summary>
        private const int PaymentModePaymentNotDone                  = 0;
        private const int PaymentModeWallet                          = 76;
        private const int StatusAmendRequested                       = 47;
        private const int StatusAmendforpayment                      = 17;
        /// <summary>
        /// Written as the status of the split audit row. No status flip uses it.
        /// </summary>
        private const int StatusReissue                              = 118;
        /// <summary>
        /// No method writes this code. GetAllowedActionsAsync compares the current status against
        /// it to decide which of the two stored dates counts as the travel date.
        /// </summary>
        private const int StatusPreferTransactionDate                = 15;

        /// <summary>
        /// Stores the injected dependencies as given, with no checks; each action reads only the
        /// ones it needs.
        /// </summary>
        public FlightBookingActionsService(
            IOptionsSnapshot<AppSettingsOptions> appSettings,
            IFlightBookingRepository             repository,
            IPaymentGateway                      paymentGateway,
            IGdsAdapter                          gdsAdapter,
            IWalletService                       walletService,
            ITraacsService                       traacsService,
            ILogger<FlightBookingActionsService> logger)
        {
            _appSettings    = appSettings;
            _repository     = repository;
            _paymentGateway = paymentGateway;
            _gdsAdapter     = gdsAdapter;
            _walletService  = walletService;
            _traacsService  = traacsService;
            _logger         = logger;
        }

        // ======================================================
        // URL builders — pure string composition, no awaits.
        // ======================================================

        public string GetPrintTicketUrl(FlightBookingActionContext ctx)
            => BuildTicketUrl(ctx, viewPrint: true);

        /// <summary>
        /// The two public builders differ only in the viewPrint flag. Print adds ViewPrint=true and
        /// IsFlightCombinationFlow; view adds amountStatus instead. Both return an empty string
        /// when B2BSiteUrl is not set.
        /// </summary>
        public string GetViewTicketUrl(FlightBookingActionContext ctx)
            => BuildTicketUrl(ctx, viewPrint: false);

        /// <summary>
        /// Composes "{B2BSiteUrl}/External/GetTicket?TransactionID=…&amp;TransactionDetailID=…
        /// &amp;TransactionTypeID=…&amp;Culture=…&amp;HidePrice=…&amp;IsFixedPackage=…
        /// &amp;Isb2bTicket=…[&amp;amountStatus=…][&amp;ViewPrint=true][&amp;IsFlightCombinationFlow=…]".
        /// </summary>
        private string BuildTicketUrl(FlightBookingActionContext ctx, bool viewPrint)
        {
            // Trailing slashes are trimmed so the fixed "/External/GetTicket" path never produces
            // a double slash. A null setting becomes an empty string and is caught by the next
            // check.
            var baseUrl = (_appSettings.Value.B2BSiteUrl ?? string.Empty).TrimEnd('/');
            if (string.IsNullOrEmpty(baseUrl))
            {
                // Callers get an empty string, not an exception, when the setting is null, empty
                // or only slashes. For example, a setting of "/" trims to "" and returns here.
                return string.Empty;
            }

            // A null, empty or whitespace culture falls back to "en". Only the culture is escaped,
            // because the ids are numbers and the flags are formatted to fixed lowercase words.
            var culture = string.IsNullOrWhiteSpace(ctx.Culture) ? "en" : ctx.Culture;
            // Booleans go through ToString().ToLowerInvariant() because bool.ToString() yields
            // "True"/"False". Example: TransactionId 12, detail 34, type 1, culture null,
            // HidePrice true and the other flags false give
            // "TransactionID=12&TransactionDetailID=34&TransactionTypeID=1&Culture=en&HidePrice=true&IsFixedPackage=false&Isb2bTicket=false".
            var qs = new List<string>
            {
                $"TransactionID={ctx.TransactionId}",
                $"TransactionDetailID={ctx.TransactionTypeDetailId}",
                $"TransactionTypeID={ctx.TransactionTypeId}",
                "Culture=" + Uri.EscapeDataString(culture),
                "HidePrice=" + ctx.HidePrice.ToString().ToLowerInvariant(),
                "IsFixedPackage=" + ctx.IsFixedPackage.ToString().ToLowerInvariant(),
                "Isb2bTicket=" + ctx.IsB2bTicket.ToString().ToLowerInvariant()
            };
            // The print link carries ViewPrint=true plus the combination-flow flag and has no
            // amountStatus parameter.
            if (viewPrint)
            {
                qs.Add("ViewPrint=true");
                qs.Add("IsFlightCombinationFlow=" + ctx.IsFlightCombinationFlow.ToString().ToLowerInvariant());
            }
            else
            {
                // amountStatus is the negation of HidePrice, so HidePrice true gives
                // amountStatus=false and HidePrice false gives amountStatus=true.
                qs.Add("amountStatus=" + (!ctx.HidePrice).ToString().ToLowerInvariant());
            }

            // Parameters are joined with "&" in list order. With the example above, the view link
            // ends in "...&Isb2bTicket=false&amountStatus=false" and the print link ends in
            // "...&ViewPrint=true&IsFlightCombinationFlow=false".
            return $"{baseUrl}/External/GetTicket?{string.Join("&", qs)}";
        }

        // ======================================================
        // CancelBookingAsync
        //
        //   1. Load the cancellation context; missing → BOOKING_NOT_FOUND.
        //   2. Already CancelledBooking → "Booking Cancellation already done".
        //   3. Insert the "Cancel Booking started" ActionTrigger audit row
        //      (a failure is logged, not fatal).
        //   4. Cancel at the GDS; Cancelled=false → GDS_CANCEL_FAILED with
        //      no refund attempt and no status flip.
        //   5. Refund through the payment gateway; a rejected or throwing
        //      refund is logged and the flow continues.
        //   6. Flip the transaction to CancelledBooking.
        //
        // Any unexpected throw is logged and returned as UNEXPECTED.
        // ======================================================

        public async Task<FlightCancelBookingResult> CancelBookingAsync(
            FlightCancelBookingRequest request,
            CancellationToken ct)
        {
            // The outer try turns anything not handled below into an UNEXPECTED failure. That
            // includes a throw from the GDS cancel itself, which has no inner catch, so the
            // started audit row may already exist when this happens. An OperationCanceledException
            // raised through ct is also caught here and reported the same way.
            try
            {
                // 1. Pull cancellation context.
                var context = await _repository.GetCancellationContext(request.TransactionTypeDetailId);
                // A null context stops the flow before any audit row or external call, so nothing
                // is written for an unknown TransactionTypeDetailId.
                if (context is null)
                {
                    _logger.LogWarning(
                        "Cancel rejected: no cancellation context for TransactionTypeDetailId={TtdId} (FlightBookingId={BookingId})",
                        request.TransactionTypeDetailId, request.FlightBookingId);
                    // The error code lets callers tell a missing booking apart from a supplier or
                    // database failure without parsing the message.
                    return FlightCancelBookingResult.Failure(
                        "Booking detail not found — cannot cancel.",
                        errorCode: "BOOKING_NOT_FOUND");
                }

                // 2. Idempotency guard.
                if (context.TransactionStatus == StatusCancelledBooking)
                {
                    _logger.LogInformation(
                        "Cancel no-op: TransactionTypeDetailId={TtdId} already in CancelledBooking status",
                        request.TransactionTypeDetailId);
                    // Returned as Ok, not Failure, so repeating the action on an already-cancelled
                    // booking reports success without contacting the GDS or sending a second
                    // refund.
                    return FlightCancelBookingResult.Ok("Booking Cancellation already done");
                }

                // 3. Audit "Cancel Booking started" — written before the GDS call
                //    so the operator action shows in booking history even if the
                //    downstream calls fail.
                var startedAudit = new BookingStatusChange
                {
                    TransactionId              = request.TransactionId,
                    FlightBookingId            = request.FlightBookingId,
                    TransactionTypeDetailId    = request.TransactionTypeDetailId,
                    AgencyId                   = request.AgencyId,
                    IATABranchId               = request.IATABranchId,
                    ModifiedBy                 = request.ModifiedBy,
                    Remarks                    = "Cancel Booking started",
                    TransactionStatus          = StatusActionTrigger,
                    Email                      = request.Email
                };
                try
                {
                    // The row uses StatusActionTrigger, so it is a history entry only. The
                    // booking's status moves only through UpdateTransactionAndCancellationStatus
                    // further down.
                    await _repository.InsertActionTriggerAudit(startedAudit);
                }
                catch (Exception auditEx)
                {
                    // Audit failure must not block the GDS round-trip — we still
                    // try to cancel the booking, but log so ops can reconcile.
                    _logger.LogWarning(auditEx,
                        "InsertActionTriggerAudit failed for TransactionTypeDetailId={TtdId} — continuing with cancel anyway",
                        request.TransactionTypeDetailId);
                }

                // 4. GDS cancel — HapId comes from the cancellation context.
                var gdsResult = await _gdsAdapter.CancelPnrAsync(new GdsCancelRequest
                {
                    ApiId               = request.ApiId,
                    HapId               = context.HapId,
                    SupplierPnr         = request.SupplierPnr,
                    UniversalRecord     = request.UniversalRecord,
                    StartPoint          = request.StartPoint,
                    EndPoint            = request.EndPoint,
                    TransactionId       = request.TransactionId,
                    TransactionTypeDetailId = request.TransactionTypeDetailId
                }, ct).ConfigureAwait(false);

                // On a GDS refusal the method returns before the refund and the status flip. The
                // booking keeps its old status, with only the started audit row as a trace. The
                // supplier's message is appended to the user text when present.
                if (!gdsResult.Cancelled)
                {
                    _logger.LogWarning(
                        "GDS cancel returned Cancelled=false for TransactionTypeDetailId={TtdId}: {Message}",
                        request.TransactionTypeDetailId, gdsResult.Message);
                    return FlightCancelBookingResult.Failure(
                        string.IsNullOrEmpty(gdsResult.Message) ? "Booking cancellation failed" : $"Booking cancellation failed: {gdsResult.Message}",
                        errorCode: "GDS_CANCEL_FAILED");
                }

                // 5. Trigger payment refund.  A rejected refund comes back as
                //    Success=false; a throw is caught and logged as well.
                PaymentRefundResult? refundResult = null;
                // The refund amount falls back from request.RefundAmount to the stored
                // TotalAmount, and the currency from the request to the context to an empty
                // string. No range check is made here: RefundAmount null with a stored total of
                // 500 refunds 500.
                try
                {
                    refundResult = await _paymentGateway.RefundAsync(new PaymentRefundRequest
                    {
                        PaymentGatewayId          = request.PaymentGatewayId,
                        OriginalPaymentReference  = request.OriginalPaymentReference ?? string.Empty,
                        Amount                    = request.RefundAmount ?? context.TotalAmount,
                        Currency                  = request.Currency ?? context.Currency ?? string.Empty,
                        TransactionId             = request.TransactionId,
                        TransactionTypeDetailId   = request.TransactionTypeDetailId,
                        Reason                    = request.CancellationReason ?? "Admin-initiated cancellation"
                    }, ct).ConfigureAwait(false);
                    // Success=false is only logged. refundResult remains set, so its Success,
                    // Message and ReferenceId still reach the caller in the final result.
                    if (!refundResult.Success)
                    {
                        _logger.LogWarning(
                            "Payment-gateway refund returned Success=false for TransactionTypeDetailId={TtdId}: {Message}",
                            request.TransactionTypeDetailId, refundResult.Message);
                    }
                }
                catch (Exception refundEx)
                {
                    // After a throw, refundResult stays null. The result's RefundReferenceId,
                    // RefundSuccess and RefundMessage are then all null, which tells the caller
                    // apart a gateway that never answered from one that answered Success=false.
                    _logger.LogError(refundEx,
                        "Payment-gateway refund threw for TransactionTypeDetailId={TtdId} — continuing with status flip",
                        request.TransactionTypeDetailId);
                    // Don't bail — cancel already succeeded at GDS, the operator
                    // can manually issue a refund via the payment-gateway dashboard.
                }

                // 6. Flip transaction status.
                var statusChange = new BookingStatusChange
                {
                    TransactionId           = request.TransactionId,
                    FlightBookingId         = request.FlightBookingId,
                    TransactionTypeDetailId = request.TransactionTypeDetailId,
                    AgencyId                = request.AgencyId,
                    IATABranchId            = request.IATABranchId,
                    ModifiedBy              = request.ModifiedBy,
                    Remarks                 = request.CancellationReason ?? "Admin-initiated cancellation",
                    RefundAmount            = request.RefundAmount ?? context.TotalAmount,
                    Email                   = request.Email,
                    TransactionStatus       = StatusCancelledBooking,
                };

                // The status row above stores the same RefundAmount fallback that was sent to the
                // gateway. The recorded figure therefore matches what was requested, even when the
                // gateway refused or threw.
                int affected;
                try
                {
                    // A throw here comes after a successful GDS cancel. The booking is then
                    // cancelled at the supplier but not in the database, which is why the error
                    // code differs from the GDS one.
                    affected = await _repository.UpdateTransactionAndCancellationStatus(statusChange);
                }
                catch (Exception sqlEx)
                {
                    _logger.LogError(sqlEx,
                        "UpdateTransactionAndCancellationStatus threw for TransactionTypeDetailId={TtdId}",
                        request.TransactionTypeDetailId);
                    // GDS cancel succeeded but our final persist failed — surface
                    // clearly so ops reconciles manually.
                    return FlightCancelBookingResult.Failure(
                        "Booking cancellation failed — status flip raised an exception. See logs.",
                        errorCode: "STATUS_FLIP_FAILED");
                }

                // Zero or fewer affected rows count as failure even though the GDS cancel
                // succeeded. STATUS_FLIP_NOOP separates this case from the STATUS_FLIP_FAILED
                // exception case.
                if (affected <= 0)
                {
                    _logger.LogWarning(
                        "UpdateTransactionAndCancellationStatus affected 0 rows for TransactionTypeDetailId={TtdId} — cancel reported as failed",
                        request.TransactionTypeDetailId);
                    return FlightCancelBookingResult.Failure(
                        "Booking cancellation failed",
                        errorCode: "STATUS_FLIP_NOOP");
                }

                // Overall success depends only on the GDS cancel and the status flip. The refund
                // outcome is carried in the log and the result fields but never turns Success to
                // false.
                _logger.LogInformation(
                    "Booking cancelled. TransactionId={TxId} TransactionTypeDetailId={TtdId} GdsMessage={GdsMsg} RefundRef={RefRef}",
                    request.TransactionId, request.TransactionTypeDetailId,
                    gdsResult.Message, refundResult?.ReferenceId);

                // Built directly instead of through Ok so the refund and GDS fields can be
                // attached. RefundSuccess is nullable and stays null when the gateway threw.
                return new FlightCancelBookingResult
                {
                    Success         = true,
                    Message         = "Booking Cancelled successfully",
                    RefundReferenceId = refundResult?.ReferenceId,
                    RefundSuccess     = refundResult?.Success,
                    RefundMessage     = refundResult?.Message,
                    GdsMessage        = gdsResult.Message,
                };
            }
            catch (Exception ex)
            {
                // Logs the booking and transaction ids and returns a generic failure, so no
                // exception escapes to the caller.
                _logger.LogError(ex,
                    "Unexpected exception in CancelBookingAsync for FlightBookingId={BookingId} TransactionId={TxId}",
                    request.FlightBookingId, request.TransactionId);
                return FlightCancelBookingResult.Failure(
                    "Booking cancellation failed — unexpected error. See logs.",
                    errorCode: "UNEXPECTED");
            }
        }

        // ======================================================
        // VoidTicketAsync
        //
        // Same shape as CancelBookingAsync with the void-specific inputs:
        // the TicketNumbers list goes to the GDS void, and the payment
        // authorization is voided instead of refunded.
        // ======================================================

        public async Task<FlightVoidTicketResult> VoidTicketAsync(
            FlightVoidTicketRequest request,
            CancellationToken ct)
        {
            // Mirrors CancelBookingAsync step by step. The differences are the idempotency status
            // StatusTicketVoid, the ticket-number list sent to the GDS, the authorization void in
            // place of a refund, and a stored RefundAmount of zero.
            try
            {
                // 1. Pre-GDS context.
                var context = await _repository.GetCancellationContext(request.TransactionTypeDetailId);
                // Without a context nothing is audited or voided, and the caller receives
                // BOOKING_NOT_FOUND.
                if (context is null)
                {
                    _logger.LogWarning(
                        "Void rejected: no cancellation context for TransactionTypeDetailId={TtdId} (FlightBookingId={BookingId})",
                        request.TransactionTypeDetailId, request.FlightBookingId);
                    return FlightVoidTicketResult.Failure(
                        "Booking detail not found — cannot void.",
                        errorCode: "BOOKING_NOT_FOUND");
                }

                if (context.TransactionStatus == StatusTicketVoid)
                {
                    _logger.LogInformation(
                        "Void no-op: TransactionTypeDetailId={TtdId} already in TicketVoid status",
                        request.TransactionTypeDetailId);
                    // A booking already at StatusTicketVoid returns Ok without an audit row, GDS
                    // call or payment void, so repeating the action is harmless.
                    return FlightVoidTicketResult.Ok("Ticket Void done");
                }

                // 2. Audit "Ticket Void started" — 129 (ActionTrigger).
                var startedAudit = new BookingStatusChange
                {
                    TransactionId              = request.TransactionId,
                    FlightBookingId            = request.FlightBookingId,
                    TransactionTypeDetailId    = request.TransactionTypeDetailId,
                    AgencyId                   = request.AgencyId,
                    IATABranchId               = request.IATABranchId,
                    ModifiedBy                 = request.ModifiedBy,
                    Remarks                    = "Ticket Void started",
                    TransactionStatus          = StatusActionTrigger,
                    Email                      = request.Email
                };
                try
                {
                    // Failure here is logged and swallowed; the void continues without its started
                    // row.
                    await _repository.InsertActionTriggerAudit(startedAudit);
                }
                catch (Exception auditEx)
                {
                    _logger.LogWarning(auditEx,
                        "InsertActionTriggerAudit (void) failed for TransactionTypeDetailId={TtdId} — continuing with void anyway",
                        request.TransactionTypeDetailId);
                }

                // 3. GDS void — actual round-trip.
                var gdsVoidResult = await _gdsAdapter.VoidTicketAsync(new GdsVoidRequest
                {
                    ApiId           = request.ApiId,
                    HapId           = context.HapId,
                    SupplierPnr     = request.SupplierPnr,
                    UniversalRecord = request.UniversalRecord,
                    TicketNumbers   = request.TicketNumbers ?? Array.Empty<string>(),
                    StartPoint      = request.StartPoint,
                    EndPoint        = request.EndPoint,
                    TransactionId   = request.TransactionId,
                    TransactionTypeDetailId = request.TransactionTypeDetailId
                }, ct).ConfigureAwait(false);

                // A null TicketNumbers was replaced by an empty array in the request above, so the
                // adapter never receives null. A Voided=false answer returns before the payment
                // void and the status flip, leaving the status unchanged.
                if (!gdsVoidResult.Voided)
                {
                    _logger.LogWarning(
                        "GDS void returned Voided=false for TransactionTypeDetailId={TtdId}: {Message}",
                        request.TransactionTypeDetailId, gdsVoidResult.Message);
                    return FlightVoidTicketResult.Failure(
                        string.IsNullOrEmpty(gdsVoidResult.Message) ? "Ticket void failed" : $"Ticket void failed: {gdsVoidResult.Message}",
                        errorCode: "GDS_VOID_FAILED");
                }

                // 4. Payment void — a rejected or throwing void is logged and
                //    the flow continues.
                PaymentVoidResult? voidResult = null;
                try
                {
                    // The authorization void carries no amount. Only the gateway id, original
                    // payment reference, transaction ids and reason are sent.
                    voidResult = await _paymentGateway.VoidAuthorizationAsync(new PaymentVoidRequest
                    {
                        PaymentGatewayId         = request.PaymentGatewayId,
                        OriginalPaymentReference = request.OriginalPaymentReference ?? string.Empty,
                        TransactionId            = request.TransactionId,
                        TransactionTypeDetailId  = request.TransactionTypeDetailId,
                        Reason                   = request.VoidReason ?? "Admin-initiated ticket void"
                    }, ct).ConfigureAwait(false);
                    // A rejection is logged only. voidResult stays set and its Success and Message
                    // reach the caller.
                    if (!voidResult.Success)
                    {
                        _logger.LogWarning(
                            "Payment-gateway void returned Success=false for TransactionTypeDetailId={TtdId}: {Message}",
                            request.TransactionTypeDetailId, voidResult.Message);
                    }
                }
                catch (Exception voidEx)
                {
                    // After a throw, voidResult stays null. Neither a throw nor a rejection stops
                    // the status flip to StatusTicketVoid.
                    _logger.LogError(voidEx,
                        "Payment-gateway void threw for TransactionTypeDetailId={TtdId} — continuing with status flip",
                        request.TransactionTypeDetailId);
                }

                // 5. Flip status → 104 (TicketVoid).
                var statusChange = new BookingStatusChange
                {
                    TransactionId           = request.TransactionId,
                    FlightBookingId         = request.FlightBookingId,
                    TransactionTypeDetailId = request.TransactionTypeDetailId,
                    AgencyId                = request.AgencyId,
                    IATABranchId            = request.IATABranchId,
                    ModifiedBy              = request.ModifiedBy,
                    Remarks                 = request.VoidReason ?? "Admin-initiated ticket void",
                    RefundAmount            = 0m,
                    Email                   = request.Email,
                    TransactionStatus       = StatusTicketVoid,
                };

                // The status row above stores RefundAmount 0m whatever the payment void returned.
                // Its remark is the caller's VoidReason or the default text.
                int affected;
                try
                {
                    // A throw here comes after the supplier already voided the ticket, so the
                    // database and the supplier disagree until reconciled.
                    affected = await _repository.UpdateTransactionAndCancellationStatus(statusChange);
                }
                catch (Exception sqlEx)
                {
                    _logger.LogError(sqlEx,
                        "UpdateTransactionAndCancellationStatus (void) threw for TransactionTypeDetailId={TtdId}",
                        request.TransactionTypeDetailId);
                    return FlightVoidTicketResult.Failure(
                        "Ticket void failed — status flip raised an exception. See logs.",
                        errorCode: "STATUS_FLIP_FAILED");
                }

                // Zero affected rows is reported as STATUS_FLIP_NOOP even though the GDS and
                // payment voids already ran.
                if (affected <= 0)
                {
                    _logger.LogWarning(
                        "UpdateTransactionAndCancellationStatus (void) affected 0 rows for TransactionTypeDetailId={TtdId} — void reported as failed",
                        request.TransactionTypeDetailId);
                    return FlightVoidTicketResult.Failure(
                        "Ticket void failed",
                        errorCode: "STATUS_FLIP_NOOP");
                }

                _logger.LogInformation(
                    "Ticket voided. TransactionId={TxId} TransactionTypeDetailId={TtdId} GdsRef={GdsRef} GdsMessage={GdsMsg} PgVoidRef={PgRef}",
                    request.TransactionId, request.TransactionTypeDetailId,
                    gdsVoidResult.GdsReferenceId, gdsVoidResult.Message, voidResult?.ReferenceId);

                // VoidReferenceId prefers the GDS reference and falls back to the gateway's. For
                // example, GdsReferenceId null with a gateway reference present gives the gateway
                // one; both null gives null.
                return new FlightVoidTicketResult
                {
                    Success         = true,
                    Message         = "Ticket Voided Successfully",
                    VoidReferenceId = gdsVoidResult.GdsReferenceId ?? voidResult?.ReferenceId,
                    VoidSuccess     = voidResult?.Success,
                    VoidMessage     = voidResult?.Message,
                    GdsMessage      = gdsVoidResult.Message,
                };
            }
            catch (Exception ex)
            {
                // Any throw not caught by an inner block, including one from the GDS void call,
                // becomes UNEXPECTED.
                _logger.LogError(ex,
                    "Unexpected exception in VoidTicketAsync for FlightBookingId={BookingId} TransactionId={TxId}",
                    request.FlightBookingId, request.TransactionId);
                return FlightVoidTicketResult.Failure(
                    "Ticket void failed — unexpected error. See logs.",
                    errorCode: "UNEXPECTED");
            }
        }

        // ======================================================
        // RetrieveBookingAsync — re-reads the PNR from the supplier and
        // logs the outcome.  The refreshed data is not merged back into
        // the stored booking.
        // ======================================================

        public async Task<FlightRetrieveBookingResult> RetrieveBookingAsync(
            FlightRetrieveBookingRequest request,
            CancellationToken ct)
        {
            // The flow is check, audit, supplier read and log. No status is written on any path,
            // so the booking's transaction status never changes here.
            try
            {
                // 1. Pull context before the GDS round-trip.
                var context = await _repository.GetCancellationContext(request.TransactionTypeDetailId);
                // A missing context stops the flow before the sync audit.
                if (context is null)
                {
                    _logger.LogWarning(
                        "Retrieve rejected: no cancellation context for TransactionTypeDetailId={TtdId} (FlightBookingId={BookingId})",
                        request.TransactionTypeDetailId, request.FlightBookingId);
                    return FlightRetrieveBookingResult.Failure(
                        "Booking detail not found — cannot retrieve PNR.",
                        errorCode: "BOOKING_NOT_FOUND");
                }

                // 2. Refuse to sync a booking that is already cancelled /
                //    refunded / voided.
                if (context.TransactionStatus == StatusCancelledBooking
                 || context.TransactionStatus == StatusCancelledBookingManually
                 || context.TransactionStatus == StatusRefund
                 || context.TransactionStatus == StatusRefundReceived
                 || context.TransactionStatus == StatusTicketVoid)
                {
                    // Unlike the cancel and void guards, this one returns Failure with
                    // RETRIEVE_NOOP, so the caller sees the refusal. The five statuses checked are
                    // the same set that SplitPnrAsync refuses.
                    _logger.LogInformation(
                        "Retrieve no-op: TransactionTypeDetailId={TtdId} is in terminal status {Status} — sync refused",
                        request.TransactionTypeDetailId, context.TransactionStatus);
                    return FlightRetrieveBookingResult.Failure(
                        $"Cannot retrieve PNR — booking is already in a settled state (status {context.TransactionStatus}).",
                        errorCode: "RETRIEVE_NOOP");
                }

                // 3. Audit "SYNC PNR Started" — 38 (SyncPnr).  Audit failure is
                //    non-blocking; the PNR sync attempt still fires.
                var startedAudit = new BookingStatusChange
                {
                    TransactionId              = request.TransactionId,
                    FlightBookingId            = request.FlightBookingId,
                    TransactionTypeDetailId    = request.TransactionTypeDetailId,
                    AgencyId                   = request.AgencyId,
                    IATABranchId               = request.IATABranchId,
                    ModifiedBy                 = request.ModifiedBy,
                    Remarks                    = "SYNC PNR Started",
                    TransactionStatus          = StatusSyncPnr,
                    Email                      = request.Email
                };
                try
                {
                    // This uses InsertPnrSyncAudit with StatusSyncPnr, a different repository call
                    // from the ActionTrigger audits used by the other actions.
                    await _repository.InsertPnrSyncAudit(startedAudit);
                }
                catch (Exception auditEx)
                {
                    _logger.LogWarning(auditEx,
                        "InsertPnrSyncAudit failed for TransactionTypeDetailId={TtdId} — continuing with retrieve anyway",
                        request.TransactionTypeDetailId);
                }

                // 4. GDS retrieve — adapter handles provider-specific call.
                var gdsResult = await _gdsAdapter.RetrievePnrAsync(new GdsRetrieveRequest
                {
                    ApiId               = request.ApiId,
                    HapId               = context.HapId,
                    FlightBookingId     = request.FlightBookingId,
                    Pnr                 = request.Pnr,
                    SupplierPnr         = request.SupplierPnr,
                    UniversalRecord     = request.UniversalRecord,
                    StartPoint          = request.StartPoint,
                    EndPoint            = request.EndPoint,
                    TransactionId       = request.TransactionId,
                    TransactionTypeDetailId = request.TransactionTypeDetailId
                }, ct).ConfigureAwait(false);

                // HapId comes from the context, while Pnr, SupplierPnr and UniversalRecord come
                // from the request. A refusal returns GDS_RETRIEVE_FAILED with the supplier
                // message appended when present.
                if (!gdsResult.Success)
                {
                    _logger.LogWarning(
                        "GDS retrieve returned Success=false for TransactionTypeDetailId={TtdId}: {Message}",
                        request.TransactionTypeDetailId, gdsResult.Message);
                    return FlightRetrieveBookingResult.Failure(
                        string.IsNullOrEmpty(gdsResult.Message)
                            ? "PNR retrieve failed"
                            : $"PNR retrieve failed: {gdsResult.Message}",
                        errorCode: "GDS_RETRIEVE_FAILED");
                }

                // 5. Log the outcome, including the raw payload length.
                _logger.LogInformation(
                    "PNR retrieved (sync). TransactionId={TxId} TransactionTypeDetailId={TtdId} GdsRef={GdsRef} RefreshedAt={RefreshedAt} PayloadBytes={Bytes} (field merge DEFERRED — see RetrieveBookingAsync xml-doc)",
                    request.TransactionId, request.TransactionTypeDetailId,
                    gdsResult.GdsReferenceId, gdsResult.RetrievedAt,
                    gdsResult.RawPnrPayload?.Length ?? 0);

                // Only the GDS reference and the retrieval time go back to the caller.
                // RawPnrPayload is used only for its length in the log above, and a null payload
                // is logged as 0.
                return FlightRetrieveBookingResult.Ok(
                    message:                 "PNR retrieved successfully",
                    gdsReferenceId:          gdsResult.GdsReferenceId,
                    retrievedAt:             gdsResult.RetrievedAt);
            }
            catch (Exception ex)
            {
                // Throws from the GDS retrieve end up here as UNEXPECTED, since that call has no
                // inner catch.
                _logger.LogError(ex,
                    "Unexpected exception in RetrieveBookingAsync for FlightBookingId={BookingId} TransactionId={TxId}",
                    request.FlightBookingId, request.TransactionId);
                return FlightRetrieveBookingResult.Failure(
                    "PNR retrieve failed — unexpected error. See logs.",
                    errorCode: "UNEXPECTED");
            }
        }

        // ======================================================
        // RefundBookingAsync — payment-gateway refund without a GDS call.
        // The status flip lands on RefundReceived (19).
        // ======================================================
        public async Task<FlightRefundBookingResult> RefundBookingAsync(
            FlightRefundBookingRequest request,
            CancellationToken ct)
        {
            // Refunds through the gateway with no GDS step. Unlike CancelBookingAsync, a gateway
            // throw or rejection aborts before the status flip, so the booking moves to
            // StatusRefundReceived only after the gateway accepted the refund.
            try
            {
                // 1. Pre-flight context.
                var context = await _repository.GetCancellationContext(request.TransactionTypeDetailId);
                if (context is null)
                {
                    _logger.LogWarning(
                        "Refund rejected: no cancellation context for TransactionTypeDetailId={TtdId} (FlightBookingId={BookingId})",
                        request.TransactionTypeDetailId, request.FlightBookingId);
                    return FlightRefundBookingResult.Failure(
                        "Booking detail not found — cannot refund.",
                        errorCode: "BOOKING_NOT_FOUND");
                }

                // Ok with refundAmount 0 signals that nothing was refunded on this call. The
                // currency falls back to the stored one and may be null.
                if (context.TransactionStatus == StatusRefundReceived)
                {
                    _logger.LogInformation(
                        "Refund no-op: TransactionTypeDetailId={TtdId} already in RefundReceived status",
                        request.TransactionTypeDetailId);
                    return FlightRefundBookingResult.Ok(
                        "Refund Request already done",
                        refundAmount: 0m,
                        currency: request.Currency ?? context.Currency);
                }

                // 2. Audit "Refund Received started" — 129 (ActionTrigger).
                var startedAudit = new BookingStatusChange
                {
                    TransactionId              = request.TransactionId,
                    FlightBookingId            = request.FlightBookingId,
                    TransactionTypeDetailId    = request.TransactionTypeDetailId,
                    AgencyId                   = request.AgencyId,
                    IATABranchId               = request.IATABranchId,
                    ModifiedBy                 = request.ModifiedBy,
                    Remarks                    = "Refund Received started",
                    TransactionStatus          = StatusActionTrigger,
                    Email                      = request.Email
                };
                try
                {
                    // The audit row is written before the amount checks below, so a request
                    // rejected for its amount still leaves a "Refund Received started" row in
                    // history.
                    await _repository.InsertActionTriggerAudit(startedAudit);
                }
                catch (Exception auditEx)
                {
                    _logger.LogWarning(auditEx,
                        "InsertActionTriggerAudit (refund) failed for TransactionTypeDetailId={TtdId} — continuing with refund anyway",
                        request.TransactionTypeDetailId);
                }

                // 3. Amount cross-check: non-positive is always rejected;
                //    above-total is rejected when the total is known.
                decimal fallbackTotal = request.BookingTotalAmount > 0m
                    ? request.BookingTotalAmount
                    : context.TotalAmount;
                // The total is request.BookingTotalAmount when positive, else context.TotalAmount,
                // and the refund amount defaults to that total. Example: BookingTotalAmount 0,
                // stored total 500 and RefundAmount null give 500; RefundAmount 600 would then
                // exceed 500 and be rejected.
                var refundAmount = request.RefundAmount ?? fallbackTotal;
                // Zero or negative amounts are rejected. For example, both totals 0 with no
                // RefundAmount resolves to 0 and fails here.
                if (refundAmount <= 0m)
                {
                    _logger.LogWarning(
                        "Refund rejected: amount {Amount} is non-positive for TransactionTypeDetailId={TtdId}",
                        refundAmount, request.TransactionTypeDetailId);
                    return FlightRefundBookingResult.Failure(
                        $"Refund amount must be greater than zero (got {refundAmount}).",
                        errorCode: "REFUND_AMOUNT_INVALID");
                }
                // The upper bound applies only when a positive total is known. With both totals 0,
                // a RefundAmount of 100 passes this check.
                if (fallbackTotal > 0m && refundAmount > fallbackTotal)
                {
                    _logger.LogWarning(
                        "Refund rejected: amount {Amount} exceeds booking total {Total} for TransactionTypeDetailId={TtdId}",
                        refundAmount, fallbackTotal, request.TransactionTypeDetailId);
                    return FlightRefundBookingResult.Failure(
                        $"Refund amount {refundAmount} exceeds the booking total {fallbackTotal}.",
                        errorCode: "REFUND_AMOUNT_EXCEEDS_TOTAL");
                }

                // Currency resolves from the request, then the stored value, then an empty string.
                // That single value is used for the gateway call, the log and the result.
                var currency = request.Currency ?? context.Currency ?? string.Empty;

                // 4. Payment-gateway refund.  A throw or a rejection aborts
                //    the refund before the status flip.
                PaymentRefundResult refundResult;
                try
                {
                    // The gateway receives exactly the checked refundAmount. The reason falls back
                    // to a fixed text naming this flow.
                    refundResult = await _paymentGateway.RefundAsync(new PaymentRefundRequest
                    {
                        PaymentGatewayId         = request.PaymentGatewayId,
                        OriginalPaymentReference = request.OriginalPaymentReference ?? string.Empty,
                        Amount                   = refundAmount,
                        Currency                 = currency,
                        TransactionId            = request.TransactionId,
                        TransactionTypeDetailId  = request.TransactionTypeDetailId,
                        Reason                   = request.RefundReason ?? "Admin-initiated refund (Refund Received)"
                    }, ct).ConfigureAwait(false);
                }
                catch (Exception refundEx)
                {
                    _logger.LogError(refundEx,
                        "Payment-gateway refund threw for TransactionTypeDetailId={TtdId} — aborting refund (no status flip)",
                        request.TransactionTypeDetailId);
                    return FlightRefundBookingResult.Failure(
                        "Refund failed — payment gateway raised an exception. See logs.",
                        errorCode: "PG_REFUND_FAILED");
                }

                // A rejection aborts with the same PG_REFUND_FAILED code as a throw; only the
                // message differs. In both cases the booking status is untouched.
                if (!refundResult.Success)
                {
                    _logger.LogWarning(
                        "Payment-gateway refund returned Success=false for TransactionTypeDetailId={TtdId}: {Message}",
                        request.TransactionTypeDetailId, refundResult.Message);
                    return FlightRefundBookingResult.Failure(
                        string.IsNullOrEmpty(refundResult.Message)
                            ? "Refund failed at payment gateway."
                            : $"Refund failed at payment gateway: {refundResult.Message}",
                        errorCode: "PG_REFUND_FAILED");
                }

                // 5. Status flip (19 RefundReceived).
                var statusChange = new BookingStatusChange
                {
                    TransactionId           = request.TransactionId,
                    FlightBookingId         = request.FlightBookingId,
                    TransactionTypeDetailId = request.TransactionTypeDetailId,
                    AgencyId                = request.AgencyId,
                    IATABranchId            = request.IATABranchId,
                    ModifiedBy              = request.ModifiedBy,
                    Remarks                 = request.RefundReason ?? "Refund Received",
                    RefundAmount            = refundAmount,
                    Email                   = request.Email,
                    TransactionStatus       = StatusRefundReceived,
                };

                int affected;
                try
                {
                    // From here on the gateway has accepted the refund. Both failure branches
                    // below therefore ask for manual reconciliation and log the gateway reference
                    // so the payment can be matched.
                    affected = await _repository.UpdateTransactionAndCancellationStatus(statusChange);
                }
                catch (Exception sqlEx)
                {
                    _logger.LogError(sqlEx,
                        "UpdateTransactionAndCancellationStatus (refund) threw for TransactionTypeDetailId={TtdId} after PG ref {PgRef} succeeded — manual reconciliation needed",
                        request.TransactionTypeDetailId, refundResult.ReferenceId);
                    return FlightRefundBookingResult.Failure(
                        "Refund completed at payment gateway but status flip failed. Manual reconciliation needed — see logs.",
                        errorCode: "STATUS_FLIP_FAILED");
                }

                if (affected <= 0)
                {
                    _logger.LogWarning(
                        "UpdateTransactionAndCancellationStatus (refund) affected 0 rows for TransactionTypeDetailId={TtdId} after PG ref {PgRef} succeeded — manual reconciliation needed",
                        request.TransactionTypeDetailId, refundResult.ReferenceId);
                    return FlightRefundBookingResult.Failure(
                        "Refund completed at payment gateway but status flip recorded no change. Manual reconciliation needed.",
                        errorCode: "STATUS_FLIP_NOOP");
                }

                _logger.LogInformation(
                    "Refund Received. TransactionId={TxId} TransactionTypeDetailId={TtdId} Amount={Amount} {Currency} PgRef={PgRef}",
                    request.TransactionId, request.TransactionTypeDetailId,
                    refundAmount, currency, refundResult.ReferenceId);

                // The result echoes the refund amount, currency and gateway reference.
                // refundSuccess is always true on this path because rejections returned earlier.
                return FlightRefundBookingResult.Ok(
                    message:            "Refund Received Successfully",
                    refundAmount:       refundAmount,
                    currency:           currency,
                    referenceId:        refundResult.ReferenceId,
                    refundSuccess:      refundResult.Success,
                    refundMessage:      refundResult.Message);
            }
            catch (Exception ex)
            {
                // Any throw not caught by an inner block, such as from the context load, becomes
                // UNEXPECTED.
                _logger.LogError(ex,
                    "Unexpected exception in RefundBookingAsync for FlightBookingId={BookingId} TransactionId={TxId}",
                    request.FlightBookingId, request.TransactionId);
                return FlightRefundBookingResult.Failure(
                    "Refund failed — unexpected error. See logs.",
                    errorCode: "UNEXPECTED");
            }
        }

        // ======================================================
        // RefundOfflineAsync — per-passenger status flip with no GDS call
        // and no funds movement; it records a refund settled elsewhere.
        //
        // Each passenger line is written as Refunded (59) with its amount,
        // then the transaction is flipped to ToBeRefunded (57) or
        // PartialRefund (123).
        // ======================================================
        public async Task<FlightRefundOfflineResult> RefundOfflineAsync(
            FlightRefundOfflineRequest request,
            CancellationToken ct)
        {
            await Task.CompletedTask.ConfigureAwait(false);
            // Unlike RefundBookingAsync, the amount checks here run before the audit row, so a
            // request rejected for its amount leaves no audit row.
            try
            {
                // 1. Pre-flight — booking must exist.
                var context = await _repository.GetCancellationContext(request.TransactionTypeDetailId);
                if (context is null)
                {
                    _logger.LogWarning(
                        "RefundOffline rejected: no cancellation context for TransactionTypeDetailId={TtdId}",
                        request.TransactionTypeDetailId);
                    return FlightRefundOfflineResult.Failure(
                        "Booking detail not found — cannot refund.",
                        errorCode: "BOOKING_NOT_FOUND");
                }

                // Idempotency: if the transaction is already in a refund-terminal
                // state, return success without re-flipping.
                if (context.TransactionStatus == StatusToBeRefunded
                 || context.TransactionStatus == StatusRefunded
                 || context.TransactionStatus == StatusRefundedToCustomer
                 || context.TransactionStatus == StatusPartialRefund)
                {
                    // Four statuses count as already refunded. The reported finalStatus is
                    // "PartialRefund" only for StatusPartialRefund; the other three, including
                    // Refunded and RefundedToCustomer, report "ToBeRefunded".
                    _logger.LogInformation(
                        "RefundOffline no-op: TransactionTypeDetailId={TtdId} already in refund-terminal status {Status}",
                        request.TransactionTypeDetailId, context.TransactionStatus);
                    return FlightRefundOfflineResult.Ok(
                        "Refund already processed for this booking",
                        refundAmount:    0m,
                        currency:        request.Currency ?? context.Currency,
                        passengersProcessed: 0,
                        finalStatus:     context.TransactionStatus == StatusPartialRefund
                                            ? "PartialRefund"
                                            : "ToBeRefunded");
                }

                // 2. Per-pax amount sanity — sum must be positive when per-pax
                // rows are supplied.
                decimal sumOfPax = 0m;
                // A null list becomes empty, so the per-pax check, the loop and the full-refund
                // test all treat null and empty alike.
                var paxLines = request.PassengerRefunds ?? Array.Empty<PassengerRefundLine>();
                if (paxLines.Count > 0)
                {
                    // Only the sum is tested. Lines of 200 and -50 sum to 150 and pass.
                    sumOfPax = paxLines.Sum(p => p.RefundAmount);
                    if (sumOfPax <= 0m)
                    {
                        _logger.LogWarning(
                            "RefundOffline rejected: per-pax sum is non-positive ({Sum}) for TransactionTypeDetailId={TtdId}",
                            sumOfPax, request.TransactionTypeDetailId);
                        return FlightRefundOfflineResult.Failure(
                            $"Sum of per-passenger refund amounts must be greater than zero (got {sumOfPax}).",
                            errorCode: "PASSENGER_AMOUNTS_INVALID");
                    }
                }

                // 2b. Target amount:
                //   TotalRefundAmount ?? (per-pax sum if positive) ?? booking total
                var bookingTotal = request.BookingTotalAmount > 0m
                    ? request.BookingTotalAmount
                    : context.TotalAmount;
                var refundAmount = request.TotalRefundAmount ?? (sumOfPax > 0m ? sumOfPax : bookingTotal);
                // Zero or less fails, for example no lines, no TotalRefundAmount and both totals
                // 0. This branch returns without a log entry.
                if (refundAmount <= 0m)
                {
                    return FlightRefundOfflineResult.Failure(
                        $"Refund amount must be greater than zero (got {refundAmount}).",
                        errorCode: "REFUND_AMOUNT_INVALID");
                }
                // As in the other refund flows, the ceiling applies only when a positive booking
                // total is known.
                if (bookingTotal > 0m && refundAmount > bookingTotal)
                {
                    return FlightRefundOfflineResult.Failure(
                        $"Refund amount {refundAmount} exceeds the booking total {bookingTotal}.",
                        errorCode: "REFUND_AMOUNT_EXCEEDS_TOTAL");
                }

                var currency = request.Currency ?? context.Currency ?? string.Empty;

                // 3. ActionTrigger audit (status 129).
                try
                {
                    // The audit row is built inline and carries StatusActionTrigger. Its failure
                    // is logged and the refund continues.
                    await _repository.InsertActionTriggerAudit(new BookingStatusChange
                    {
                        TransactionId           = request.TransactionId,
                        FlightBookingId         = request.FlightBookingId,
                        TransactionTypeDetailId = request.TransactionTypeDetailId,
                        AgencyId                = request.AgencyId,
                        IATABranchId            = request.IATABranchId,
                        ModifiedBy              = request.ModifiedBy,
                        Remarks                 = "Refund (offline) started",
                        TransactionStatus       = StatusActionTrigger,
                        Email                   = request.Email
                    });
                }
                catch (Exception auditEx)
                {
                    _logger.LogWarning(auditEx,
                        "InsertActionTriggerAudit (refund-offline) failed for TransactionTypeDetailId={TtdId} — continuing",
                        request.TransactionTypeDetailId);
                }

                // 4. Per-pax loop — each iteration writes status 59 (Refunded)
                // with the per-pax amount.  Per-row failures are logged so a
                // single bad pax row does not stop the whole operation.
                int paxProcessed = 0;
                if (paxLines.Count > 0)
                {
                    // Each line becomes its own status write with StatusRefunded and that line's
                    // amount. All writes use the same TransactionTypeDetailId and run one at a
                    // time in list order.
                    foreach (var pax in paxLines)
                    {
                        var paxUpdate = new BookingStatusChange
                        {
                            TransactionId           = request.TransactionId,
                            FlightBookingId         = request.FlightBookingId,
                            TransactionTypeDetailId = request.TransactionTypeDetailId,
                            AgencyId                = request.AgencyId,
                            IATABranchId            = request.IATABranchId,
                            ModifiedBy              = request.ModifiedBy,
                            Remarks                 = $"Refund offline — pax {pax.PassengerId}",
                            RefundAmount            = pax.RefundAmount,
                            Email                   = request.Email,
                            TransactionStatus       = StatusRefunded,
                        };
                        try
                        {
                            var affected = await _repository.UpdateTransactionAndCancellationStatus(paxUpdate);
                            // paxProcessed counts only writes that reported at least one row. A
                            // line whose write throws or affects zero rows is skipped; it neither
                            // stops the loop nor fails the call.
                            if (affected > 0) paxProcessed++;
                        }
                        catch (Exception paxEx)
                        {
                            _logger.LogWarning(paxEx,
                                "Per-pax refund row failed for PassengerId={PaxId} TransactionTypeDetailId={TtdId} — continuing",
                                pax.PassengerId, request.TransactionTypeDetailId);
                        }
                    }
                }

                // 5. Final transaction-level status flip.
                //    ToBeRefunded (57) when per-pax lines were supplied and the
                //    refund covers the booking total; PartialRefund (123) otherwise.
                bool isFullRefund = paxLines.Count > 0 && bookingTotal > 0m && refundAmount >= bookingTotal;
                int finalStatusCode = isFullRefund
                    ? StatusToBeRefunded
                    : StatusPartialRefund;
                // The label serves as the default remark and as finalStatus in the result, so it
                // has to stay in step with the chosen code.
                string finalStatusLabel = isFullRefund ? "ToBeRefunded" : "PartialRefund";

                var statusChange = new BookingStatusChange
                {
                    TransactionId           = request.TransactionId,
                    FlightBookingId         = request.FlightBookingId,
                    TransactionTypeDetailId = request.TransactionTypeDetailId,
                    AgencyId                = request.AgencyId,
                    IATABranchId            = request.IATABranchId,
                    ModifiedBy              = request.ModifiedBy,
                    Remarks                 = request.RefundReason ?? finalStatusLabel,
                    RefundAmount            = refundAmount,
                    Email                   = request.Email,
                    TransactionStatus       = finalStatusCode,
                };

                int affectedFinal;
                try
                {
                    // The final flip runs even when every per-pax write failed. Its own outcome
                    // alone decides success, while the result reports how many pax rows were
                    // written.
                    affectedFinal = await _repository.UpdateTransactionAndCancellationStatus(statusChange);
                }
                catch (Exception sqlEx)
                {
                    _logger.LogError(sqlEx,
                        "RefundOffline final status flip threw for TransactionTypeDetailId={TtdId}",
                        request.TransactionTypeDetailId);
                    return FlightRefundOfflineResult.Failure(
                        "Refund offline failed — status flip raised an exception. See logs.",
                        errorCode: "STATUS_FLIP_FAILED");
                }

                // Zero affected rows on the final flip fails the call, even though the per-pax
                // rows above may already be stored.
                if (affectedFinal <= 0)
                {
                    return FlightRefundOfflineResult.Failure(
                        "Refund offline failed — status flip recorded no change.",
                        errorCode: "STATUS_FLIP_NOOP");
                }

                _logger.LogInformation(
                    "Refund (offline) processed. TransactionId={TxId} TransactionTypeDetailId={TtdId} Amount={Amount} {Currency} PaxProcessed={PaxCount} FinalStatus={FinalStatus}",
                    request.TransactionId, request.TransactionTypeDetailId,
                    refundAmount, currency, paxProcessed, finalStatusLabel);

                // The message appends the final label, e.g. "Refund (offline) processed —
                // ToBeRefunded".
                return FlightRefundOfflineResult.Ok(
                    message:             "Refund (offline) processed — " + finalStatusLabel,
                    refundAmount:        refundAmount,
                    currency:            currency,
                    passengersProcessed: paxProcessed,
                    finalStatus:         finalStatusLabel);
            }
            catch (Exception ex)
            {
                _logger.LogError(ex,
                    "Unexpected exception in RefundOfflineAsync for FlightBookingId={BookingId}",
                    request.FlightBookingId);
                return FlightRefundOfflineResult.Failure(
                    "Refund offline failed — unexpected error. See logs.",
                    errorCode: "UNEXPECTED");
            }
        }

        // ======================================================
        // RefundedToCustomerAsync
        //
        // Credits the agency wallet when ForceWalletCredit is set or the
        // payment mode (request, else the stored one) is PaymentNotDone (0)
        // or Wallet (76); otherwise refunds through the payment gateway.
        // Either path ends with the status flip to RefundedToCustomer (7).
        // ======================================================
        public async Task<FlightRefundToCustomerResult> RefundedToCustomerAsync(
            FlightRefundToCustomerRequest request,
            CancellationToken ct)
        {
            // Finalises a refund by crediting either the agency wallet or the original payment,
            // then moves the booking to StatusRefundedToCustomer. Both the source-status check and
            // the amount checks run before the audit row, so rejected requests leave no trace in
            // history.
            try
            {
                var context = await _repository.GetCancellationContext(request.TransactionTypeDetailId);
                if (context is null)
                {
                    // Nothing is audited or credited when the context is absent.
                    return FlightRefundToCustomerResult.Failure(
                        "Booking detail not found — cannot finalise refund.",
                        errorCode: "BOOKING_NOT_FOUND");
                }

                if (context.TransactionStatus == StatusRefundedToCustomer)
                {
                    _logger.LogInformation(
                        "RefundedToCustomer no-op: TransactionTypeDetailId={TtdId} already in RefundedToCustomer",
                        request.TransactionTypeDetailId);
                    // creditPath "none" marks that no wallet or gateway call was made on this
                    // call, and the amount is reported as 0.
                    return FlightRefundToCustomerResult.Ok(
                        "Already Refunded To Customer",
                        refundAmount: 0m,
                        currency: request.Currency ?? context.Currency,
                        creditPath: "none");
                }

                // Allowed sources: CancelAndRefundRequestedToSupplier (4),
                // RefundReceived (6), ToBeRefunded (57), PartialRefund (123).
                if (context.TransactionStatus != StatusCancelAndRefundRequestedToSupplier
                 && context.TransactionStatus != StatusLegacyRefundReceived
                 && context.TransactionStatus != StatusToBeRefunded
                 && context.TransactionStatus != StatusPartialRefund)
                {
                    // The source set uses StatusLegacyRefundReceived, not the StatusRefundReceived
                    // written by RefundBookingAsync. Any status outside the four, including
                    // StatusRefunded, ends with INVALID_SOURCE_STATUS before anything is written.
                    _logger.LogWarning(
                        "RefundedToCustomer rejected: source status {Status} not in allowed set (4 / 6 / 57 / 123) for TransactionTypeDetailId={TtdId}",
                        context.TransactionStatus, request.TransactionTypeDetailId);
                    return FlightRefundToCustomerResult.Failure(
                        $"Cannot finalise refund — booking is in status {context.TransactionStatus} " +
                        "which is not a valid source for this transition.",
                        errorCode: "INVALID_SOURCE_STATUS");
                }

                decimal fallbackTotal = request.BookingTotalAmount > 0m
                    ? request.BookingTotalAmount
                    : context.TotalAmount;
                // Same total rule as RefundBookingAsync. Example: BookingTotalAmount 300 and
                // RefundAmount null give 300; RefundAmount 350 then fails the ceiling check below.
                var refundAmount = request.RefundAmount ?? fallbackTotal;
                if (refundAmount <= 0m)
                {
                    return FlightRefundToCustomerResult.Failure(
                        $"Refund amount must be greater than zero (got {refundAmount}).",
                        errorCode: "REFUND_AMOUNT_INVALID");
                }

                // With both totals 0 the ceiling is skipped, and any positive RefundAmount is
                // accepted.
                if (fallbackTotal > 0m && refundAmount > fallbackTotal)
                {
                    return FlightRefundToCustomerResult.Failure(
                        $"Refund amount {refundAmount} exceeds the booking total {fallbackTotal}.",
                        errorCode: "REFUND_AMOUNT_EXCEEDS_TOTAL");
                }

                var currency = request.Currency ?? context.Currency ?? string.Empty;

                // ActionTrigger audit (status 129).
                try
                {
                    // The audit row is written only after all checks passed, just before money
                    // moves.
                    await _repository.InsertActionTriggerAudit(new BookingStatusChange
                    {
                        TransactionId           = request.TransactionId,
                        FlightBookingId         = request.FlightBookingId,
                        TransactionTypeDetailId = request.TransactionTypeDetailId,
                        AgencyId                = request.AgencyId,
                        IATABranchId            = request.IATABranchId,
                        ModifiedBy              = request.ModifiedBy,
                        Remarks                 = "Refund to customer started",
                        TransactionStatus       = StatusActionTrigger,
                        Email                   = request.Email
                    });
                }
                catch (Exception auditEx)
                {
                    _logger.LogWarning(auditEx,
                        "InsertActionTriggerAudit (refund-to-customer) failed for TransactionTypeDetailId={TtdId} — continuing",
                        request.TransactionTypeDetailId);
                }

                // Payment-mode → credit path.
                var resolvedPaymentMode = request.RefundPaymentMode
                                          ?? context.PaymentMode;
                // ForceWalletCredit overrides the mode. Example: RefundPaymentMode null with
                // stored mode PaymentModeWallet chooses the wallet. RefundPaymentMode set to
                // PaymentModePaymentNotDone chooses it even if the stored mode differs. Any other
                // resolved mode goes to the gateway.
                bool useWallet = request.ForceWalletCredit
                                 || resolvedPaymentMode == PaymentModePaymentNotDone
                                 || resolvedPaymentMode == PaymentModeWallet;
                // Exactly one of the two references is filled, matching creditPath. The other
                // stays null in both the log and the result.
                string? refundReferenceId = null;
                string? walletReferenceId = null;
                string creditPath;
                if (useWallet)
                {
                    // Wallet credit — IWalletService owns FX + audit.
                    WalletCreditResult walletResult;
                    try
                    {
                        // The wallet receives the amount in booking currency together with the
                        // agency and booking ids; no transaction ids are sent.
                        walletResult = await _walletService.CreditAsync(new WalletCreditRequest
                        {
                            AgencyId               = request.AgencyId,
                            AmountInBookingCurrency = refundAmount,
                            BookingCurrency        = currency,
                            BookingId              = request.FlightBookingId,
                            Reason                 = request.RefundReason ?? "Refunded To Customer (wallet credit)",
                            OperatorUserName       = request.ModifiedBy
                        }, ct).ConfigureAwait(false);
                    }
                    catch (Exception walletEx)
                    {
                        _logger.LogError(walletEx,
                            "Wallet credit threw for TransactionTypeDetailId={TtdId} — aborting refund (no status flip)",
                            request.TransactionTypeDetailId);
                        return FlightRefundToCustomerResult.Failure(
                            "Refund failed — wallet service raised an exception. See logs.",
                            errorCode: "WALLET_CREDIT_FAILED");
                    }

                    // A rejected credit aborts with the same WALLET_CREDIT_FAILED code as a throw,
                    // and no status is written.
                    if (!walletResult.Success)
                    {
                        _logger.LogWarning(
                            "Wallet credit returned Success=false for TransactionTypeDetailId={TtdId}: {Message}",
                            request.TransactionTypeDetailId, walletResult.Message);
                        return FlightRefundToCustomerResult.Failure(
                            string.IsNullOrEmpty(walletResult.Message)
                                ? "Refund failed — wallet credit was rejected."
                                : $"Refund failed — wallet credit: {walletResult.Message}",
                            errorCode: "WALLET_CREDIT_FAILED");
                    }

                    // creditPath is set only after the credit succeeded, so a failure can never
                    // reach the status flip with a path recorded.
                    walletReferenceId = walletResult.ReferenceId;
                    creditPath = "wallet";
                }
                else
                {
                    // PG refund — a throw or rejection aborts before the status flip.
                    PaymentRefundResult refundResult;
                    try
                    {
                        // The gateway receives the same amount and currency that were checked
                        // above.
                        refundResult = await _paymentGateway.RefundAsync(new PaymentRefundRequest
                        {
                            PaymentGatewayId         = request.PaymentGatewayId,
                            OriginalPaymentReference = request.OriginalPaymentReference ?? string.Empty,
                            Amount                   = refundAmount,
                            Currency                 = currency,
                            TransactionId            = request.TransactionId,
                            TransactionTypeDetailId  = request.TransactionTypeDetailId,
                            Reason                   = request.RefundReason ?? "Refunded To Customer (PG refund)"
                        }, ct).ConfigureAwait(false);
                    }
                    catch (Exception pgEx)
                    {
                        _logger.LogError(pgEx,
                            "PG refund threw for TransactionTypeDetailId={TtdId} — aborting refund (no status flip)",
                            request.TransactionTypeDetailId);
                        return FlightRefundToCustomerResult.Failure(
                            "Refund failed — payment gateway raised an exception. See logs.",
                            errorCode: "PG_REFUND_FAILED");
                    }

                    // A rejection aborts with PG_REFUND_FAILED before the status flip, the same as
                    // a throw.
                    if (!refundResult.Success)
                    {
                        return FlightRefundToCustomerResult.Failure(
                            string.IsNullOrEmpty(refundResult.Message)
                                ? "Refund failed at payment gateway."
                                : $"Refund failed at payment gateway: {refundResult.Message}",
                            errorCode: "PG_REFUND_FAILED");
                    }

                    // As on the wallet branch, creditPath is assigned only after the gateway
                    // accepted the refund.
                    refundReferenceId = refundResult.ReferenceId;
                    creditPath = "pg";
                }

                // Status flip to 7 (Refunded To Customer).
                var statusChange = new BookingStatusChange
                {
                    TransactionId           = request.TransactionId,
                    FlightBookingId         = request.FlightBookingId,
                    TransactionTypeDetailId = request.TransactionTypeDetailId,
                    AgencyId                = request.AgencyId,
                    IATABranchId            = request.IATABranchId,
                    ModifiedBy              = request.ModifiedBy,
                    Remarks                 = request.RefundReason ?? "Refunded To Customer",
                    RefundAmount            = refundAmount,
                    Email                   = request.Email,
                    TransactionStatus       = StatusRefundedToCustomer,
                };

                int affected;
                try
                {
                    // At this point either the wallet or the gateway has already moved money. A
                    // throw or a zero-row result below is therefore reported as needing manual
                    // reconciliation.
                    affected = await _repository.UpdateTransactionAndCancellationStatus(statusChange);
                }
                catch (Exception sqlEx)
                {
                    _logger.LogError(sqlEx,
                        "RefundedToCustomer status flip threw for TransactionTypeDetailId={TtdId} after credit succeeded — manual reconciliation needed",
                        request.TransactionTypeDetailId);
                    return FlightRefundToCustomerResult.Failure(
                        "Refund completed at gateway/wallet but status flip failed. Manual reconciliation needed.",
                        errorCode: "STATUS_FLIP_FAILED");
                }

                // Zero affected rows returns STATUS_FLIP_NOOP while the credit stays in place.
                if (affected <= 0)
                {
                    return FlightRefundToCustomerResult.Failure(
                        "Refund completed at gateway/wallet but status flip recorded no change. Manual reconciliation needed.",
                        errorCode: "STATUS_FLIP_NOOP");
                }

                _logger.LogInformation(
                    "Refunded to customer. TransactionId={TxId} TransactionTypeDetailId={TtdId} Amount={Amount} {Currency} Path={Path} PgRef={PgRef} WalletRef={WalletRef}",
                    request.TransactionId, request.TransactionTypeDetailId,
                    refundAmount, currency, creditPath, refundReferenceId, walletReferenceId);

                // Success message tracks the actual credit path.
                var successMessage = creditPath == "wallet"
                    ? $"Wallet credited with amount: {refundAmount} {currency}"
                    : "Refunded To Customer Successfully";
                // The message follows creditPath: the wallet path gives e.g. "Wallet credited with
                // amount: 250 EUR", and the gateway path gives a fixed text.
                return FlightRefundToCustomerResult.Ok(
                    message:        successMessage,
                    refundAmount:   refundAmount,
                    currency:       currency,
                    creditPath:     creditPath,
                    referenceId:    refundReferenceId,
                    walletReferenceId: walletReferenceId);
            }
            catch (Exception ex)
            {
                // Any throw not caught by an inner block, such as from the context load or the
                // audit construction, becomes UNEXPECTED.
                _logger.LogError(ex,
                    "Unexpected exception in RefundedToCustomerAsync for FlightBookingId={BookingId}",
                    request.FlightBookingId);
                return FlightRefundToCustomerResult.Failure(
                    "Refund to customer failed — unexpected error. See logs.",
                    errorCode: "UNEXPECTED");
            }
        }

        // ======================================================
        // RefundAmountAsync — per-passenger distribution + wallet credit.
        //
        //   1. ActionTrigger audit (status 129).
        //   2. Agency wallet credit when the payment mode is PaymentNotDone
        //      (0) or Wallet (76).
        //   3. One Refunded (59) row per distribution line with its amount.
        //   4. Final flip to Refunded (59) when the distribution covers the
        //      booking total, PartialRefund (123) otherwise.
        // ======================================================
        public async Task<FlightRefundAmountResult> RefundAmountAsync(
            FlightRefundAmountRequest request,
            CancellationToken ct)
        {
            // Unlike RefundedToCustomerAsync, there is no source-status check and no
            // ForceWalletCredit. When the payment mode is not a wallet mode, no money moves at all
            // and only the rows are written.
            try
            {
                // 1. Pre-flight context — needed for the wallet credit step.
                var context = await _repository.GetCancellationContext(request.TransactionTypeDetailId);
                if (context is null)
                {
                    return FlightRefundAmountResult.Failure(
                        "Booking detail not found — cannot refund amount.",
                        errorCode: "BOOKING_NOT_FOUND");
                }

                // Idempotency: already RefundedToCustomer (7) or Refunded (59) → no-op.
                if (context.TransactionStatus == StatusRefundedToCustomer
                 || context.TransactionStatus == StatusRefunded)
                {
                    // Two statuses count as done. finalStatus reports "Refunded" for
                    // StatusRefunded and "RefundedToCustomer" otherwise, and the amount is 0.
                    _logger.LogInformation(
                        "RefundAmount no-op: TransactionTypeDetailId={TtdId} already in {Status}",
                        request.TransactionTypeDetailId, context.TransactionStatus);
                    return FlightRefundAmountResult.Ok(
                        "Already Refunded To Customer",
                        refundAmount:    0m,
                        currency:        request.Currency ?? context.Currency,
                        passengersProcessed: 0,
                        finalStatus:     context.TransactionStatus == StatusRefunded ? "Refunded" : "RefundedToCustomer");
                }

                // 2. Amount resolution:
                //   TotalRefundAmount ?? (distribution sum if positive) ?? booking total
                decimal bookingTotal = request.BookingTotalAmount > 0m
                    ? request.BookingTotalAmount
                    : context.TotalAmount;
                // A null distribution becomes empty. Its sum of 0 makes the amount fall through to
                // the booking total when TotalRefundAmount is absent.
                var distribution = request.Distribution ?? Array.Empty<RefundAmountLine>();
                var distributionSum = distribution.Sum(d => d.Amount);

                // Example: two lines of 150 and no TotalRefundAmount give 300. An empty
                // distribution with a booking total of 400 gives 400.
                decimal refundAmount = request.TotalRefundAmount
                    ?? (distributionSum > 0m ? distributionSum : bookingTotal);
                // A non-positive result, e.g. no lines, no total and both booking totals 0, fails
                // before the audit row.
                if (refundAmount <= 0m)
                {
                    return FlightRefundAmountResult.Failure(
                        $"Refund amount must be greater than zero (got {refundAmount}).",
                        errorCode: "REFUND_AMOUNT_INVALID");
                }
                // The ceiling applies only when a positive booking total is known.
                if (bookingTotal > 0m && refundAmount > bookingTotal)
                {
                    return FlightRefundAmountResult.Failure(
                        $"Refund amount {refundAmount} exceeds the booking total {bookingTotal}.",
                        errorCode: "REFUND_AMOUNT_EXCEEDS_TOTAL");
                }
                // When both a distribution and TotalRefundAmount are supplied,
                // they must agree to within a cent.
                if (request.Distribution is { Count: > 0 }
                 && request.TotalRefundAmount.HasValue
                 && Math.Abs(distributionSum - request.TotalRefundAmount.Value) > 0.01m)
                {
                    // Example: a distribution sum of 299.995 against a TotalRefundAmount of 300
                    // differs by 0.005 and passes; 299.98 differs by 0.02 and fails. The test
                    // reads request.Distribution directly, so a null list never triggers it.
                    return FlightRefundAmountResult.Failure(
                        $"Sum of per-passenger distribution ({distributionSum}) does not match TotalRefundAmount ({request.TotalRefundAmount.Value}).",
                        errorCode: "DISTRIBUTION_SUM_MISMATCH");
                }

                var currency = request.Currency ?? context.Currency ?? string.Empty;

                // 3. ActionTrigger audit (status 129) — non-blocking.
                try
                {
                    // The audit row comes after all checks, so it is written only for requests
                    // that go on to credit or write rows.
                    await _repository.InsertActionTriggerAudit(new BookingStatusChange
                    {
                        TransactionId           = request.TransactionId,
                        FlightBookingId         = request.FlightBookingId,
                        TransactionTypeDetailId = request.TransactionTypeDetailId,
                        AgencyId                = request.AgencyId,
                        IATABranchId            = request.IATABranchId,
                        ModifiedBy              = request.ModifiedBy,
                        Remarks                 = "Refund amount distribution started",
                        TransactionStatus       = StatusActionTrigger,
                        Email                   = request.Email
                    });
                }
                catch (Exception auditEx)
                {
                    _logger.LogWarning(auditEx,
                        "InsertActionTriggerAudit (refund-amount) failed — continuing");
                }

                // 4. Wallet credit — selected by payment mode.
                var resolvedPaymentMode = request.RefundPaymentMode ?? context.PaymentMode;
                // Only the two wallet modes are tested. The mode comes from the request first,
                // then the stored context.
                bool walletPath = resolvedPaymentMode == PaymentModePaymentNotDone
                               || resolvedPaymentMode == PaymentModeWallet;
                string? walletReferenceId = null;
                if (walletPath)
                {
                    WalletCreditResult walletResult;
                    try
                    {
                        // The whole refundAmount is credited in one call, not per distribution
                        // line.
                        walletResult = await _walletService.CreditAsync(new WalletCreditRequest
                        {
                            AgencyId                = request.AgencyId,
                            AmountInBookingCurrency = refundAmount,
                            BookingCurrency         = currency,
                            BookingId               = request.FlightBookingId,
                            Reason                  = request.RefundReason ?? "Refund amount (wallet credit)",
                            OperatorUserName        = request.ModifiedBy
                        }, ct).ConfigureAwait(false);
                    }
                    catch (Exception walletEx)
                    {
                        _logger.LogError(walletEx,
                            "RefundAmount wallet credit threw — aborting before status flip");
                        // Returning here keeps the booking's status and rows untouched, so the
                        // same request can be sent again.
                        return FlightRefundAmountResult.Failure(
                            "Refund amount failed — wallet service raised an exception. See logs.",
                            errorCode: "WALLET_CREDIT_FAILED");
                    }

                    if (!walletResult.Success)
                    {
                        // A null message is shown as "rejected" in the user text.
                        return FlightRefundAmountResult.Failure(
                            $"Refund amount failed — wallet credit: {walletResult.Message ?? "rejected"}",
                            errorCode: "WALLET_CREDIT_FAILED");
                    }

                    walletReferenceId = walletResult.ReferenceId;
                }

                // 5. Per-pax distribution loop — Refunded (59) row per line, written only once the
                //    wallet credit has gone through, so a failed credit leaves the booking retryable.
                int distOk = 0;
                // Each line becomes a StatusRefunded row with its own amount, written in order.
                // All rows use the same TransactionTypeDetailId.
                foreach (var line in distribution)
                {
                    try
                    {
                        var saved = await _repository.UpdateTransactionAndCancellationStatus(new BookingStatusChange
                        {
                            TransactionId           = request.TransactionId,
                            FlightBookingId         = request.FlightBookingId,
                            TransactionTypeDetailId = request.TransactionTypeDetailId,
                            AgencyId                = request.AgencyId,
                            IATABranchId            = request.IATABranchId,
                            ModifiedBy              = request.ModifiedBy,
                            Remarks                 = $"RefundAmount pax {line.PassengerId}",
                            RefundAmount            = line.Amount,
                            Email                   = request.Email,
                            TransactionStatus       = StatusRefunded,
                        });
                        // distOk counts only writes that reported rows. Failed lines are logged
                        // and skipped, and their count reaches the caller as passengersProcessed.
                        if (saved > 0) distOk++;
                    }
                    catch (Exception DistEx)
                    {
                        _logger.LogWarning(DistEx,
                            "RefundAmount per-pax row failed for PassengerId={PaxId} — continuing",
                            line.PassengerId);
                    }
                }

                // 6. Final status flip — Refunded (59) when the distribution
                //    covers the whole booking, PartialRefund (123) otherwise.
                bool fullyDistributed = distribution.Count > 0 && bookingTotal > 0m && refundAmount >= bookingTotal;
                // The full status here is StatusRefunded, not ToBeRefunded as in
                // RefundOfflineAsync. Example: two lines of 150, a booking total of 300 and no
                // TotalRefundAmount give 300 and Refunded. An empty distribution always gives
                // PartialRefund, even when the whole booking total was credited.
                int finalStatusCode = fullyDistributed
                    ? StatusRefunded
                    : StatusPartialRefund;
                string finalStatusLabel = fullyDistributed ? "Refunded" : "PartialRefund";
                try
                {
                    // The final row carries the whole refundAmount, while the per-line rows above
                    // carry their own amounts.
                    var affected = await _repository.UpdateTransactionAndCancellationStatus(new BookingStatusChange
                    {
                        TransactionId           = request.TransactionId,
                        FlightBookingId         = request.FlightBookingId,
                        TransactionTypeDetailId = request.TransactionTypeDetailId,
                        AgencyId                = request.AgencyId,
                        IATABranchId            = request.IATABranchId,
                        ModifiedBy              = request.ModifiedBy,
                        Remarks                 = request.RefundReason ?? finalStatusLabel,
                        RefundAmount            = refundAmount,
                        Email                   = request.Email,
                        TransactionStatus       = finalStatusCode,
                    });
                    // Zero affected rows fails the call, while the wallet credit and any line rows
                    // already written remain in place.
                    if (affected <= 0)
                    {
                        return FlightRefundAmountResult.Failure(
                            "Refund amount status flip recorded no change.",
                            errorCode: "STATUS_FLIP_NOOP");
                    }
                }
                catch (Exception flipEx)
                {
                    _logger.LogError(flipEx,
                        "RefundAmount final status flip threw — wallet={WalletRef} may need manual reconciliation",
                        walletReferenceId);
                    return FlightRefundAmountResult.Failure(
                        "Refund amount status flip raised an exception. See logs.",
                        errorCode: "STATUS_FLIP_FAILED");
                }

                _logger.LogInformation(
                    "RefundAmount processed. TransactionId={TxId} Amount={Amount} {Currency} Pax={PaxCount} FinalStatus={FinalStatus} WalletRef={WalletRef}",
                    request.TransactionId, refundAmount, currency, distOk, finalStatusLabel, walletReferenceId);

                // The message mentions the wallet credit only when the wallet path ran. Otherwise
                // it names the final status label.
                return FlightRefundAmountResult.Ok(
                    message: walletPath
                        ? $"Refund amount processed — wallet credited {refundAmount} {currency}"
                        : "Refund amount processed — " + finalStatusLabel,
                    refundAmount:        refundAmount,
                    currency:            currency,
                    passengersProcessed: distOk,
                    finalStatus:         finalStatusLabel,
                    walletReferenceId:   walletReferenceId);
            }
            catch (Exception ex)
            {
                _logger.LogError(ex,
                    "Unexpected exception in RefundAmountAsync for FlightBookingId={BookingId}",
                    request.FlightBookingId);
                return FlightRefundAmountResult.Failure(
                    "Refund amount failed — unexpected error. See logs.",
                    errorCode: "UNEXPECTED");
            }
        }

        /// <summary>
        /// Moves the booking to StatusAmendRequested through the shared amend flow. The strings
        /// passed in set the log label, the already-done text, the success text, the audit remark
        /// and the status remark used when no AmendmentDescription is given.
        /// </summary>
        public async Task<FlightAmendRequestResult> AmendRequestAsync(
            FlightAmendRequestRequest request,
            CancellationToken ct)
        {
            return await AmendLeafAsync(
                request,
                StatusAmendRequested,
                "AmendRequest",
                "Amend Request already done",
                "Amend Requested Successfully",
                "Amend Request started",
                "Amend Request",
                ct).ConfigureAwait(false);
        }

        /// <summary>
        /// Same flow with StatusAmendforpayment as the target. Only the target status and the texts
        /// differ from AmendRequestAsync, and both share the "Amend Request already done" message.
        /// </summary>
        public async Task<FlightAmendRequestResult> SendAmendRequestAsync(
            FlightAmendRequestRequest request,
            CancellationToken ct)
        {
            return await AmendLeafAsync(
                request,
                StatusAmendforpayment,
                "SendAmendRequest",
                "Amend Request already done",
                "Amend Request Sent Successfully",
                "Send Amend Request started",
                "Send Amend Request",
                ct).ConfigureAwait(false);
        }

        /// <summary>
        /// Shared by both amend entry points. The idempotency test compares only against
        /// targetStatus, so a booking already at the other amend status still runs the full audit,
        /// GDS amend and status flip.
        /// </summary>
        private async Task<FlightAmendRequestResult> AmendLeafAsync(
            FlightAmendRequestRequest request,
            int targetStatus,
            string leafLabel,
            string alreadyDoneMessage,
            string successMessage,
            string auditRemarks,
            string statusRemarksFallback,
            CancellationToken ct)
        {
            try
            {
                // Pre-flight context — apiId + hapId for the GDS adapter.
                var context = await _repository.GetCancellationContext(request.TransactionTypeDetailId);
                if (context is null)
                {
                    _logger.LogWarning(
                        "{Leaf} rejected: no cancellation context for TransactionTypeDetailId={TtdId} (FlightBookingId={BookingId})",
                        leafLabel, request.TransactionTypeDetailId, request.FlightBookingId);
                    return FlightAmendRequestResult.Failure(
                        "Booking detail not found — cannot amend.",
                        errorCode: "BOOKING_NOT_FOUND");
                }

                // Matching the target status returns Ok with the already-done text and makes no
                // supplier call.
                if (context.TransactionStatus == targetStatus)
                {
                    _logger.LogInformation(
                        "{Leaf} no-op: TransactionTypeDetailId={TtdId} already in target status {Status}",
                        leafLabel, request.TransactionTypeDetailId, targetStatus);
                    return FlightAmendRequestResult.Ok(alreadyDoneMessage);
                }

                // Audit "<leaf> started" — status 129 (ActionTrigger).
                var startedAudit = new BookingStatusChange
                {
                    TransactionId           = request.TransactionId,
                    FlightBookingId         = request.FlightBookingId,
                    TransactionTypeDetailId = request.TransactionTypeDetailId,
                    AgencyId                = request.AgencyId,
                    IATABranchId            = request.IATABranchId,
                    ModifiedBy              = request.ModifiedBy,
                    Remarks                 = auditRemarks,
                    TransactionStatus       = StatusActionTrigger,
                    Email                   = request.Email
                };
                try
                {
                    // The audit remark comes from the caller-supplied auditRemarks, so the two
                    // entry points leave different history entries.
                    await _repository.InsertActionTriggerAudit(startedAudit);
                }
                catch (Exception auditEx)
                {
                    _logger.LogWarning(auditEx,
                        "InsertActionTriggerAudit ({Leaf}) failed for TransactionTypeDetailId={TtdId} — continuing anyway",
                        leafLabel, request.TransactionTypeDetailId);
                }

                // GDS amend — no fare difference amount is sent.
                var gdsResult = await _gdsAdapter.AmendPnrAsync(new GdsAmendRequest
                {
                    ApiId                   = request.ApiId,
                    HapId                   = context.HapId,
                    SupplierPnr             = request.SupplierPnr,
                    UniversalRecord         = request.UniversalRecord,
                    StartPoint              = request.StartPoint,
                    EndPoint                = request.EndPoint,
                    TransactionId           = request.TransactionId,
                    TransactionTypeDetailId = request.TransactionTypeDetailId,
                    AmendmentDescription    = request.AmendmentDescription,
                    FareDifferenceAmount    = null,
                    FareDifferenceCurrency  = context.Currency
                }, ct).ConfigureAwait(false);

                // The GDS amend call has no inner catch, so a throw reaches the outer catch as
                // UNEXPECTED after the audit row exists. The request passes FareDifferenceAmount
                // as null and takes the currency from the context.
                if (!gdsResult.Accepted)
                {
                    _logger.LogWarning(
                        "GDS amend returned Accepted=false for {Leaf} TransactionTypeDetailId={TtdId}: {Message}",
                        leafLabel, request.TransactionTypeDetailId, gdsResult.Message);
                    // A refusal returns before any status write, so the booking keeps its current
                    // status.
                    return FlightAmendRequestResult.Failure(
                        string.IsNullOrEmpty(gdsResult.Message)
                            ? "Amend request failed at supplier."
                            : $"Amend request failed at supplier: {gdsResult.Message}",
                        errorCode: "GDS_AMEND_FAILED");
                }

                // Status flip.  No refund component — amend has no
                // funds-back-to-wallet path.
                var statusChange = new BookingStatusChange
                {
                    TransactionId           = request.TransactionId,
                    FlightBookingId         = request.FlightBookingId,
                    TransactionTypeDetailId = request.TransactionTypeDetailId,
                    AgencyId                = request.AgencyId,
                    IATABranchId            = request.IATABranchId,
                    ModifiedBy              = request.ModifiedBy,
                    Remarks                 = request.AmendmentDescription ?? statusRemarksFallback,
                    RefundAmount            = 0m,
                    Email                   = request.Email,
                    TransactionStatus       = targetStatus,
                };

                int affected;
                try
                {
                    // The status row's remark is the amendment description when given, else
                    // statusRemarksFallback. Its RefundAmount is fixed at 0m.
                    affected = await _repository.UpdateTransactionAndCancellationStatus(statusChange);
                }
                catch (Exception sqlEx)
                {
                    _logger.LogError(sqlEx,
                        "UpdateTransactionAndCancellationStatus ({Leaf}) threw for TransactionTypeDetailId={TtdId}",
                        leafLabel, request.TransactionTypeDetailId);
                    return FlightAmendRequestResult.Failure(
                        "Amend failed — status flip raised an exception. See logs.",
                        errorCode: "STATUS_FLIP_FAILED");
                }

                // Zero affected rows is a failure even though the supplier accepted the amend.
                if (affected <= 0)
                {
                    _logger.LogWarning(
                        "UpdateTransactionAndCancellationStatus ({Leaf}) affected 0 rows for TransactionTypeDetailId={TtdId} — amend reported as failed",
                        leafLabel, request.TransactionTypeDetailId);
                    return FlightAmendRequestResult.Failure(
                        "Amend failed — status flip recorded no change.",
                        errorCode: "STATUS_FLIP_NOOP");
                }

                _logger.LogInformation(
                    "{Leaf} processed. TransactionId={TxId} TransactionTypeDetailId={TtdId} TargetStatus={Status} GdsRef={GdsRef} GdsMessage={GdsMsg}",
                    leafLabel, request.TransactionId, request.TransactionTypeDetailId,
                    targetStatus, gdsResult.GdsReferenceId, gdsResult.Message);

                // The GDS reference and message are passed back so the caller can show the
                // supplier's answer.
                return FlightAmendRequestResult.Ok(
                    message:         successMessage,
                    gdsReferenceId:  gdsResult.GdsReferenceId,
                    gdsMessage:      gdsResult.Message);
            }
            catch (Exception ex)
            {
                _logger.LogError(ex,
                    "Unexpected exception in {Leaf} for FlightBookingId={BookingId} TransactionId={TxId}",
                    leafLabel, request.FlightBookingId, request.TransactionId);
                return FlightAmendRequestResult.Failure(
                    "Amend failed — unexpected error. See logs.",
                    errorCode: "UNEXPECTED");
            }
        }

        // PushToTraacsAsync — Traacs external accounting push.
        //
        // The payload kind is derived from
        // <see cref="FlightPushToTraacsRequest.BookingStatusCode"/> —
        // refund statuses (6 / 7 / 19 / 57 / 59 / 5 / 123 / 124)
        // engage <see cref="TraacsPayloadKind.RefundPush"/>; all others
        // engage <see cref="TraacsPayloadKind.BookingPush"/>.  Callers
        // can override via
        // <see cref="FlightPushToTraacsRequest.PayloadKindOverride"/>.
        // No booking status is changed here.
        public async Task<FlightPushToTraacsResult> PushToTraacsAsync(
            FlightPushToTraacsRequest request,
            CancellationToken ct)
        {
            // Pushes a booking or refund record to Traacs after a context check, a configuration
            // check and an audit row. The booking status is left untouched on every path.
            try
            {
                // 1. Pre-flight context — booking must exist.
                var context = await _repository.GetCancellationContext(request.TransactionTypeDetailId);
                if (context is null)
                {
                    _logger.LogWarning(
                        "PushToTraacs rejected: no cancellation context for TransactionTypeDetailId={TtdId} (FlightBookingId={BookingId})",
                        request.TransactionTypeDetailId, request.FlightBookingId);
                    return FlightPushToTraacsResult.Failure(
                        "Booking detail not found — cannot push to Traacs.",
                        errorCode: "BOOKING_NOT_FOUND");
                }

                // 2. Destination URL guard — surface a typed failure when
                //    neither push URL is configured.
                var settings = _appSettings.Value;
                // Only the presence of the URLs is checked here, and one non-empty URL is enough.
                // Neither URL is placed in the push request built below.
                if (string.IsNullOrEmpty(settings.TraacsPushUrl)
                 && string.IsNullOrEmpty(settings.TraacsPushRefundUrl))
                {
                    _logger.LogWarning(
                        "PushToTraacs rejected: both TraacsPushUrl and TraacsPushRefundUrl are empty in AppSettings (FlightBookingId={BookingId})",
                        request.FlightBookingId);
                    return FlightPushToTraacsResult.Failure(
                        "Traacs push URL is not configured. Set " +
                        "AppSettings:TraacsPushUrl and/or " +
                        "AppSettings:TraacsPushRefundUrl in appsettings.json.",
                        errorCode: "TRAACS_URL_NOT_CONFIGURED");
                }

                // 3. Classify the payload kind.  Caller may override; if
                //    not, derive from BookingStatusCode.
                TraacsPayloadKind payloadKind;
                // An override wins even when BookingStatusCode would classify differently; for
                // example, StatusCancelledBooking with a RefundPush override still sends a refund
                // push.
                if (request.PayloadKindOverride.HasValue)
                {
                    payloadKind = request.PayloadKindOverride.Value;
                }
                else
                {
                    // Classification reads the status supplied on the request, not the stored
                    // context status. StatusRefundReceived, StatusLegacyRefundReceived and
                    // StatusRefundAmountDistribute all count as refunds, while other codes such as
                    // StatusActionTrigger fall to BookingPush.
                    bool isRefundStatus =
                        request.BookingStatusCode == StatusLegacyRefundReceived       // 6
                     || request.BookingStatusCode == StatusRefundedToCustomer         // 7
                     || request.BookingStatusCode == StatusRefundReceived             // 19
                     || request.BookingStatusCode == StatusToBeRefunded               // 57
                     || request.BookingStatusCode == StatusRefunded                   // 59
                     || request.BookingStatusCode == StatusRefund                     // 5
                     || request.BookingStatusCode == StatusPartialRefund              // 123
                     || request.BookingStatusCode == StatusRefundAmountDistribute;    // 124
                    payloadKind = isRefundStatus ? TraacsPayloadKind.RefundPush : TraacsPayloadKind.BookingPush;
                }

                // 4. Audit ActionTrigger row (status 129) before the Traacs
                //    round-trip.
                var startedAudit = new BookingStatusChange
                {
                    TransactionId           = request.TransactionId,
                    FlightBookingId         = request.FlightBookingId,
                    TransactionTypeDetailId = request.TransactionTypeDetailId,
                    AgencyId                = request.AgencyId,
                    IATABranchId            = request.IATABranchId,
                    ModifiedBy              = request.ModifiedBy,
                    Remarks                 = $"Push to Traacs started ({payloadKind})",
                    TransactionStatus       = StatusActionTrigger,
                    Email                   = request.Email,
                };
                try
                {
                    // The audit remark includes the chosen payload kind, so history shows which
                    // push was attempted.
                    await _repository.InsertActionTriggerAudit(startedAudit);
                }
                catch (Exception auditEx)
                {
                    // Audit failure must not block the push.
                    _logger.LogWarning(auditEx,
                        "InsertActionTriggerAudit (push-to-traacs) failed for TransactionTypeDetailId={TtdId} — continuing with push anyway",
                        request.TransactionTypeDetailId);
                }

                // 5. Traacs round-trip via ITraacsService; a throw is caught
                //    and returned as TRAACS_PUSH_FAILED.
                TraacsPushResult traacsResult;
                try
                {
                    // The amount is request.Amount when positive, else the stored total; for
                    // example, 0 falls back to context.TotalAmount. The currency falls back to the
                    // stored one with no empty-string default, so it may remain null.
                    traacsResult = await _traacsService.PushAsync(new TraacsPushRequest
                    {
                        FlightBookingId         = request.FlightBookingId,
                        TransactionId           = request.TransactionId,
                        TransactionTypeDetailId = request.TransactionTypeDetailId,
                        Pnr                     = request.Pnr,
                        PayloadKind             = payloadKind,
                        BookingStatusCode       = request.BookingStatusCode,
                        // Caller's amount wins; fall back to the booking
                        // total when the request didn't supply one.
                        Amount = request.Amount > 0m
                            ? request.Amount
                            : context.TotalAmount,
                        Currency = request.Currency ?? context.Currency,
                        OperatorUserName = request.ModifiedBy,
                    }, ct).ConfigureAwait(false);
                }
                catch (Exception pushEx)
                {
                    _logger.LogError(pushEx,
                        "ITraacsService.PushAsync threw for TransactionTypeDetailId={TtdId} (FlightBookingId={BookingId})",
                        request.TransactionTypeDetailId, request.FlightBookingId);
                    return FlightPushToTraacsResult.Failure(
                        "Push to Traacs failed — service raised an exception. See logs.",
                        errorCode: "TRAACS_PUSH_FAILED");
                }

                // 6. Surface the result.
                if (!traacsResult.Success)
                {
                    _logger.LogWarning(
                        "Traacs push returned Success=false for TransactionTypeDetailId={TtdId}: {Message}",
                        request.TransactionTypeDetailId, traacsResult.Message);
                    // A Success=false answer returns the same TRAACS_PUSH_FAILED code as a throw,
                    // with the service message appended when present.
                    return FlightPushToTraacsResult.Failure(
                        string.IsNullOrEmpty(traacsResult.Message)
                            ? "Push to Traacs failed."
                            : $"Push to Traacs failed: {traacsResult.Message}",
                        errorCode: "TRAACS_PUSH_FAILED");
                }

                // 7. Success.
                _logger.LogInformation(
                    "Push to Traacs processed. TransactionId={TxId} TransactionTypeDetailId={TtdId} PayloadKind={Kind} TraacsRef={Ref} At={At}",
                    request.TransactionId, request.TransactionTypeDetailId,
                    payloadKind, traacsResult.TraacsReferenceId, traacsResult.RequestedAt);

                // The payload kind is returned as its enum name, and the message wording follows
                // the same kind.
                return FlightPushToTraacsResult.Ok(
                    message:            payloadKind == TraacsPayloadKind.RefundPush
                                            ? "Traacs refund push completed."
                                            : "Traacs booking push completed.",
                    traacsReferenceId:  traacsResult.TraacsReferenceId,
                    requestedAt:        traacsResult.RequestedAt,
                    payloadKind:        payloadKind.ToString());
            }
            catch (Exception ex)
            {
                _logger.LogError(ex,
                    "Unexpected exception in PushToTraacsAsync for FlightBookingId={BookingId} TransactionId={TxId}",
                    request.FlightBookingId, request.TransactionId);
                return FlightPushToTraacsResult.Failure(
                    "Push to Traacs failed — unexpected error. See logs.",
                    errorCode: "UNEXPECTED");
            }
        }

        public async Task<FlightSplitPnrResult> SplitPnrAsync(
            FlightSplitPnrRequest request,
            CancellationToken ct)
        {
            // Validates the passenger selection locally before any write or supplier call. Only
            // the audit row and the supplier split follow; no booking rows are created or updated
            // here.
            try
            {
                // 1. Pre-flight context.
                var context = await _repository.GetCancellationContext(request.TransactionTypeDetailId);
                if (context is null)
                {
                    _logger.LogWarning(
                        "Split PNR rejected: no cancellation context for TransactionTypeDetailId={TtdId} (FlightBookingId={BookingId})",
                        request.TransactionTypeDetailId, request.FlightBookingId);
                    return FlightSplitPnrResult.Failure(
                        "Booking detail not found — cannot split PNR.",
                        errorCode: "BOOKING_NOT_FOUND");
                }

                // 2. Reject on terminal-status bookings (cancelled / refunded /
                // voided).
                if (context.TransactionStatus == StatusCancelledBooking
                 || context.TransactionStatus == StatusCancelledBookingManually
                 || context.TransactionStatus == StatusRefund
                 || context.TransactionStatus == StatusRefundReceived
                 || context.TransactionStatus == StatusTicketVoid)
                {
                    // Uses the same five-status set as RetrieveBookingAsync, returned as Failure
                    // with SPLIT_NOT_ALLOWED_FOR_STATUS.
                    _logger.LogInformation(
                        "Split PNR rejected: TransactionTypeDetailId={TtdId} is in terminal status {Status} — split refused",
                        request.TransactionTypeDetailId, context.TransactionStatus);
                    return FlightSplitPnrResult.Failure(
                        $"Cannot split PNR — booking is in a settled / terminal status ({context.TransactionStatus}).",
                        errorCode: "SPLIT_NOT_ALLOWED_FOR_STATUS");
                }

                // 3. Local guards on the supplied passenger ids:
                //   a) null/empty list — no work to do.
                //   b) ids that aren't on this booking.
                //   c) "all passengers selected" — at least one passenger
                //      must stay on the source booking.
                var splitIds = request.PassengerIdsToSplit ?? Array.Empty<long>();
                // A null list was turned into an empty one above, so null and empty both fail with
                // NO_PASSENGERS_SELECTED.
                if (splitIds.Count == 0)
                {
                    _logger.LogWarning(
                        "Split PNR rejected: no passenger ids supplied for TransactionTypeDetailId={TtdId}",
                        request.TransactionTypeDetailId);
                    return FlightSplitPnrResult.Failure(
                        "Select at least one passenger to split off into a new PNR.",
                        errorCode: "NO_PASSENGERS_SELECTED");
                }

                // Ownership is checked against passenger ids loaded by TransactionId, while the
                // context was loaded by TransactionTypeDetailId. An empty list is refused rather
                // than treated as owning nothing.
                var bookingPassengerIds = await _repository.GetBookingPassengerIds(request.TransactionId);
                if (bookingPassengerIds.Count == 0)
                {
                    _logger.LogWarning(
                        "Split PNR rejected: GetBookingPassengerIds returned empty for TransactionId={TxId} — cannot validate split-off list",
                        request.TransactionId);
                    return FlightSplitPnrResult.Failure(
                        "Could not load passenger list for this booking; refusing to split without validation.",
                        errorCode: "INVALID_PASSENGER_IDS");
                }

                var ownedSet = new HashSet<long>(bookingPassengerIds);
                // Any supplied id outside the owned set fails the whole request and is listed in
                // the message. For example, owned [1,2,3] with split [2,9] rejects 9.
                var invalid = splitIds.Where(id => !ownedSet.Contains(id)).ToList();
                if (invalid.Count > 0)
                {
                    _logger.LogWarning(
                        "Split PNR rejected: passenger ids [{Invalid}] do not belong to TransactionId={TxId} (booking owns [{Owned}])",
                        string.Join(",", invalid), request.TransactionId, string.Join(",", bookingPassengerIds));
                    return FlightSplitPnrResult.Failure(
                        $"Passenger ids do not belong to this booking: {string.Join(", ", invalid)}.",
                        errorCode: "INVALID_PASSENGER_IDS");
                }

                var splitIdSet = new HashSet<long>(splitIds);
                // Duplicates are collapsed before the all-selected test. Owned [1,2,3] with split
                // [1,1,2] gives a set of 2 and passes, while [1,2,3] gives 3 and is refused. The
                // GDS request below still receives splitIds as supplied, duplicates included.
                if (splitIdSet.Count >= bookingPassengerIds.Count)
                {
                    _logger.LogWarning(
                        "Split PNR rejected: ALL {Total} passengers selected for TransactionId={TxId} — split is a no-op",
                        bookingPassengerIds.Count, request.TransactionId);
                    return FlightSplitPnrResult.Failure(
                        "Cannot split all passengers — leave at least one on the source PNR.",
                        errorCode: "ALL_PASSENGERS_SELECTED");
                }

                // 4. Audit "Split PNR started" (status 118, Reissue).
                var startedAudit = new BookingStatusChange
                {
                    TransactionId           = request.TransactionId,
                    FlightBookingId         = request.FlightBookingId,
                    TransactionTypeDetailId = request.TransactionTypeDetailId,
                    AgencyId                = request.AgencyId,
                    IATABranchId            = request.IATABranchId,
                    ModifiedBy              = request.ModifiedBy,
                    Remarks                 = request.Reason ?? $"Split PNR started — splitting {splitIdSet.Count} pax",
                    TransactionStatus       = StatusReissue,
                    Email                   = request.Email,
                };
                try
                {
                    // This uses InsertSplitPnrAudit with StatusReissue. The remark is the caller's
                    // reason when given, else a count built from the de-duplicated set.
                    await _repository.InsertSplitPnrAudit(startedAudit);
                }
                catch (Exception auditEx)
                {
                    // Audit failure must not block the split.
                    _logger.LogWarning(auditEx,
                        "InsertSplitPnrAudit failed for TransactionTypeDetailId={TtdId} — continuing with split anyway",
                        request.TransactionTypeDetailId);
                }

                // 5. GDS split — HapId resolved from the cancellation context above.
                var gdsResult = await _gdsAdapter.SplitPnrAsync(new GdsSplitRequest
                {
                    ApiId                   = request.ApiId,
                    HapId                   = context.HapId,
                    FlightBookingId         = request.FlightBookingId,
                    Pnr                     = request.Pnr,
                    SupplierPnr             = request.SupplierPnr,
                    UniversalRecord         = request.UniversalRecord,
                    PassengerIdsToSplit     = splitIds,
                    StartPoint              = request.StartPoint,
                    EndPoint                = request.EndPoint,
                    TransactionId           = request.TransactionId,
                    TransactionTypeDetailId = request.TransactionTypeDetailId,
                    OperatorUserName        = request.ModifiedBy,
                }, ct).ConfigureAwait(false);

                // The GDS split call has no inner catch, so a throw goes to the outer catch. A
                // Success=false answer returns GDS_SPLIT_FAILED with the supplier message appended
                // when present.
                if (!gdsResult.Success)
                {
                    _logger.LogWarning(
                        "GDS split returned Success=false for TransactionTypeDetailId={TtdId}: {Message}",
                        request.TransactionTypeDetailId, gdsResult.Message);
                    return FlightSplitPnrResult.Failure(
                        string.IsNullOrEmpty(gdsResult.Message)
                            ? "PNR split failed at supplier."
                            : $"PNR split failed at supplier: {gdsResult.Message}",
                        errorCode: "GDS_SPLIT_FAILED");
                }

                // 6. No database-side split is performed; the supplier's new
                // PNR reference is returned to the caller.
                var splitTimestamp = DateTime.UtcNow;

                _logger.LogInformation(
                    "Split PNR processed (GDS stub OK; DB-side split DEFERRED). " +
                    "TransactionId={TxId} TransactionTypeDetailId={TtdId} " +
                    "PassengersSplit={PaxCount}/{Total} GdsRef={GdsRef} " +
                    "NewSupplierPNR={NewPnr} GdsMessage={GdsMsg}",
                    request.TransactionId, request.TransactionTypeDetailId,
                    splitIdSet.Count, bookingPassengerIds.Count,
                    gdsResult.GdsReferenceId, gdsResult.NewSupplierPnr, gdsResult.Message);

                // The timestamp is taken in UTC after the supplier answered. passengersSplit
                // reports the de-duplicated count, and newFlightBookingId is passed as null.
                return FlightSplitPnrResult.Ok(
                    message:             $"PNR split queued for {splitIdSet.Count} passenger(s). " +
                                         $"New supplier PNR: {gdsResult.NewSupplierPnr ?? "<none>"}. " +
                                         "Note: source booking row update + new booking row creation are deferred — see service xml-doc.",
                    newSupplierPnr:      gdsResult.NewSupplierPnr,
                    gdsReferenceId:      gdsResult.GdsReferenceId,
                    passengersSplit:     splitIdSet.Count,
                    timestamp:           splitTimestamp,
                    newFlightBookingId:  null,
                    gdsMessage:          gdsResult.Message);
            }
            catch (Exception ex)
            {
                // Any throw from the passenger lookup or the GDS split lands here as UNEXPECTED.
                _logger.LogError(ex,
                    "Unexpected exception in SplitPnrAsync for FlightBookingId={BookingId} TransactionId={TxId}",
                    request.FlightBookingId, request.TransactionId);
                return FlightSplitPnrResult.Failure(
                    "PNR split failed — unexpected error. See logs.",
                    errorCode: "UNEXPECTED");
            }
        }

        // ======================================================
        // GetAllowedActionsAsync — resolves the next actions the operator
        // may take on a booking, filtered by the supplied permission check.
        // ======================================================
        public async Task<IReadOnlyList<FlightNextAction>> GetAllowedActionsAsync(
            FlightActionQuery query,
            Func<string, bool> has,
            CancellationToken ct)
        {
            // No try/catch here, so a repository failure propagates to the caller. raw is
            // dereferenced without a null test, so the repository has to return an object.
            var raw = await _repository.GetActionRawContext(query.TransactionId);
            // The raw status number is cast to the TransactionStatus enum, and the
            // StatusPreferTransactionDate constant is cast the same way for the comparison below.
            var currentStatus = (TransactionStatus)query.CurrentStatus;

            // The BH transaction date wins unless the booking is in the
            // status that prefers the original transaction date.
            DateTime? travelDate = currentStatus != (TransactionStatus)StatusPreferTransactionDate
                ? raw.BHTransactionDate ?? raw.TransactionDate
                : raw.TransactionDate ?? raw.BHTransactionDate;
            // Example: a status other than StatusPreferTransactionDate, with BHTransactionDate
            // null and TransactionDate set, uses TransactionDate. The comparison uses the server's
            // local date through DateTime.Now, and a null travel date counts as not today.
            bool travelDateIsToday = travelDate.HasValue && travelDate.Value.Date == DateTime.Now.Date;

            // Resolve receives the permission predicate has unchanged, so which actions come back
            // is decided there. AmendConfirm maps 16 to AmendPaid16, 40 to AmendPaid40 and any
            // other flag to false, because the conditional parses as flag == 16 ? AmendPaid16 :
            // (flag == 40 && AmendPaid40).
            var actions = FlightBookingActionResolver.Resolve(new FlightBookingActionResolver.Context
            {
                CurrentStatus           = currentStatus,
                OperatorCustomerType    = query.OperatorCustomerType,
                BookingCustomerType     = raw.BookingCustomerType,
                TransactionId           = (int)query.TransactionId,
                Api                     = raw.Api,
                PackageType             = raw.PackageType,
                PaxCount                = raw.PaxCount,
                ReissuedPaxCount        = raw.ReissuedPaxCount,
                IsParent                = raw.IsParent,
                TravelDateIsToday       = travelDateIsToday,
                SubStatus               = raw.TicketStatuses,
                EnableTransactionStatus = _appSettings.Value.EnableTransactionStatus,
                AmendConfirm            = flag => flag == 16 ? raw.AmendPaid16 : flag == 40 && raw.AmendPaid40,
            }, has);

            // Id and Name are copied from each resolved action. Label comes from
            // EnumDisplay.Humanize applied to the name, and ToList materialises the list before it
            // is returned.
            return actions
                .Select(a => new FlightNextAction
                {
                    Id    = a.Id,
                    Name  = a.Name,
                    Label = EnumDisplay.Humanize(a.Name),
                })
                .ToList();
        }

    }
}
