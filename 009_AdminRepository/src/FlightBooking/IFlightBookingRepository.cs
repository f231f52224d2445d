using System.Threading.Tasks;
using Admin.DTO;

namespace Admin.Repository.FlightBooking;

/// <summary>
/// Data access for Booking Management FLIGHTS detail + actions.
/// </summary>
public interface IFlightBookingRepository
{
    /// <summary>
    /// Retrieves the main flight booking detail for the given booking and transaction.
    /// </summary>
    Task<FlightBookingDetailDTO?> GetDetail(long flightBookingId, long transactionId);

    /// <summary>
    /// Retrieves the lightweight cancellation context for the given transaction type detail.
    /// </summary>
    Task<FlightCancellationContext?> GetCancellationContext(long transactionTypeDetailId);

    /// <summary>
    /// Records the trigger action audit row.
    /// </summary>
    Task<int> InsertActionTriggerAudit(BookingStatusChange change);

    /// <summary>
    /// Updates the transaction and cancellation status.
    /// </summary>
    Task<int> UpdateTransactionAndCancellationStatus(BookingStatusChange change);

    /// <summary>Records a PNR-sync audit row.</summary>
    Task<int> InsertPnrSyncAudit(BookingStatusChange change);

    /// <summary>Records a split-PNR audit row.</summary>
    Task<int> InsertSplitPnrAudit(BookingStatusChange change);

    /// <summary>Returns every FlightBookingPassengerId for the given transaction.</summary>
    Task<IReadOnlyList<long>> GetBookingPassengerIds(long transactionId);

    /// <summary>
    /// Resolves the booking context for action endpoints from a transaction id.
    /// </summary>
    Task<FlightActionRawContext?> GetActionRawContext(long transactionId);
}
