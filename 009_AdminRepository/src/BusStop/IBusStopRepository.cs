/*
 * Manages bus stops with active filtering, fetch, save returning long, and delete-or-disable.
 */
using Admin.DTO;

namespace Admin.Repository.BusStop;

public interface IBusStopRepository
{
    Task<List<BusStopDTO>> GetList(bool onlyActive);
    Task<BusStopDTO?> GetById(long id);
    Task<long> Save(BusStopDTO dto);
    Task<int> Delete(long id, bool onlyDisable);
}
