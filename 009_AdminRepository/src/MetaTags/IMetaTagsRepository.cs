/*
 * Contract for meta-tag records keyed by an int id: list all of them, fetch one (the result is
 * nullable), save from a request, and delete.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Admin.DTO;

namespace Admin.Repository.MetaTags;

public interface IMetaTagsRepository
{
    Task<List<MetaTagsDTO>> GetAll();
    Task<MetaTagsDTO?> GetById(int id);
    Task<bool> Save(MetaTagsSaveRequest req);
    Task<int> Delete(int id);
}
