/*
 * Contract for offline flight seat block-out deals keyed by a long deal id: list, fetch, save,
 * delete and set the active state.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Admin.DTO;

namespace Admin.Repository.OfflineFlightSeatBlockOut;

public interface IOfflineFlightSeatBlockOutRepository
{
    Task<List<OfflineFlightSeatBlockOutDTO>> GetAll();
    Task<OfflineFlightSeatBlockOutDTO?> GetById(long dealId);
    Task<bool> Save(OfflineFlightSeatBlockOutSaveRequest req);
    Task<int> Delete(long dealId);
    /// <summary>
    /// The other toggles here take only an id, but this one takes the new active state from the
    /// caller.
    /// </summary>
    Task<int> Toggle(long dealId, bool newIsActive);
}
