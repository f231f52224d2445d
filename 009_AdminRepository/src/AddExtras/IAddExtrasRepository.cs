/*
 * Lists, fetches, saves and deletes add-extra items, all keyed by a long id.
 */
using Admin.DTO;

namespace Admin.Repository.AddExtras;

public interface IAddExtrasRepository
{
    Task<List<AddExtrasDTO>> ListAll();
    Task<AddExtrasDTO?> GetById(long id);
    Task<long> Save(AddExtrasSaveRequest req);
    Task<int> Delete(long id);
}
