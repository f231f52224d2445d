/*
 * Contract for offline package bookings. It only lists bookings in a filtered date range and saves
 * the booking header; there are no passenger or itinerary calls.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Admin.DTO;

namespace Admin.Repository.OfflinePackageBooking;

public interface IOfflinePackageBookingRepository
{
    Task<List<OfflineBookingListRow>> ListOfflineBookings(DateTime fromDate, DateTime toDate, string employee, int iataBranchId, int agencyId);
    Task<long> SaveHeader(OfflinePackageBookingSaveRequest req, string modifiedBy);
}
