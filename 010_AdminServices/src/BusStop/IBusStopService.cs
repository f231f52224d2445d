/*
 * Lists bus stops, optionally only active ones, and fetches, saves, toggles and deletes them. One
 * further call returns the form lookups.
 */
using Admin.DTO;

namespace Admin.Services.BusStop;

/// <summary>Bus Stop Management — CMS for public bus stop pages.</summary>
public interface IBusStopService
{
    Task<List<BusStopDTO>> GetList(bool onlyActive);
    Task<BusStopDTO?> GetById(long id);
    Task<BusStopSaveResult> Save(SaveBusStopRequest req);
    Task<bool> Toggle(long id);
    Task<bool> Delete(long id);
    Task<BusStopLookupsDTO> GetBootstrapLookups();
}
