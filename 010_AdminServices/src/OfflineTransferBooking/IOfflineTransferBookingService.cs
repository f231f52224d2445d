/*
 * Contract for offline transfer bookings. It uses the shared list query, then saves a header,
 * passengers and a transfer-specific more-info step. Each save returns OfflineBookingSaveResult,
 * and only the header save takes the user's name.
 */
using Admin.DTO;
namespace Admin.Services.OfflineTransferBooking;

public interface IOfflineTransferBookingService
{
    Task<List<OfflineBookingListRow>> ListOfflineBookings(
        DateTime fromDate, DateTime toDate, string employee, int iataBranchId, int agencyId);

    Task<OfflineBookingSaveResult> SaveHeader(
        OfflineTransferBookingSaveRequest req, long currentUserId, string currentUserName);

    Task<OfflineBookingSaveResult> SavePassengers(
        OfflineBookingPassengersSaveRequest req, long currentUserId);

    /// <summary>
    /// Among the offline booking contracts, only this one has a more-info save step.
    /// </summary>
    Task<OfflineBookingSaveResult> SaveMoreInfo(
        OfflineTransfersMoreInfoSaveRequest req, long currentUserId);
}
