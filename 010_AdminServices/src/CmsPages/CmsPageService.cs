/*
 * Manages items on named content pages: reads by page name or by id, checked save, delete and
 * on/off. Save requires a page name and a title, fills in a default language, then writes. Delete
 * and Toggle reject ids of zero or below and treat zero affected rows as failure.
 */
namespace Admin.Services.CmsPages;

using Admin.DTO;
using Admin.Repository.CmsPages;

public class CmsPageService : ICmsPageService
{
    private readonly ICmsPageRepository _repo;

    public CmsPageService(ICmsPageRepository repository)
    {
        _repo = repository;
    }

    public async Task<List<CmsPageItemDTO>> GetByPageName(string pageName)
    {
        // The page name is passed on as given, with no blank check, whereas Save requires one.
        return await _repo.GetByPageName(pageName);
    }

    public async Task<CmsPageItemDTO> GetById(long id)
    {
        return await _repo.GetById(id);
    }

    public async Task<CmsPageItemSaveResult> Save(CmsPageItemSaveRequest req)
    {
        if (req is null) return new CmsPageItemSaveResult { Success = false, Message = "Request is required." };
        if (string.IsNullOrWhiteSpace(req.PageName)) return new CmsPageItemSaveResult { Success = false, Message = "PageName is required." };
        if (string.IsNullOrWhiteSpace(req.Title)) return new CmsPageItemSaveResult { Success = false, Message = "Title is required." };
        // The "en" default is written onto the request, so both Save and the caller see it.
        if (string.IsNullOrWhiteSpace(req.Language)) req.Language = "en";

        var ok = await _repo.Save(req);
        if (!ok) return new CmsPageItemSaveResult { Success = false, Message = "Save failed." };
        // An Id above zero after Save gives "Updated.", and anything else gives "Created.".
        // Neither message names the item type.
        return new CmsPageItemSaveResult
        {
            Success = true,
            Id = req.Id,
            Message = req.Id > 0 ? "Updated." : "Created."
        };
    }

    public async Task<CmsPageItemSaveResult> Delete(long id)
    {
        if (id <= 0) return new CmsPageItemSaveResult { Success = false, Message = "Invalid id." };
        var rows = await _repo.Delete(id);
        if (rows <= 0) return new CmsPageItemSaveResult { Success = false, Message = "Nothing deleted." };
        return new CmsPageItemSaveResult { Success = true, Id = id, Message = "Deleted." };
    }

    public async Task<CmsPageItemSaveResult> Toggle(long id)
    {
        if (id <= 0) return new CmsPageItemSaveResult { Success = false, Message = "Invalid id." };
        // Zero or fewer rows means no item changed state, so the method returns a failure.
        var rows = await _repo.Toggle(id);
        if (rows <= 0) return new CmsPageItemSaveResult { Success = false, Message = "Nothing toggled." };
        return new CmsPageItemSaveResult { Success = true, Id = id, Message = "Status updated." };
    }
}
