/*
 * Contract for seat block-out deals keyed by a long deal id. Callers can list, fetch, save, delete
 * and toggle deals, and every change returns a save result.
 */
using Admin.DTO;

namespace Admin.Services.OfflineFlightSeatBlockOut;

public interface IOfflineFlightSeatBlockOutService
{
    Task<List<OfflineFlightSeatBlockOutDTO>> GetAll();
    /// <summary>
    /// The result is nullable, so callers must handle a deal id that has no match.
    /// </summary>
    Task<OfflineFlightSeatBlockOutDTO?> GetById(long dealId);
    Task<OfflineFlightSeatBlockOutSaveResult> Save(OfflineFlightSeatBlockOutSaveRequest req);
    Task<OfflineFlightSeatBlockOutSaveResult> Delete(long dealId);
    Task<OfflineFlightSeatBlockOutSaveResult> Toggle(long dealId);
}
