/*
 * Contract for meta tag records keyed by int id: list, get, save and delete.
 */
using Admin.DTO;

namespace Admin.Services.MetaTags;

public interface IMetaTagsService
{
    Task<List<MetaTagsDTO>> GetAll();
    Task<MetaTagsDTO?> GetById(int id);
    Task<MetaTagsSaveResult> Save(MetaTagsSaveRequest req);
    Task<MetaTagsSaveResult> Delete(int id);
}
