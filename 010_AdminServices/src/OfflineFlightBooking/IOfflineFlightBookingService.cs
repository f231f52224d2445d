/*
 * Contract for offline flight bookings. Header, passengers and itinerary are saved in separate
 * steps, and each step returns the shared OfflineBookingSaveResult. The list query uses the same
 * date, employee, branch and agency filters as the other offline booking services.
 */
using Admin.DTO;
namespace Admin.Services.OfflineFlightBooking;

public interface IOfflineFlightBookingService
{
    Task<List<OfflineBookingListRow>> ListOfflineBookings(
        DateTime fromDate, DateTime toDate, string employee, int iataBranchId, int agencyId);

    /// <summary>
    /// Only the header save takes the user's name in addition to the user id.
    /// </summary>
    Task<OfflineBookingSaveResult> SaveHeader(
        OfflineFlightBookingSaveRequest req, long currentUserId, string currentUserName);

    Task<OfflineBookingSaveResult> SavePassengers(
        OfflineBookingPassengersSaveRequest req, long currentUserId);

    Task<OfflineBookingSaveResult> SaveItinerary(
        OfflineFlightItinerarySaveRequest req, long currentUserId);
}
