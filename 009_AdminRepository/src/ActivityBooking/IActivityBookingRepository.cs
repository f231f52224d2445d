/*
 * Fetches one activity booking's detail, keyed by transaction id and transaction-type detail id.
 */
using Admin.DTO;

namespace Admin.Repository.ActivityBooking;

public interface IActivityBookingRepository
{
    Task<ActivityBookingDetailDTO?> GetDetail(long transactionId, long transactionTypeDetailId);
}
