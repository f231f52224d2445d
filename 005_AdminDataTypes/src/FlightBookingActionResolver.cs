/*
 * Decides which next-status actions an operator is offered on a flight booking and returns them as
 * id and label pairs. Resolve takes a Context of booking facts and a permission predicate and
 * handles one package case on its own. For every other booking it asks AllowedNextStatuses for the
 * candidates that the current status and the permissions allow. ApplyPostFilters then adds,
 * removes or clears entries in that same list according to API type, travel date, customer type
 * and reissue counts. Resolve gives each remaining status a label with SetActionFlight, dropping
 * statuses without a label and repeated ids. The class keeps no fields, so each call works only on
 * its arguments, and the permission predicate is usually called many times per call.
 */
using Admin.DataTypes.DataKinds;


namespace Admin.DataTypes;

/// <summary>
/// Resolves the valid next-status actions for a flight booking, given the
/// current status, the operator's permission set, and a few contextual flags.
/// </summary>
public static class FlightBookingActionResolver
{
    /// <summary>
    /// One action offered to the operator. Id is the numeric value of the target TransactionStatus,
    /// in the package case in Resolve as everywhere else. Name is the label
    /// SetActionFlight returns and is never empty in Resolve's output.
    /// </summary>
    public sealed class FlightAction
    {
        public int Id { get; init; }
        public string Name { get; init; } = "";
    }

    /// <summary>
    /// Input facts for one Resolve call. Every property is init-only, so a Context is filled once
    /// when it is built and after that is only read, by Resolve, AllowedNextStatuses and
    /// ApplyPostFilters.
    /// </summary>
    public sealed class Context
    {
        /// <summary>
        /// Chooses the switch case in AllowedNextStatuses, and several post-filters check it again,
        /// for example for Ignored, Ticketed, PaymentDone and CancelledBooking.
        /// </summary>
        public TransactionStatus CurrentStatus { get; init; }
        /// <summary>
        /// Passed to AllowedNextStatuses as customerTypeId, where the values 1, 2 and 3 choose
        /// different refund and amendment branches. It is not used for the Ticketed versus wallet
        /// choice, which reads BookingCustomerType instead.
        /// </summary>
        public int OperatorCustomerType { get; init; }
        /// <summary>
        /// Read only in ApplyPostFilters. A value of 3 removes Ticketed and any other value removes
        /// ConfirmTicketWithWallet, so at most one of the two confirmation actions is kept.
        /// </summary>
        public int BookingCustomerType { get; init; }
        public int TransactionId { get; init; }
        /// <summary>
        /// Sub-status codes that are scanned only when the current status is
        /// CancellationChargeCalculated, where a 60 can add VoidApproved. The default is an empty
        /// list, so a Context built without it scans nothing.
        /// </summary>
        public List<int> SubStatus { get; init; } = new();
        /// <summary>
        /// Supplier API code. ApplyPostFilters compares it both as an APITypes value and as raw
        /// numbers to decide void, refund, re-pricing, retrieve and several other actions.
        /// </summary>
        public int Api { get; init; }
        /// <summary>
        /// A value of 1 sends a PaymentDone booking into the shortcut in Resolve. For a Ticketed
        /// booking it also allows ApplyPostFilters to clear every action when the matching
        /// permission is held.
        /// </summary>
        public int PackageType { get; init; }
        /// <summary>
        /// Compared with ReissuedPaxCount only when IsParent is true. When the two counts are
        /// equal, Reissue is withdrawn.
        /// </summary>
        public int PaxCount { get; init; }
        public int ReissuedPaxCount { get; init; }
        public bool IsParent { get; init; }
        public bool TravelDateIsToday { get; init; }
        /// <summary>
        /// When true, Online is added as an extra action for every current status except Ignored,
        /// before the API filters run, so those filters can still remove it.
        /// </summary>
        public bool EnableTransactionStatus { get; init; }
        /// <summary>
        /// Predicate that is asked about the codes 16 and 40 in the PaymentDone group and in the
        /// PaymentlinkCreated case. The default answers false for every code, so a Context built
        /// without it takes the ordinary permission branches.
        /// </summary>
        public Func<short, bool> AmendConfirm { get; init; } = _ => false;
    }

    /// <param name="ctx">booking + operator facts (see Context)</param>
    /// <param name="has">permission lookup</param>
    public static List<FlightAction> Resolve(Context ctx, Func<string, bool> has)
    {
        // Package type 1 at PaymentDone skips the transition table and every post-filter. The only
        // action it can return is QueueForTicketing, and only with the Ticket Manually permission;
        // without that permission the result is an empty list.
        if (ctx.PackageType == 1 && ctx.CurrentStatus == TransactionStatus.PaymentDone)
        {
            var s = new List<FlightAction>();
            // The Id here is the cast status, and the label comes from SetActionFlight, as it does
            // for every other action.
            if (has("Ticket Manually"))
                s.Add(new FlightAction { Id = (int)TransactionStatus.QueueForTicketing, Name = SetActionFlight(TransactionStatus.QueueForTicketing) });
            return s;
        }

        // Each case adds its candidates in a fixed order. Removals keep that order and additions
        // go to the end, so it becomes the order of the returned actions.
        var nextStatuses = AllowedNextStatuses(
            ctx.CurrentStatus, has, ctx.OperatorCustomerType,
            ctx.TransactionId, ctx.SubStatus, ctx.AmendConfirm);

        // Changes nextStatuses in place. It has to run before the labelling loop so that its
        // removals, additions and the full clear show in the output.
        ApplyPostFilters(nextStatuses, ctx, has);

        var output = new List<FlightAction>();
        // Removes repeats by status value and keeps the first one. Two different statuses that
        // share a label, such as Ticketed and ConfirmTicket, both stay because their ids differ.
        var seen = new HashSet<int>();
        foreach (TransactionStatus s in nextStatuses)
        {
            string name = SetActionFlight(s);
            // The empty-label check runs first, so a status without a label is skipped without
            // being recorded in seen. Statuses that SetActionFlight does not map, such as
            // ExtraMarkupAdded or PaymentlinkCreated, never appear in the output even when a case
            // adds them.
            if (!string.IsNullOrEmpty(name) && seen.Add((int)s))
                output.Add(new FlightAction { Id = (int)s, Name = name });
        }

        return output;
    }

