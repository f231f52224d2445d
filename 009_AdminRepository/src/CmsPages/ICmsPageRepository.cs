/*
 * Manages CMS page items grouped by page name: list, fetch, save, delete and toggle.
 */
using Admin.DTO;

namespace Admin.Repository.CmsPages;

public interface ICmsPageRepository
{
    Task<List<CmsPageItemDTO>> GetByPageName(string pageName);
    Task<CmsPageItemDTO?> GetById(long id);
    Task<bool> Save(CmsPageItemSaveRequest req);
    Task<int> Delete(long id);
    /// <summary>
    /// Takes only the id, so the caller supplies no target state.
    /// </summary>
    Task<int> Toggle(long id);
}
