using System.Threading.Tasks;
using Admin.DTO;

namespace Admin.Repository.HotelBooking;

/// <summary>
/// Data access for Booking Management HOTELS detail.
/// </summary>
public interface IHotelBookingRepository
{
    /// <summary>
    /// Retrieves the main hotel booking detail for the given booking, transaction,
    /// transaction type detail and API.
    /// </summary>
    Task<HotelBookingDetailDTO?> GetDetail(
        long hotelBookingId,
        long transactionId,
        long transactionTypeDetailId,
        int apiId);
}
