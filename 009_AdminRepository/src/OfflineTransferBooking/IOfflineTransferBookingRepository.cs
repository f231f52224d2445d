using Admin.DTO;

namespace Admin.Repository.OfflineTransferBooking
{
    /// <summary>
    /// Repository capability contract for the offline transfer booking entry screen.
    /// </summary>
    public interface IOfflineTransferBookingRepository
    {
        /// <summary>
        /// Returns offline transfer bookings filtered by date range, employee, branch and agency.
        /// Calls <c>SelectOfflineTransactionQueueReport</c> with <c>@TransactionType=14</c>.
        /// </summary>
        Task<List<OfflineBookingListRow>> ListOfflineBookings(
            DateTime fromDate, DateTime toDate, string employee, int iataBranchId, int agencyId);

        /// <summary>
        /// Calls <c>InsertTransfersBookingDetails</c>. The <c>@Flag</c>
        /// parameter is true when <c>TransfersBookingId</c> is greater than zero.
        /// Returns the TransfersBookingId returned by the proc, or the request's
        /// TransfersBookingId when the proc returns nothing or zero.
        /// </summary>
        Task<long> SaveHeader(OfflineTransferBookingSaveRequest req, string modifiedBy);

        /// <summary>
        /// 2-step passenger save: First <c>InsertPassengerContactDetails</c> (lead-pax contact
        /// info, with "OFF-TRANSFER-{BookingId}" as BookingReferredBy),
        /// then <c>InsertTransfersPassengerDetails</c> once per pax. Returns the count
        /// of successfully inserted pax records.
        /// </summary>
        Task<int> SavePassengers(OfflineBookingPassengersSaveRequest req);

        /// <summary>
        /// Calls <c>Insert_ItemMoreInformationForTransfers</c>.
        /// </summary>
        Task<bool> SaveMoreInfo(OfflineTransfersMoreInfoSaveRequest req);
    }
}
