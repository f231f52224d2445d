/*
 * Fetches one train booking detail, which may be null; transactionTypeId defaults to 13 when the
 * caller omits it.
 */
using Admin.DataTypes.DataKinds;
using Admin.DTO;

namespace Admin.Repository.TrainBooking;

public interface ITrainBookingRepository
{
    Task<TrainBookingDetailDTO?> GetDetail(long transactionId, long transactionTypeDetailId, int transactionTypeId = (int)TransactionType.Rail);
}