    /// <summary>
    /// Transition table. Each case lists the statuses that can follow the given one, and most
    /// entries depend on one permission name checked through has. Some entries are added with no
    /// permission check at all, such as ConfirmTicket after PNRRetrieved. A status with no case,
    /// and Ignored, gives an empty list.
    /// </summary>
    private static List<TransactionStatus> AllowedNextStatuses(
        TransactionStatus transactionStatus,
        Func<string, bool> has,
        int customerTypeId,
        int transactionId,
        List<int> subStatus,
        Func<short, bool> amendConfirm)
    {
        var lst = new List<TransactionStatus>();

        switch (transactionStatus)
        {
            // Nothing follows Ignored, and ApplyPostFilters does not add Online for it either, so
            // an Ignored booking normally gets no actions.
            case TransactionStatus.Ignored:
                break;

            // The pre-ticketing states share one set. Flight Ticket Confirmation adds both
            // ConfirmTicketWithWallet and Ticketed, and ApplyPostFilters later keeps only one of
            // them, chosen by booking customer type.
            case TransactionStatus.Booked:
            case TransactionStatus.CashOnDelivery:
            case TransactionStatus.PaymentNotDone:
            case TransactionStatus.CashCustomer:
                if (has("Flight Ticket Confirmation")) lst.Add(TransactionStatus.ConfirmTicketWithWallet);
                if (has("Flight Ticket Confirmation")) lst.Add(TransactionStatus.Ticketed);
                if (has("Ticket Manually")) lst.Add(TransactionStatus.QueueForTicketing);
                if (has("SyncPnr")) lst.Add(TransactionStatus.SyncPnr);
                if (has("Flight Retrieve Ticket")) lst.Add(TransactionStatus.RetrieveTicketed);
                if (has("Flight Payment Confirmation")) lst.Add(TransactionStatus.PaymentDone);
                if (has("Flight Ticket Queueing")) lst.Add(TransactionStatus.BookingQueued);
                if (has("Flight Booking Cancellation")) lst.Add(TransactionStatus.CancelledBooking);
                if (has("Booking Cancel Manually")) lst.Add(TransactionStatus.CancelledBookingManually);
                // One permission unlocks both not-track actions together.
                if (has("Enable Not Track"))
                {
                    lst.Add(TransactionStatus.ConfirmNotTrack);
                    lst.Add(TransactionStatus.TicketNotTrack);
                }
                // AirRePricing is added for any API here, but ApplyPostFilters keeps it only for
                // the API codes 25, 32, 105 and 4.
                if (has("Air Re-Pricing")) lst.Add(TransactionStatus.AirRePricing);
                if (has("Change Fare Type")) lst.Add(TransactionStatus.ChangeFareType);
                break;

            // Hold bookings can be sent to RequestToTicketingQueue, but from here they get no
            // payment confirmation, queueing, retrieve, not-track or re-pricing actions.
            case TransactionStatus.HoldBooking:
            case TransactionStatus.B2bHoldBooking:
                if (has("Flight Ticket Confirmation")) lst.Add(TransactionStatus.ConfirmTicketWithWallet);
                if (has("Flight Ticket Confirmation")) lst.Add(TransactionStatus.Ticketed);
                if (has("Ticket Manually")) lst.Add(TransactionStatus.QueueForTicketing);
                if (has("Enable Request To Ticketing Queue")) lst.Add(TransactionStatus.RequestToTicketingQueue);
                if (has("SyncPnr")) lst.Add(TransactionStatus.SyncPnr);
                if (has("Flight Booking Cancellation")) lst.Add(TransactionStatus.CancelledBooking);
                if (has("Booking Cancel Manually")) lst.Add(TransactionStatus.CancelledBookingManually);
                break;

            case TransactionStatus.PayLaterPaymentDone:
                if (has("Ticket Manually")) lst.Add(TransactionStatus.QueueForTicketing);
                if (has("Flight Ticket Confirmation")) lst.Add(TransactionStatus.Ticketed);
                if (has("Flight Retrieve Ticket")) lst.Add(TransactionStatus.RetrieveTicketed);
                // After PayLaterPaymentDone, the payment-confirmation permission adds both
                // PaymentDone and PushedtoQCT, which is labelled Push to Ticketing.
                if (has("Flight Payment Confirmation"))
                {
                    lst.Add(TransactionStatus.PaymentDone);
                    lst.Add(TransactionStatus.PushedtoQCT);
                }
                if (has("Flight Ticket Queueing")) lst.Add(TransactionStatus.BookingQueued);
                if (has("Flight Booking Cancellation")) lst.Add(TransactionStatus.CancelledBooking);
                if (has("Booking Cancel Manually")) lst.Add(TransactionStatus.CancelledBookingManually);
                if (has("Enable Not Track"))
                {
                    lst.Add(TransactionStatus.ConfirmNotTrack);
                    lst.Add(TransactionStatus.TicketNotTrack);
                }
                break;

            case TransactionStatus.PaymentDone:
            case TransactionStatus.PushedforTicketing:
            case TransactionStatus.NotPushedforTicketing:
            case TransactionStatus.ErrorinPushingforTicketing:
                // When amendConfirm reports code 16, four fixed actions replace the
                // permission-driven list, and none of them needs a permission.
                if (amendConfirm(16))
                {
                    lst.Add(TransactionStatus.RetrieveTicketed);
                    lst.Add(TransactionStatus.QueueForTicketing);
                    lst.Add(TransactionStatus.CancelledBookingManually);
                    lst.Add(TransactionStatus.BookingIgnored);
                }
                else
                {
                    // Example: with amendConfirm(16) false and amendConfirm(40) true, an operator
                    // who holds both cancellation permissions gets neither CancelledBooking nor
                    // CancelledBookingManually, but still gets CancelledFiledFare if that is
                    // permitted.
                    bool isStatus40 = amendConfirm(40);

                    if (has("Flight Ticket Confirmation")) lst.Add(TransactionStatus.ConfirmTicketWithWallet);
                    if (has("Flight Ticket Confirmation")) lst.Add(TransactionStatus.Ticketed);
                    if (has("Ticket Manually")) lst.Add(TransactionStatus.QueueForTicketing);
                    if (has("SyncPnr")) lst.Add(TransactionStatus.SyncPnr);
                    if (has("Flight Retrieve Ticket")) lst.Add(TransactionStatus.RetrieveTicketed);
                    if (has("Flight Booking Cancellation") && !isStatus40) lst.Add(TransactionStatus.CancelledBooking);
                    if (has("Booking Cancel Manually") && !isStatus40) lst.Add(TransactionStatus.CancelledBookingManually);
                    if (has("Flight Filed Fare Cancellation")) lst.Add(TransactionStatus.CancelledFiledFare);
                    // Only ErrorinPushingforTicketing gets PushedtoQCT, and it needs no
                    // permission.
                    if (transactionStatus == TransactionStatus.ErrorinPushingforTicketing)
                    {
                        lst.Add(TransactionStatus.PushedtoQCT);
                    }
                    if (has("Enable Not Track"))
                    {
                        lst.Add(TransactionStatus.ConfirmNotTrack);
                        lst.Add(TransactionStatus.TicketNotTrack);
                    }
                }
                // This runs after either branch, so even with code 16 a PaymentDone booking can
                // still get RequestToTicketingQueue, and every state in the group can get
                // ChangeFareType.
                if (transactionStatus == TransactionStatus.PaymentDone &&
                    has("Enable Request To Ticketing Queue"))
                {
                    lst.Add(TransactionStatus.RequestToTicketingQueue);
                }
                if (has("Change Fare Type")) lst.Add(TransactionStatus.ChangeFareType);
                break;

            // Once the filed fare is cancelled, only retrieval or a full cancellation remains.
            case TransactionStatus.CancelledFiledFare:
                if (has("Flight Retrieve Ticket")) lst.Add(TransactionStatus.RetrieveTicketed);
                if (has("Flight Booking Cancellation")) lst.Add(TransactionStatus.CancelledBooking);
                if (has("Booking Cancel Manually")) lst.Add(TransactionStatus.CancelledBookingManually);
                break;

            case TransactionStatus.Ticketed:
            case TransactionStatus.PayLaterTicket:
                // Void And Cancel adds both VoidAndCancel and Refund. The API and travel-date
                // filters in ApplyPostFilters later keep at most one of the two.
                if (has("Void And Cancel"))
                {
                    lst.Add(TransactionStatus.VoidAndCancel);
                    lst.Add(TransactionStatus.Refund);
                }
                if (has("Flight Online Void And Refund")) lst.Add(TransactionStatus.OnlineVoid);
                // The Split PNR permission leads to Reissue, which ApplyPostFilters removes for a
                // parent booking whose passengers have all been reissued.
                if (has("Split PNR")) lst.Add(TransactionStatus.Reissue);
                if (has("SyncPnr")) lst.Add(TransactionStatus.SyncPnr);
                if (has("Flight Amend Request")) lst.Add(TransactionStatus.AmendRequested);
                if (has("Flight Ticket Cancellation")) lst.Add(TransactionStatus.CancellationRequested);
                if (has("Change Fare Type")) lst.Add(TransactionStatus.ChangeFareType);
                if (has("EnableAncillaryRequest")) lst.Add(TransactionStatus.AncillaryRequested);
                break;

            case TransactionStatus.PartiallyTicketed:
                if (has("Ticket Manually")) lst.Add(TransactionStatus.QueueForTicketing);
                if (has("SyncPnr")) lst.Add(TransactionStatus.SyncPnr);
                if (has("Flight Retrieve Ticket")) lst.Add(TransactionStatus.RetrieveTicketed);
                break;

            case TransactionStatus.TicketingFailed:
                if (has("Flight Ticket Confirmation")) lst.Add(TransactionStatus.ConfirmTicketWithWallet);
                if (has("Flight Ticket Confirmation")) lst.Add(TransactionStatus.Ticketed);
                if (has("Ticket Manually")) lst.Add(TransactionStatus.QueueForTicketing);
                if (has("SyncPnr")) lst.Add(TransactionStatus.SyncPnr);
                if (has("Flight Retrieve Ticket")) lst.Add(TransactionStatus.RetrieveTicketed);
                if (has("Flight Ticket Cancellation")) lst.Add(TransactionStatus.CancellationRequested);
                if (has("Flight Booking Cancellation")) lst.Add(TransactionStatus.CancelledBooking);
                if (has("Booking Cancel Manually")) lst.Add(TransactionStatus.CancelledBookingManually);
                break;

            case TransactionStatus.BookingQueued:
            // TicketingQueue and TicketingQueuePending get the same set as BookingQueued.
            case TransactionStatus.TicketingQueue:
            case TransactionStatus.TicketingQueuePending:
                if (has("Flight Ticket Confirmation")) lst.Add(TransactionStatus.ConfirmTicketWithWallet);
                if (has("Flight Ticket Confirmation")) lst.Add(TransactionStatus.Ticketed);
                if (has("Ticket Manually")) lst.Add(TransactionStatus.QueueForTicketing);
                if (has("SyncPnr")) lst.Add(TransactionStatus.SyncPnr);
                if (has("Flight Booking Cancellation")) lst.Add(TransactionStatus.CancelledBooking);
                if (has("Booking Cancel Manually")) lst.Add(TransactionStatus.CancelledBookingManually);
                break;

            // A request to HO can only move on to a request to the supplier, and that needs the
            // ticket-cancellation permission.
            case TransactionStatus.CancelAndRefundRequestedToHO:
                if (has("Flight Ticket Cancellation"))
                    lst.Add(TransactionStatus.CancelAndRefundRequestedToSupplier);
                break;

            case TransactionStatus.CancelAndRefundRequestedToSupplier:
                has("Flight Ticket Cancellation");
                // The move to RefundedToCustomer needs Flight Refund Received; otherwise nothing
                // is offered from this state.
                if (has("Flight Refund Received"))
                    lst.Add(TransactionStatus.RefundedToCustomer);
                break;

            case TransactionStatus.CancelledBooking:
                // One permission adds both refund follow-ups.
                if (has("Flight Refund Received for Cancelled Booking"))
                {
                    lst.Add(TransactionStatus.RefundReceived);
                    lst.Add(TransactionStatus.ToBeRefunded);
                }
                break;

            case TransactionStatus.RefundReceived:
                // Customer type 1 with the permission gets RefundReceived again, and every other
                // type with it gets RefundedToCustomer. Without the permission only types other
                // than 1 get RefundReceived. Example: type 2 without the permission gives
                // [RefundReceived], while type 1 without it gives an empty list.
                if (has("Flight Refund Received"))
                {
                    if (customerTypeId == 1)
                        lst.Add(TransactionStatus.RefundReceived);
                    else
                        lst.Add(TransactionStatus.RefundedToCustomer);
                }
                else
                {
                    if (customerTypeId != 1)
                        lst.Add(TransactionStatus.RefundReceived);
                }
                break;

            case TransactionStatus.RefundedToCustomer:
                // Type 1 needs the refund permission to reach RefundedToPax. Type 2 goes back to
                // RefundReceived with no permission check, and any other type gets nothing.
                if (customerTypeId == 1)
                {
                    if (has("Flight Refund Received"))
                        lst.Add(TransactionStatus.RefundedToPax);
                }
                else if (customerTypeId == 2)
                {
                    lst.Add(TransactionStatus.RefundReceived);
                }
                break;

            case TransactionStatus.WaitingForAmendment:
                // Both amendment outcomes depend on the single amend-flow permission.
                if (has("Flight Amend Flow And Action"))
                {
                    lst.Add(TransactionStatus.Amended);
                    lst.Add(TransactionStatus.CancelAmendment);
                }
                break;

            case TransactionStatus.AmendApproved:
                if (has("Flight Amend Flow And Action"))
                {
                    // Customer type 3 does not get PaymentDone, but BookingIgnored is offered to
                    // every type that holds the permission.
                    if (customerTypeId != 3)
                        lst.Add(TransactionStatus.PaymentDone);
                    lst.Add(TransactionStatus.BookingIgnored);
                }
                break;

            case TransactionStatus.WaitingForAmend:
                if (has("Flight Amend Flow And Action"))
                {
                    lst.Add(TransactionStatus.PaymentDone);
                    lst.Add(TransactionStatus.BookingIgnored);
                }
                break;

            case TransactionStatus.Amendforpayment:
                if (has("Flight Amend Flow And Action"))
                {
                    lst.Add(TransactionStatus.Amended);
                    lst.Add(TransactionStatus.CancelAmendment);
                }
                break;

            // Here BookingIgnored depends on the search-book-and-ticketing permission rather than
            // a ticketing one.
            case TransactionStatus.BookingFailed:
                if (has("Flight Ticket Confirmation")) lst.Add(TransactionStatus.ConfirmTicketWithWallet);
                if (has("Ticket Manually")) lst.Add(TransactionStatus.QueueForTicketing);
                if (has("SyncPnr")) lst.Add(TransactionStatus.SyncPnr);
                if (has("Flight Payment Confirmation")) lst.Add(TransactionStatus.PaymentDone);
                if (has("Flight Search Book And Ticketing"))
                    lst.Add(TransactionStatus.BookingIgnored);
                break;

            case TransactionStatus.BookingRetrived:
                // Both follow-ups depend on the same permission.
                if (has("Flight Search Book And Ticketing"))
                {
                    lst.Add(TransactionStatus.ExtraMarkupAdded);
                    lst.Add(TransactionStatus.PaymentlinkCreated);
                }
                break;

            case TransactionStatus.ExtraMarkupAdded:
                if (has("Flight Search Book And Ticketing"))
                {
                    lst.Add(TransactionStatus.CancelledBooking);
                    lst.Add(TransactionStatus.CancelledBookingManually);
                    lst.Add(TransactionStatus.PaymentDone);
                }
                break;

            // The braces give this local its own scope. Without them it would share the
            // switch block's scope with the local of the same name in the PaymentDone case. Code
            // 40 replaces the two cancellation actions with CancelAncillaryRequest.
            case TransactionStatus.PaymentlinkCreated:
            {
                bool isStatus40 = amendConfirm(40);

                if (has("Flight Search Book And Ticketing"))
                {
                    if (isStatus40)
                        lst.Add(TransactionStatus.CancelAncillaryRequest);
                    else
                    {
                        lst.Add(TransactionStatus.CancelledBooking);
                        lst.Add(TransactionStatus.CancelledBookingManually);
                    }
                    lst.Add(TransactionStatus.PaymentDone);
                }
                break;
            }

            case TransactionStatus.PaymentlinkCancelled:
                if (has("Flight Search Book And Ticketing"))
                {
                    lst.Add(TransactionStatus.ExtraMarkupAdded);
                    lst.Add(TransactionStatus.PaymentlinkCreated);
                }
                break;

            case TransactionStatus.PendingForConfirmation:
                if (has("Flight Payment Confirmation")) lst.Add(TransactionStatus.PaymentDone);
                if (has("Flight Ticket Confirmation")) lst.Add(TransactionStatus.Ticketed);
                if (has("Flight Retrieve Ticket")) lst.Add(TransactionStatus.RetrieveTicketed);
                if (has("Flight Booking Cancellation")) lst.Add(TransactionStatus.CancelledBooking);
                if (has("Booking Cancel Manually")) lst.Add(TransactionStatus.CancelledBookingManually);
                break;

            // After PNRRetrieved, ConfirmTicket is offered with no permission check.
            // SetActionFlight labels it ConfirmTicketing, the same label as Ticketed.
            case TransactionStatus.PNRRetrieved:
                lst.Add(TransactionStatus.ConfirmTicket);
                break;

            case TransactionStatus.PendingTicket:
                if (has("Flight Retrieve Ticket"))
                    lst.Add(TransactionStatus.RetrieveTicketed);
                if (has("Flight Ticket Confirmation"))
                    lst.Add(TransactionStatus.Ticketed);
                break;

            case TransactionStatus.AmendRequested:
                // Customer type 3 cannot cancel an amend request from here, but the Split PNR
                // permission can still offer Reissue.
                if (has("Flight Amend Flow And Action") && customerTypeId != 3)
                    lst.Add(TransactionStatus.CancelAmendRequest);
                if (has("Split PNR"))
                    lst.Add(TransactionStatus.Reissue);
                break;

            case TransactionStatus.AmendChargeCalculated:
                if (has("Flight Amend Flow And Action") && customerTypeId != 3)
                {
                    lst.Add(TransactionStatus.AmendApproved);
                    lst.Add(TransactionStatus.CancelAmendRequest);
                }
                break;

            // After AmendRefund both actions are offered with no permission check.
            case TransactionStatus.AmendRefund:
                lst.Add(TransactionStatus.QueueForTicketing);
                lst.Add(TransactionStatus.BookingIgnored);
                break;

            // CancelRequest, labelled Revert Cancel Request, is always offered from here, whatever
            // permissions are held.
            case TransactionStatus.CancellationRequested:
                if (has("Split PNR"))
                    lst.Add(TransactionStatus.Reissue);
                if (has("Void And Cancel"))
                {
                    lst.Add(TransactionStatus.VoidAndCancel);
                    lst.Add(TransactionStatus.Refund);
                }
                if (has("Flight Online Void And Refund"))
                    lst.Add(TransactionStatus.OnlineVoid);
                lst.Add(TransactionStatus.CancelRequest);
                break;

            case TransactionStatus.CancellationChargeCalculated:
                // VoidApproved can be reached two ways: with the refund permission plus Ticket
                // Void Action, or with sub-status 60 plus Ticket Void Action. The Any checks stop
                // it from being added twice. Example: type 2, both permissions and SubStatus [60,
                // 60] give CancellationApproved, CancelRequest, RefundedToCustomer and
                // VoidApproved once.
                if (has("Flight Refund Received") && customerTypeId != 3)
                {
                    lst.Add(TransactionStatus.CancellationApproved);
                    lst.Add(TransactionStatus.CancelRequest);
                    lst.Add(TransactionStatus.RefundedToCustomer);
                    if (has("Ticket Void Action"))
                    {
                        if (!lst.Any(x => x == TransactionStatus.VoidApproved))
                            lst.Add(TransactionStatus.VoidApproved);
                    }
                }
                foreach (var l in subStatus)
                {
                    if (l == 60 && has("Ticket Void Action"))
                    {
                        if (!lst.Any(x => x == TransactionStatus.VoidApproved))
                            lst.Add(TransactionStatus.VoidApproved);
                    }
                }
                break;

            case TransactionStatus.CancellationApproved:
                // After approval, customer type 3 gets nothing. Every other type needs the refund
                // permission to cancel the ticket or revert.
                if (has("Flight Refund Received") && customerTypeId != 3)
                {
                    lst.Add(TransactionStatus.CancelledTicket);
                    lst.Add(TransactionStatus.CancelRequest);
                }
                break;

            case TransactionStatus.CancelledTicket:
                if (has("Flight Refund Received") && customerTypeId != 3)
                    lst.Add(TransactionStatus.ToBeRefunded);
                break;

            // Both waiting states lead only to Refunded, which is labelled RefundedToCustomer.
            case TransactionStatus.ToBeRefunded:
            case TransactionStatus.WaitingforRefund:
                if (has("Flight Refund Received") && customerTypeId != 3)
                    lst.Add(TransactionStatus.Refunded);
                break;

            case TransactionStatus.BookingSynced:
                if (has("Flight Ticket Confirmation")) lst.Add(TransactionStatus.Ticketed);
                if (has("Flight Payment Confirmation")) lst.Add(TransactionStatus.PaymentDone);
                if (has("Flight Ticket Queueing")) lst.Add(TransactionStatus.BookingQueued);
                if (has("Flight Printer Linkage")) lst.Add(TransactionStatus.PrinterLinkage);
                // Without the booking-cancellation permission the operator cannot cancel directly.
                // Instead they get CancelAndRefundRequestedToHO with no permission check.
                if (has("Flight Booking Cancellation"))
                {
                    lst.Add(TransactionStatus.CancelledBooking);
                    lst.Add(TransactionStatus.CancelledBookingManually);
                }
                else
                {
                    lst.Add(TransactionStatus.CancelAndRefundRequestedToHO);
                }
                if (has("SyncPnr")) lst.Add(TransactionStatus.SyncPnr);
                break;

            case TransactionStatus.TicketSynced:
                // Without the ticket-cancellation permission, the fallback is the HO request
                // rather than the supplier request.
                if (has("Flight Ticket Cancellation"))
                    lst.Add(TransactionStatus.CancelAndRefundRequestedToSupplier);
                else
                    lst.Add(TransactionStatus.CancelAndRefundRequestedToHO);
                if (has("SyncPnr"))
                    lst.Add(TransactionStatus.SyncPnr);
                break;

            // Online gets only TicketNotTrack from the not-track pair. ApplyPostFilters may also
            // add Online itself as an action for this state when EnableTransactionStatus is true.
            case TransactionStatus.Online:
                if (has("Flight Ticket Cancellation"))
                    lst.Add(TransactionStatus.CancellationRequested);
                if (has("Flight Amend Flow And Action"))
                    lst.Add(TransactionStatus.AmendRequested);
                if (has("Ticket Manually"))
                    lst.Add(TransactionStatus.QueueForTicketing);
                if (has("Flight Retrieve Ticket"))
                    lst.Add(TransactionStatus.RetrieveTicketed);
                if (has("Flight Payment Confirmation"))
                    lst.Add(TransactionStatus.PaymentDone);
                if (has("Flight Booking Cancellation"))
                    lst.Add(TransactionStatus.CancelledBooking);
                if (has("Booking Cancel Manually"))
                    lst.Add(TransactionStatus.CancelledBookingManually);
                if (has("SyncPnr"))
                    lst.Add(TransactionStatus.SyncPnr);
                if (has("Enable Not Track"))
                    lst.Add(TransactionStatus.TicketNotTrack);
                break;

            // Ancillary steps need no permission at each stage, and the request can be cancelled
            // at any step.
            case TransactionStatus.AncillaryRequested:
                lst.Add(TransactionStatus.CalculateAncillaryCharge);
                lst.Add(TransactionStatus.CancelAncillaryRequest);
                break;

            case TransactionStatus.CalculateAncillaryCharge:
                lst.Add(TransactionStatus.PaymentDone);
                lst.Add(TransactionStatus.CancelAncillaryRequest);
                break;

            case TransactionStatus.BlankBooking:
                if (has("Flight Ticket Confirmation")) lst.Add(TransactionStatus.ConfirmTicketWithWallet);
                if (has("Ticket Manually")) lst.Add(TransactionStatus.QueueForTicketing);
                if (has("SyncPnr")) lst.Add(TransactionStatus.SyncPnr);
                if (has("Flight Payment Confirmation")) lst.Add(TransactionStatus.PaymentDone);
                break;

            case TransactionStatus.VoidRequested:
                // A void request moves on to charge calculation or can be reverted, and both
                // depend on the ticket-cancellation permission.
                if (has("Flight Ticket Cancellation"))
                {
                    lst.Add(TransactionStatus.CancellationChargeCalculated);
                    lst.Add(TransactionStatus.CancelRequest);
                }
                break;

            case TransactionStatus.VoidApproved:
                if (has("Flight Ticket Cancellation"))
                    lst.Add(TransactionStatus.Voided);
                break;

            // After Voided, only customer types other than 3 that hold the refund permission move
            // on to ToBeRefunded.
            case TransactionStatus.Voided:
                if (has("Flight Refund Received") && customerTypeId != 3)
                    lst.Add(TransactionStatus.ToBeRefunded);
                break;

            case TransactionStatus.PayLater:
                if (has("Flight Booking Cancellation")) lst.Add(TransactionStatus.CancelledBooking);
                if (has("Booking Cancel Manually")) lst.Add(TransactionStatus.CancelledBookingManually);
                if (has("Flight Payment Confirmation")) lst.Add(TransactionStatus.PaymentDone);
                break;

            case TransactionStatus.Reissue:
                if (has("Ticket Manually")) lst.Add(TransactionStatus.QueueForTicketing);
                if (has("SyncPnr")) lst.Add(TransactionStatus.SyncPnr);
                if (has("Flight Payment Confirmation")) lst.Add(TransactionStatus.PaymentDone);
                break;

            // Offline void and offline refund lead to the same two follow-ups.
            case TransactionStatus.VoidAndCancel:
                if (has("Flight Refund Received") && customerTypeId != 3)
                {
                    lst.Add(TransactionStatus.RefundAmount);
                    lst.Add(TransactionStatus.ToBeRefunded);
                }
                break;

            case TransactionStatus.Refund:
                if (has("Flight Refund Received") && customerTypeId != 3)
                {
                    lst.Add(TransactionStatus.RefundAmount);
                    lst.Add(TransactionStatus.ToBeRefunded);
                }
                break;

            case TransactionStatus.PartialVoidAndCancel:
                // Partial states offer all four void and refund variants together.
                // ApplyPostFilters then removes the ones the booking's API does not allow.
                if (has("Flight Refund Received") && customerTypeId != 3)
                {
                    lst.Add(TransactionStatus.VoidAndCancel);
                    lst.Add(TransactionStatus.OnlineVoid);
                    lst.Add(TransactionStatus.Refund);
                    lst.Add(TransactionStatus.RefundAmount);
                }
                break;

            case TransactionStatus.PartialRefund:
                if (has("Flight Refund Received") && customerTypeId != 3)
                {
                    lst.Add(TransactionStatus.VoidAndCancel);
                    lst.Add(TransactionStatus.Refund);
                    lst.Add(TransactionStatus.RefundAmount);
                    lst.Add(TransactionStatus.OnlineVoid);
                }
                // Reissue is offered to every type except 3, whatever permission is held.
                if (customerTypeId != 3)
                    lst.Add(TransactionStatus.Reissue);
                break;

            case TransactionStatus.RequestToTicketingQueue:
                if (has("Flight Ticket Confirmation")) lst.Add(TransactionStatus.ConfirmTicketWithWallet);
                if (has("Ticket Manually")) lst.Add(TransactionStatus.QueueForTicketing);
                if (has("SyncPnr")) lst.Add(TransactionStatus.SyncPnr);
                if (has("Flight Booking Cancellation")) lst.Add(TransactionStatus.CancelledBooking);
                if (has("Booking Cancel Manually")) lst.Add(TransactionStatus.CancelledBookingManually);
                break;

            case TransactionStatus.PaymentInitiated:
            case TransactionStatus.ItinerarySaved:
                // Ignored is offered only together with QueueForTicketing, and both need Ticket
                // Manually.
                if (has("Ticket Manually"))
                {
                    lst.Add(TransactionStatus.QueueForTicketing);
                    lst.Add(TransactionStatus.Ignored);
                }
                break;

            case TransactionStatus.StockAllocated:
                // StockAllocated offers both actions with no permission check.
                lst.Add(TransactionStatus.QueueForTicketing);
                lst.Add(TransactionStatus.CancellationChargeCalculated);
                break;

        }

        // A status with no matching case falls out of the switch and returns the empty list.
        return lst;
    }


