/*
 * Contract for offline hotel bookings: list bookings in a date range filtered by employee, IATA
 * branch and agency, save the header with the modifying user, and save passengers. The flight
 * contract has an itinerary step; this one has none.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Admin.DTO;

namespace Admin.Repository.OfflineHotelBooking;

public interface IOfflineHotelBookingRepository
{
    Task<List<OfflineBookingListRow>> ListOfflineBookings(DateTime fromDate, DateTime toDate, string employee, int iataBranchId, int agencyId);
    Task<long> SaveHeader(OfflineHotelBookingSaveRequest req, string modifiedBy);
    Task<int> SavePassengers(OfflineBookingPassengersSaveRequest req);
}
