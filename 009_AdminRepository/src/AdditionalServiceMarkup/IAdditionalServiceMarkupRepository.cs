/*
 * Lists, fetches, saves, toggles and deletes additional service markups; list rows and detail use
 * different types.
 */
using Admin.DTO;

namespace Admin.Repository.AdditionalServiceMarkup;

public interface IAdditionalServiceMarkupRepository
{
    Task<List<AdditionalServiceMarkupListRow>> GetList();
    Task<AdditionalServiceMarkupDetail?> GetById(long id);
    Task<long> Save(SaveAdditionalServiceMarkupRequest req);
    /// <summary>
    /// Takes only the id, so the new active state is not supplied by the caller.
    /// </summary>
    Task<int> ToggleActive(long id);
    Task<int> Delete(long id);
}