    /// <summary>
    /// Maps a status to the display name of its action.
    /// </summary>
    private static string SetActionFlight(TransactionStatus transactionStatus)
    {
        // Most labels are Actions enum member names taken through ToString, so they have no
        // spaces. A few are literal strings. Any status not listed returns the empty string, and
        // Resolve treats that as "do not offer". The first matching branch wins.
        string allowedActionHtml = string.Empty;

        allowedActionHtml = string.Empty;
        if (transactionStatus == TransactionStatus.Ticketed)
        {
            allowedActionHtml = Actions.ConfirmTicketing.ToString();
        }
        else if (transactionStatus == TransactionStatus.RetrieveTicketed)
        {
            allowedActionHtml = Actions.RetrieveTicketing.ToString();
        }
        else if (transactionStatus == TransactionStatus.CancelAndRefundRequestedToHO)
        {
            allowedActionHtml = Actions.RequestForCancelAndRefundFromHO.ToString();
        }
        else if (transactionStatus == TransactionStatus.CancelledBooking)
        {
            allowedActionHtml = Actions.CancelBooking.ToString();
        }
        else if (transactionStatus == TransactionStatus.CancelledFiledFare)
        {
            allowedActionHtml = Actions.CancelFiledFare.ToString();
        }
        else if (transactionStatus == TransactionStatus.CancelAndRefundRequestedToSupplier)
        {
            // The request to the supplier is shown as "Cancellation Request", the same wording
            // used for CancellationRequested.
            allowedActionHtml = "Cancellation Request";
        }
        else if (transactionStatus == TransactionStatus.RefundedToCustomer)
        {
            allowedActionHtml = Actions.RefundToCustomer.ToString();
        }
        else if (transactionStatus == TransactionStatus.RefundedToPax)
        {
            allowedActionHtml = Actions.RefundToPax.ToString();
        }
        else if (transactionStatus == TransactionStatus.RefundReceived)
        {
            allowedActionHtml = Actions.RefundReceived.ToString();
        }
        else if (transactionStatus == TransactionStatus.BookingQueued)
        {
            allowedActionHtml = Actions.ConfirmPaymentAndQueueForTicketing.ToString();
        }
        else if (transactionStatus == TransactionStatus.Amended)
        {
            allowedActionHtml = Actions.Amended.ToString();
        }
        else if (transactionStatus == TransactionStatus.CancelAmendment)
        {
            allowedActionHtml = Actions.CancelAmendment.ToString();
        }
        else if (transactionStatus == TransactionStatus.Amendforpayment)
        {
            allowedActionHtml = Actions.Amendforpayment.ToString();
        }
        else if (transactionStatus == TransactionStatus.PrinterLinkage)
        {
            allowedActionHtml = Actions.PrinterLinkage.ToString();
        }
        else if (transactionStatus == TransactionStatus.PaymentDone)
        {
            allowedActionHtml = Actions.PaymentDone.ToString();
        }
        else if (transactionStatus == TransactionStatus.ConfirmTicket)
        {
            // Ticketed and ConfirmTicket share this label, and ConfirmTicketWithWallet is shown as
            // ConfirmTicket. Only the Id tells them apart.
            allowedActionHtml = Actions.ConfirmTicketing.ToString();
        }
        else if (transactionStatus == TransactionStatus.CancelledBookingManually)
        {
            allowedActionHtml = Actions.CancelBookingManually.ToString();
        }
        else if (transactionStatus == TransactionStatus.AmendChargeCalculated)
        {
            allowedActionHtml = Actions.CalculateAmendCharge.ToString();
        }
        else if (transactionStatus == TransactionStatus.AmendRequested)
        {
            allowedActionHtml = "Amend Request";
        }
        else if (transactionStatus == TransactionStatus.CancelAmendRequest)
        {
            allowedActionHtml = Actions.CancelAmendRequest.ToString();
        }
        else if (transactionStatus == TransactionStatus.QueueForTicketing)
        {
            allowedActionHtml = Actions.QueueForTicketing.ToString();
        }
        else if (transactionStatus == TransactionStatus.BookingIgnored)
        {
            allowedActionHtml = Actions.Ignore.ToString();
        }
        else if (transactionStatus == TransactionStatus.AmendApproved)
        {
            allowedActionHtml = Actions.ApproveAmend.ToString();
        }
        else if (transactionStatus == TransactionStatus.AmendRefund)
        {
            allowedActionHtml = Actions.AmendRefund.ToString();
        }
        else if (transactionStatus == TransactionStatus.CancellationRequested)
        {
            allowedActionHtml = Actions.CancellationRequest.ToString();
        }
        else if (transactionStatus == TransactionStatus.CancellationChargeCalculated)
        {
            allowedActionHtml = "Cancellation Charge";
        }
        else if (transactionStatus == TransactionStatus.CancelRequest)
        {
            allowedActionHtml = "Revert Cancel Request";
        }
        else if (transactionStatus == TransactionStatus.CancellationApproved)
        {
            allowedActionHtml = Actions.ApproveCancellation.ToString();
        }
        else if (transactionStatus == TransactionStatus.CancelledTicket)
        {
            allowedActionHtml = Actions.CancelTicket.ToString();
        }
        else if (transactionStatus == TransactionStatus.ToBeRefunded)
        {
            allowedActionHtml = Actions.ToBeRefunded.ToString();
        }
        else if (transactionStatus == TransactionStatus.Refunded)
        {
            // Refunded is labelled RefundedToCustomer, while the RefundedToCustomer status is
            // labelled RefundToCustomer.
            allowedActionHtml = Actions.RefundedToCustomer.ToString();
        }
        else if (transactionStatus == TransactionStatus.BookingRetrived)
        {
            allowedActionHtml = Actions.RetrieveBooking.ToString();
        }
        else if (transactionStatus == TransactionStatus.CancellationRequested)
        {
            allowedActionHtml = Actions.CancellationRequest.ToString();
        }
        else if (transactionStatus == TransactionStatus.SyncPnr)
        {
            allowedActionHtml = Actions.SyncPnr.ToString();
        }
        else if (transactionStatus == TransactionStatus.ManualBooking)
        {
            allowedActionHtml = Actions.ManualBooking.ToString();
        }
        else if (transactionStatus == TransactionStatus.Online)
        {
            allowedActionHtml = Actions.Online.ToString();
        }
        else if (transactionStatus == TransactionStatus.PushedtoQCT)
        {
            allowedActionHtml = "Push to Ticketing";
        }
        else if (transactionStatus == TransactionStatus.TicketVoid)
        {
            allowedActionHtml = Actions.TicketVoid.ToString();
        }
        else if (transactionStatus == TransactionStatus.ConfirmNotTrack)
        {
            allowedActionHtml = Actions.ConfirmNotTrack.ToString();
        }
        else if (transactionStatus == TransactionStatus.TicketNotTrack)
        {
            allowedActionHtml = Actions.TicketNotTrack.ToString();
        }
        else if (transactionStatus == TransactionStatus.AncillaryRequested)
        {
            allowedActionHtml = Actions.AncillaryRequested.ToString();
        }
        else if (transactionStatus == TransactionStatus.CalculateAncillaryCharge)
        {
            allowedActionHtml = Actions.CalculateAncillaryCharge.ToString();
        }
        else if (transactionStatus == TransactionStatus.CancelAncillaryRequest)
        {
            allowedActionHtml = Actions.CancelAncillaryRequest.ToString();
        }
        else if (transactionStatus == TransactionStatus.VoidRequested)
        {
            allowedActionHtml = Actions.VoidRequested.ToString();
        }
        else if (transactionStatus == TransactionStatus.VoidApproved)
        {
            allowedActionHtml = Actions.VoidApproved.ToString();
        }
        else if (transactionStatus == TransactionStatus.Voided)
        {
            allowedActionHtml = Actions.Voided.ToString();
        }
        else if (transactionStatus == TransactionStatus.AirReIssue)
        {
            allowedActionHtml = Actions.AirReIssue.ToString();
        }
        else if (transactionStatus == TransactionStatus.AirRePricing)
        {
            allowedActionHtml = Actions.AirRePricing.ToString();
        }
        else if (transactionStatus == TransactionStatus.Reissue)
        {
            allowedActionHtml = Actions.Reissue.ToString();
        }
        else if (transactionStatus == TransactionStatus.RequestToTicketingQueue)
        {
            allowedActionHtml = Actions.RequestToTicketingQueue.ToString();
        }
        else if (transactionStatus == TransactionStatus.VoidAndCancel)
        {
            // VoidAndCancel, Refund and OnlineVoid are told apart on screen only by these literal
            // labels.
            allowedActionHtml = "Void (Offline)";
        }
        else if (transactionStatus == TransactionStatus.Refund)
        {
            allowedActionHtml = "Refund (Offline)";
        }
        else if (transactionStatus == TransactionStatus.RefundAmount)
        {
            allowedActionHtml = Actions.RefundAmount.ToString();
        }
        else if (transactionStatus == TransactionStatus.ConfirmTicketWithWallet)
        {
            allowedActionHtml = Actions.ConfirmTicket.ToString();
        }
        else if (transactionStatus == TransactionStatus.OnlineVoid)
        {
            allowedActionHtml = "Void (Online)";
        }
        else if (transactionStatus == TransactionStatus.ChangeFareType)
        {
            allowedActionHtml = Actions.ChangeFareType.ToString();
        }
        else if (transactionStatus == TransactionStatus.Ignored)
        {
            allowedActionHtml = Actions.Ignored.ToString();
        }

        return allowedActionHtml;


    }

