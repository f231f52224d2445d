/*
 * Mail template kinds numbered from 0, covering booking, payment, account, enquiry, cancellation,
 * invoice and notification mails for each product. Values are explicit and consecutive except that
 * 62 is absent, so a new template takes the next number after the last one. BookingConfirm at 0 is
 * also the default of an unset field, so an unset MailType reads as BookingConfirm.
 */
namespace Admin.DataTypes.DataKinds
{
    public enum MailType
    {
        /// <summary>
        /// Zero is a real template here, so 0 cannot stand for no mail.
        /// </summary>
        BookingConfirm = 0,
        BookingFailure = 1,
        PaymentFailure = 2,
        TicketingConfirm = 3,
        RegisterConfirm = 4,
        CurrencyUpdation = 5,
        HotelEnquiry = 6,
        DealEnquiry = 7,
        ForgetPassword = 8,
        FeedBack = 9,
        PasswordChanged = 10,
        Subsciption = 11,
        PayLater = 12,
        UserRegistration = 13,
        DirectPayment = 14,
        UnsuccessfulLogin = 15,
        BookingFailureCustomer = 16,
        CancelationRequest = 17,
        SpecialOfferEnquiry = 18,
        ContactUsCustomerFeedback = 19,
        FlightBookingCancelationRequest = 20,
        FlightCancelAdminRequest = 21,
        PayLaterOtp = 22,
        VirtualCardFaliure = 23,
        AmendRequestAdminNotification = 24,
        OptSerChangeAdminNotification = 25,
        SportsBookingCancelationRequest = 26,
        SportsCancelAdminRequest = 27,
        InventoryPackageBookingCancelationRequest = 28,
        InventoryPackageBookingCancelAdminRequest = 29,
        /// <summary>
        /// Static package enquiry mails come as a customer copy and an admin copy; cancellations
        /// likewise pair a request kind with an admin kind, such as 43 with 44.
        /// </summary>
        StaticPackageEnquiryCustomerCopy = 30,
        StaticPackageEnquiryAdminCopy = 31,
        HotelBookingCancelationRequest = 32,
        HotelBookingCancelAdminRequest = 33,
        InventoryPackageMinHoldNotification = 34,
        InventoryPackageEnquiryNotification = 35,
        InventoryPackageEnquiryAdminNotification = 36,
        InventoryPackageEnquiryAgencyNotification = 37,
        InventoryPackageEnquiryCustomerUpdationNotification = 38,
        AdminPaymentStatusNotification = 39,
        ActivityBookingCancelationRequest = 40,
        ActivityCancelAdminRequest = 41,
        EndUserPaymentStatusNotification = 42,
        TransferBookingCancelationRequest = 43,
        TransferCancelAdminRequest = 44,
        StaticPackageBookingCancelationRequest = 45,
        StaticPackageCancelAdminRequest = 46,
        ActivityAdminPaymentStatusNotification = 47,
        EndUserActivityPaymentStatusNotification = 48,
        InsurancelBookingCancelationRequest = 49,
        MarketingOneYearbackMail = 50,
        VisaEnquiryEmailContent = 51,
        InventoryGroupBookingEnquiryEmailContent = 52,
        PaylaterForLcc = 53,
        AgencyCreationNotificationMail = 54,
        AgencyCreationAdminNotificationMail = 55,
        FlightDetailsChangeMail = 56,
        TrainBookingCancelationRequest = 57,
        TrainBookingCancelAdminRequest = 58,
        AgencyRegistrationNotificationMail = 59,
        UnattendedBookingCancelationRequest = 60,
        InventoryPackageAdminPaymentStatusNotification = 61,
        /// <summary>
        /// Value 62 is skipped; 61 is followed by 63.
        /// </summary>
        InventoryPackageBookingFailCustomerMail = 63,
        PassBookingCancelationRequest = 64,
        PassBookingCancelAdminRequest = 65,
        /// <summary>
        /// Invoice mails form a per-booking triplet (66 to 68) and a weekly triplet (69 to 71),
        /// each for flight, hotel and transfer in that order.
        /// </summary>
        InvoiceFlightBookingNotification = 66,
        InvoiceHotelBookingNotification = 67,
        InvoiceTransferBookingNotification = 68,
        InvoiceFlightBookingWeeklyNotification = 69,
        InvoiceHotelBookingWeeklyNotification = 70,
        InvoiceTransferBookingWeeklyNotification = 71,
        AgencyBlockingNotificationMail = 72,
        BranchCertificateExpiryNotificationMail = 73,
        /// <summary>
        /// Values run to 75 after this member, so new templates start at 76.
        /// </summary>
        AdminLoginOTP = 74,
        PartiallyTicketedPendingPaxDetailsMail = 75
    }
}
