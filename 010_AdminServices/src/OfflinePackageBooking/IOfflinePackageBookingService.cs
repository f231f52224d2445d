/*
 * Contract for offline package bookings. It has the same list filters as the other offline booking
 * services and a single header save.
 */
using Admin.DTO;
namespace Admin.Services.OfflinePackageBooking;

public interface IOfflinePackageBookingService
{
    Task<List<OfflineBookingListRow>> ListOfflineBookings(
        DateTime fromDate, DateTime toDate, string employee, int iataBranchId, int agencyId);

    Task<OfflineBookingSaveResult> SaveHeader(
        OfflinePackageBookingSaveRequest req, long currentUserId, string currentUserName);
}