    /// <summary>
    /// Filters the next statuses by configuration, parent/void and API gates.
    /// </summary>
    private static void ApplyPostFilters(List<TransactionStatus> lst, Context ctx, Func<string, bool> has)
    {
        // The filters run in a fixed order, and later steps can add back what earlier ones
        // removed. Online is added first so the API 114 block further down can still remove it.
        if (ctx.EnableTransactionStatus && ctx.CurrentStatus != TransactionStatus.Ignored)
            lst.Add(TransactionStatus.Online);

        // Example: IsParent with PaxCount 3 and ReissuedPaxCount 3 removes Reissue, but with 2
        // reissued it stays. A parent with zero passengers and zero reissued also loses it.
        if (ctx.IsParent && ctx.ReissuedPaxCount == ctx.PaxCount)
            lst.Remove(TransactionStatus.Reissue);

        // Whether the API belongs to this fixed set of ten API types decides the void and refund
        // handling. ctx.Api is cast to APITypes, so any int converts, and one outside the set just
        // fails to match.
        bool isVoidApi = new[]
        {
            APITypes.GallileoUapiFlight, APITypes.GalieloUAPIRest, APITypes.Sabre,
            APITypes.TPConnect, APITypes.AmadeusFlight, APITypes.AmadeusFlightAQC,
            APITypes.OmanAir, APITypes.Emirates, APITypes.TBOAirINTL, APITypes.UAPIJsonNDC
        }.Contains((APITypes)ctx.Api);

        // Example: a Ticketed booking with the Void And Cancel permission on one of these APIs
        // keeps VoidAndCancel and loses Refund when it travels today. On any other day it is the
        // opposite, and OnlineVoid follows VoidAndCancel.
        if (isVoidApi)
        {
            if (!ctx.TravelDateIsToday)
            {
                // List.Remove drops only the first matching entry and does nothing when the status
                // is missing, so these calls are harmless when the case never added the status.
                lst.Remove(TransactionStatus.VoidRequested);
                lst.Remove(TransactionStatus.VoidAndCancel);
                lst.Remove(TransactionStatus.OnlineVoid);
            }
            else
            {
                lst.Remove(TransactionStatus.Refund);
            }
        }
        else if ((APITypes)ctx.Api == APITypes.AirIndiaExpress)
        {
            // API 107 keeps OnlineVoid but loses the offline void, the refund and the void
            // request.
            lst.Remove(TransactionStatus.VoidRequested);
            lst.Remove(TransactionStatus.VoidAndCancel);
            lst.Remove(TransactionStatus.Refund);
        }
        else
        {
            // Every other API loses all void actions but keeps Refund.
            lst.Remove(TransactionStatus.VoidRequested);
            lst.Remove(TransactionStatus.VoidAndCancel);
            lst.Remove(TransactionStatus.OnlineVoid);
        }

        // When both confirmation variants were offered, only one is kept: customer type 3 keeps
        // ConfirmTicketWithWallet and every other type keeps Ticketed.
        if (ctx.BookingCustomerType == 3)
            lst.Remove(TransactionStatus.Ticketed);
        else
            lst.Remove(TransactionStatus.ConfirmTicketWithWallet);

        // APIs 133 and 95 also lose OnlineVoid, whatever the earlier void filters decided.
        if ((APITypes)ctx.Api == APITypes.AmadeusFlightAQC || (APITypes)ctx.Api == APITypes.TBOAirINTL)
            lst.Remove(TransactionStatus.OnlineVoid);

        // The clear happens before the API 114 block. With API 114 the list ends as just
        // CancelledBooking; with any other API it stays empty.
        if (ctx.PackageType == 1 &&
            ctx.CurrentStatus == TransactionStatus.Ticketed &&
            has("Disable Fixed Static Package Cancalation"))
            lst.Clear();

        // AirRePricing is kept only for the API codes 25, 32, 105 and 4.
        if ((APITypes)ctx.Api != APITypes.GallileoUapiFlight &&
            (APITypes)ctx.Api != APITypes.Sabre &&
            (APITypes)ctx.Api != APITypes.CaxXMLout &&
            (APITypes)ctx.Api != APITypes.AmadeusFlight)
            lst.Remove(TransactionStatus.AirRePricing);

        // API 114 removes sync, retrieve, queue-request, Online, manual-cancel, filed-fare and
        // cancellation-request actions. It then adds cancellation or refund according to the
        // current status, after the void filters, so those additions are not filtered again.
        if ((APITypes)ctx.Api == APITypes.InventoryFlight)
        {
            lst.Remove(TransactionStatus.Ticketed);
            lst.Remove(TransactionStatus.SyncPnr);
            lst.Remove(TransactionStatus.RequestToTicketingQueue);
            lst.Remove(TransactionStatus.Online);
            lst.Remove(TransactionStatus.RetrieveTicketed);
            lst.Remove(TransactionStatus.CancelledBookingManually);
            lst.Remove(TransactionStatus.CancelledFiledFare);
            lst.Remove(TransactionStatus.CancellationRequested);

            if (ctx.CurrentStatus == TransactionStatus.Ticketed)
            {
                lst.Remove(TransactionStatus.Refund);
                // CancelledBooking is added here with no permission check.
                lst.Add(TransactionStatus.CancelledBooking);
            }
            // For a cancelled booking, Refund is added after the void and refund filters, so API
            // 114 offers it whatever the travel date.
            if (ctx.CurrentStatus == TransactionStatus.CancelledBooking)
                lst.Add(TransactionStatus.Refund);

            // At PaymentDone, API 114 gets no wallet confirmation even for customer type 3.
            if (ctx.CurrentStatus == TransactionStatus.PaymentDone)
            {
                lst.Remove(TransactionStatus.ConfirmTicketWithWallet);
                lst.Remove(TransactionStatus.ConfirmTicket);
            }
        }

        // This runs last, so RetrieveTicketed and BookingRetrived are removed for every API other
        // than 15, 38, 26, 105 and 103, whatever was added before. Unlike Remove, RemoveAll drops
        // every copy.
        if ((APITypes)ctx.Api != APITypes.FlyDubai &&
            (APITypes)ctx.Api != APITypes.JazeeraFlight &&
            (APITypes)ctx.Api != APITypes.TravelFusion &&
            (APITypes)ctx.Api != APITypes.CaxXMLout &&
            (APITypes)ctx.Api != APITypes.Flynas)
            lst.RemoveAll(s => s == TransactionStatus.RetrieveTicketed ||
                               s == TransactionStatus.BookingRetrived);

    }
}
