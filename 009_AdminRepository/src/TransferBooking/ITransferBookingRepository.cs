/*
 * Fetches one transfer booking detail by transaction id and detail id; the result may be null.
 */
using Admin.DTO;

namespace Admin.Repository.TransferBooking;

public interface ITransferBookingRepository
{
    Task<TransferBookingDetailDTO?> GetDetail(long transactionId, long transactionTypeDetailId);
}
