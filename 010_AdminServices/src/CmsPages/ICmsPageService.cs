/*
 * Lists CMS content blocks by page name, and fetches, saves, deletes and toggles them by a long
 * id. Writes share CmsPageItemSaveResult.
 */
using Admin.DTO;

namespace Admin.Services.CmsPages;

public interface ICmsPageService
{
    /// <summary>Returns all CMS content blocks whose PageName exactly matches the given value.</summary>
    Task<List<CmsPageItemDTO>> GetByPageName(string pageName);
    Task<CmsPageItemDTO?> GetById(long id);
    Task<CmsPageItemSaveResult> Save(CmsPageItemSaveRequest req);
    Task<CmsPageItemSaveResult> Delete(long id);
    Task<CmsPageItemSaveResult> Toggle(long id);
}
