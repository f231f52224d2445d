/*
 * Contract for offline hotel bookings, saved in two steps. The header step takes the user id and
 * name. The passenger step uses the request type that flight and transfer bookings also use.
 */
using Admin.DTO;
namespace Admin.Services.OfflineHotelBooking;

public interface IOfflineHotelBookingService
{
    Task<List<OfflineBookingListRow>> ListOfflineBookings(
        DateTime fromDate, DateTime toDate, string employee, int iataBranchId, int agencyId);

    Task<OfflineBookingSaveResult> SaveHeader(
        OfflineHotelBookingSaveRequest req, long currentUserId, string currentUserName);

    Task<OfflineBookingSaveResult> SavePassengers(
        OfflineBookingPassengersSaveRequest req, long currentUserId);
}
