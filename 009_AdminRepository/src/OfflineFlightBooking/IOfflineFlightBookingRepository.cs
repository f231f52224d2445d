/*
 * Contract for offline flight bookings, which uses the same list row type as the other offline
 * booking contracts. A booking is saved through separate calls for the header, which returns a
 * long, the passengers and the itinerary. Each of these calls has its own request type.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Admin.DTO;

namespace Admin.Repository.OfflineFlightBooking;

public interface IOfflineFlightBookingRepository
{
    Task<List<OfflineBookingListRow>> ListOfflineBookings(DateTime fromDate, DateTime toDate, string employee, int iataBranchId, int agencyId);
    Task<long> SaveHeader(OfflineFlightBookingSaveRequest req, string modifiedBy);
    Task<int> SavePassengers(OfflineBookingPassengersSaveRequest req);
    Task<int> SaveItinerary(OfflineFlightItinerarySaveRequest req);
}
