/*
 * Contract for offline transfer bookings: filtered listing, header save, and passenger save using
 * the request type shared with flight and hotel. It adds a transfer-specific save for further
 * details.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Admin.DTO;

namespace Admin.Repository.OfflineTransferBooking;

public interface IOfflineTransferBookingRepository
{
    Task<List<OfflineBookingListRow>> ListOfflineBookings(DateTime fromDate, DateTime toDate, string employee, int iataBranchId, int agencyId);
    Task<long> SaveHeader(OfflineTransferBookingSaveRequest req, string modifiedBy);
    Task<int> SavePassengers(OfflineBookingPassengersSaveRequest req);
    /// <summary>
    /// Returns bool, while the header and passenger saves return numbers.
    /// </summary>
    Task<bool> SaveMoreInfo(OfflineTransfersMoreInfoSaveRequest req);
}
