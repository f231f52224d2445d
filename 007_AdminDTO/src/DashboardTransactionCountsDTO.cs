/*
 * Holds one snapshot of booking counts for a dashboard, one property per product and status pair
 * across flights, hotels, flight-plus-hotel, sports, transfers, insurance, cars, activities,
 * trains, buses, passes and packages, plus a few offline and guest totals. The class has no
 * behaviour, and no property is computed from another, so an All count is stored as given rather
 * than summed from its statuses.
 */
namespace Admin.DTO
{
    /// <summary>
    /// Every property is int?, so a new instance holds null in each field rather than 0, which lets
    /// a reader tell a count that was never filled from a real zero. Code that adds counts must
    /// deal with null first: under C# lifted arithmetic, FlightBooked null plus FlightFailed 3
    /// yields null, not 3.
    /// </summary>
    public class DashboardTransactionCountsDTO
    {
        public int? FlightAll { get; set; }
        public int? FlightTicketed { get; set; }
        public int? FlightBooked { get; set; }
        public int? FlightPaymentDone { get; set; }
        public int? FlightFailed { get; set; }
        public int? FlightCancelled { get; set; }
        public int? FlightRefunded { get; set; }
        public int? FlightCancelRequest { get; set; }
        public int? FlightAmend { get; set; }
        public int? FlightAmendRequest { get; set; }
        public int? FlightVoid { get; set; }
        public int? FlightCashOnDelivery { get; set; }
        public int? FlightVerified { get; set; }
        public int? FlightQCCCount { get; set; }
        /// <summary>
        /// TotalPassCount is a separate property from PassAll further down, and neither is derived
        /// from the other.
        /// </summary>
        public int? TotalPassCount { get; set; }
        public int? HotelAll { get; set; }
        public int? HotelVouchered { get; set; }
        public int? HotelBooked { get; set; }
        public int? HotelFailed { get; set; }
        public int? HotelCancelled { get; set; }
        public int? HotelRefunded { get; set; }
        public int? HotelAmend { get; set; }
        public int? HotelAmendRequest { get; set; }
        public int? HotelPaymentInitiated { get; set; }
        /// <summary>
        /// The Fh group repeats flight and hotel statuses under their own properties, so these
        /// counts stay separate from the plain Flight and Hotel counts above.
        /// </summary>
        public int? FhAll { get; set; }
        public int? FlightTicketedFh { get; set; }
        public int? FlightBookedFh { get; set; }
        public int? FlightFailedFh { get; set; }
        public int? FlightCancelledFh { get; set; }
        public int? HotelVoucheredFh { get; set; }
        public int? HotelBookedFh { get; set; }
        public int? SportsAll { get; set; }
        public int? SportsBooked { get; set; }
        public int? SportsFailed { get; set; }
        public int? SportsCancelled { get; set; }
        public int? SportsRefunded { get; set; }
        public int? TransfersAll { get; set; }
        public int? TransfersBooked { get; set; }
        public int? TransfersFailed { get; set; }
        public int? TransfersCancelled { get; set; }
        public int? TransfersRefunded { get; set; }
        public int? TransfersAmend { get; set; }
        public int? InsuranceAll { get; set; }
        public int? InsuranceBooked { get; set; }
        public int? InsuranceFailed { get; set; }
        public int? InsuranceCancelled { get; set; }
        public int? InsuranceRefunded { get; set; }
        public int? CarAll { get; set; }
        public int? CarBooked { get; set; }
        public int? CarFailed { get; set; }
        public int? CarCancelled { get; set; }
        public int? CarRefunded { get; set; }
        public int? ActivityAll { get; set; }
        public int? ActivityBooked { get; set; }
        public int? ActivityFailed { get; set; }
        public int? ActivityCancelled { get; set; }
        public int? ActivityRefunded { get; set; }
        public int? ActivityAmended { get; set; }
        public int? TrainAll { get; set; }
        public int? TrainTicketed { get; set; }
        public int? TrainBooked { get; set; }
        public int? TrainFailed { get; set; }
        public int? TrainRefunded { get; set; }
        public int? BusAll { get; set; }
        public int? BusBooked { get; set; }
        public int? BusFailed { get; set; }
        public int? BusCancelled { get; set; }
        public int? BusRefunded { get; set; }
        public int? PassAll { get; set; }
        public int? PassTicketed { get; set; }
        public int? PassBooked { get; set; }
        public int? PassFailed { get; set; }
        public int? PassRefunded { get; set; }
        /// <summary>
        /// Unlike most products, packages have no All property, so these statuses are the only
        /// package counts held here.
        /// </summary>
        public int? PackageBooked { get; set; }
        public int? PackageTicketed { get; set; }
        public int? PackageFailed { get; set; }
        public int? PackageCancelRequest { get; set; }
        public int? PackageRefunded { get; set; }
        /// <summary>
        /// These last three totals stand apart from any one product's status set.
        /// </summary>
        public int? OfflinePackageCount { get; set; }
        public int? OfflineEnquiryCount { get; set; }
        public int? PaidGuestCount { get; set; }
    }
}
