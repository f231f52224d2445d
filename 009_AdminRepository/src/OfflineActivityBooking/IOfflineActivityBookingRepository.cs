/*
 * Contract for offline activity bookings: list bookings in a date range, filtered by employee,
 * IATA branch and agency, and save a booking header.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Admin.DTO;

namespace Admin.Repository.OfflineActivityBooking;

public interface IOfflineActivityBookingRepository
{
    Task<List<OfflineBookingListRow>> ListOfflineBookings(DateTime fromDate, DateTime toDate, string employee, int iataBranchId, int agencyId);

    /// <summary>
    /// The acting user's name is a separate argument here, not a field of the request.
    /// </summary>
    Task<long> SaveHeader(OfflineActivityBookingSaveRequest req, string modifiedBy);
}
