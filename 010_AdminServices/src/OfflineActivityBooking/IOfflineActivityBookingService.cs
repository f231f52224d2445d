/*
 * Contract for offline activity bookings: list bookings in a date range, filtered by employee,
 * branch and agency, and save a booking header along with the acting user's id and name.
 */
using Admin.DTO;
namespace Admin.Services.OfflineActivityBooking;

public interface IOfflineActivityBookingService
{
    Task<List<OfflineBookingListRow>> ListOfflineBookings(
        DateTime fromDate, DateTime toDate, string employee, int iataBranchId, int agencyId);

    Task<OfflineBookingSaveResult> SaveHeader(
        OfflineActivityBookingSaveRequest req, long currentUserId, string currentUserName);
}
