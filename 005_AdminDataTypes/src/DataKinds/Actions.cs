/*
 * Booking workflow action codes for payment, ticketing, cancellation, amendment, refund, void,
 * reissue, ancillary and stock allocation steps. Values fall in three ranges with holes: 1 to 61,
 * 104 to 130 and 131 to 139. A code must be cast with its exact number, and a new action needs a
 * free one.
 */
namespace Admin.DataTypes.DataKinds
{
    public enum Actions
    {
        /// <summary>
        /// Starts at 1; 0 is not a member, so an unset Actions field holds an undefined value.
        /// </summary>
        ConfirmPaymentAndQueueForTicketing = 1,
        CancelBooking = 2,
        ConfirmTicketing = 3,
        RequestForCancelAndRefundFromHO = 4,
        /// <summary>
        /// 5 is unused; numbering skips from 4 to 6.
        /// </summary>
        RequestForCancelAndRefundFromSupplier = 6,
        RefundReceived = 7,
        RefundToCustomer = 8,
        /// <summary>
        /// 9 and 10 are unused.
        /// </summary>
        NoPermission = 11,
        /// <summary>
        /// 12 and 13 are unused.
        /// </summary>
        RefundToPax = 14,
        CancelledHotelBookingAndRequestedToRefund = 15,
        Amended = 16,
        CancelAmendment = 17,
        CheckCurrentStatus = 18,
        ConfirmBooking = 19,
        Amendforpayment = 20,
        RetrieveTicketing = 21,
        CancelFiledFare = 22,
        ConfirmOffer = 23,
        PaymentDone = 24,
        PrinterLinkage = 25,
        RetrieveBooking = 26,
        Ignore = 27,
        AddExtraMarkUp = 28,
        CreatePaymentLink = 29,
        RetrievePNR = 30,
        CancelAmendRequest = 31,
        CancelBookingManually = 32,
        CloseTransaction = 33,
        QueueForTicketing = 34,
        Online = 35,
        SyncPnr = 36,
        /// <summary>
        /// 37 is unused.
        /// </summary>
        RequestAmend = 38,
        CancellationRequest = 39,
        CalculateAmendCharge = 40,
        ApproveAmend = 41,
        AmendRefund = 42,
        CancellationChargeCalculated = 43,
        CancelRequest = 44,
        ApproveCancellation = 45,
        ToBeRefunded = 46,
        RefundedToCustomer = 47,
        CancelTicket = 48,
        CancellationCharge = 49,
        Refund = 50,
        AmendCharge = 51,
        Amend = 52,
        ConfirmAmend = 53,
        RequestCancellation = 54,
        Void = 55,
        CancelPartiallyRefund = 56,
        PartiallyRefundedToCustomer = 57,
        ManualBooking = 58,
        CancelTicketingManually = 59,
        Confirm = 60,
        Cancel = 61,

        /// <summary>
        /// Numbering jumps from 61 to 104; 62 to 103 are free.
        /// </summary>
        TicketVoid = 104,
        CheckStatus = 105,
        ConfirmNotTrack = 106,
        TicketNotTrack = 107,
        AncillaryRequested = 108,
        CalculateAncillaryCharge = 109,
        CancelAncillaryRequest = 110,
        AmendRequested = 111,
        VoidRequested = 112,
        VoidApproved = 113,
        Voided = 114,
        AirReIssue = 115,
        /// <summary>
        /// 116 is unused.
        /// </summary>
        AirRePricing = 117,
        Reissue = 118,
        RequestToTicketingQueue = 119,
        VoidAndCancel = 120,
        /// <summary>
        /// 121 is unused.
        /// </summary>
        PartialVoidAndCancel = 122,
        PartialRefund = 123,
        RefundAmount = 124,
        ConfirmTicket = 125,
        /// <summary>
        /// 126 to 129 are unused.
        /// </summary>
        OnlineVoid = 130,

        /// <summary>
        /// The allocation members run 131 to 134, with each WithMinHold variant following its plain
        /// one.
        /// </summary>
        StockAllocated = 131,
        AllocationFailed = 132,
        StockAllocatedWithMinHold = 133,
        AllocationFailedWithMinHold = 134,
        /// <summary>
        /// 135 is unused.
        /// </summary>
        ChangeFareType = 136,
        /// <summary>
        /// A separate code from Ignore (27); the two values never compare equal.
        /// </summary>
        Ignored = 137,
        PartialCancellation = 138,

        ReCheck = 139
    }
}
