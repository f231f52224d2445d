/*
 * Checks and forwards FAQ entry actions to the repository: listing, single reads, save, delete and
 * on/off. Save requires both question and answer text, fills in a default language, then writes.
 * Delete and Toggle reject ids of zero or below and report failure when no row changed.
 */
namespace Admin.Services.FAQContent;

using Admin.DTO;
using Admin.Repository.FAQContent;

public class FAQContentService : IFAQContentService
{
    private readonly IFAQContentRepository _repo;

    public FAQContentService(IFAQContentRepository repository)
    {
        _repo = repository;
    }

    public async Task<List<FAQContentDTO>> GetAll()
    {
        return await _repo.GetAll(string.Empty);
    }

    public async Task<FAQContentDTO> GetById(long faqContentId)
    {
        // Unlike Delete and Toggle there is no id check here, so any id, 0 included, goes to the
        // repository.
        return await _repo.GetById(faqContentId);
    }

    public async Task<FAQContentSaveResult> Save(FAQContentSaveRequest req)
    {
        if (req is null) return new FAQContentSaveResult { Success = false, Message = "Request is required." };
        if (string.IsNullOrWhiteSpace(req.FAQContentTitle)) return new FAQContentSaveResult { Success = false, Message = "Question (title) is required." };
        if (string.IsNullOrWhiteSpace(req.FAQContentDescription)) return new FAQContentSaveResult { Success = false, Message = "Answer (description) is required." };
        // The "en" default is set on the request object itself, so Save receives it and the
        // caller's request still holds it after the call.
        if (string.IsNullOrWhiteSpace(req.FAQContentLanguage)) req.FAQContentLanguage = "en";

        var ok = await _repo.Save(req);
        if (!ok) return new FAQContentSaveResult { Success = false, Message = "Save failed." };
        // The wording follows FAQContentId after the save: 3 gives "FAQ updated." and 0 gives "FAQ
        // created.".
        return new FAQContentSaveResult
        {
            Success = true,
            FAQContentId = req.FAQContentId,
            Message = req.FAQContentId > 0 ? "FAQ updated." : "FAQ created."
        };
    }

    public async Task<FAQContentSaveResult> Delete(long faqContentId)
    {
        if (faqContentId <= 0) return new FAQContentSaveResult { Success = false, Message = "Invalid id." };
        var rows = await _repo.Delete(faqContentId);
        if (rows <= 0) return new FAQContentSaveResult { Success = false, Message = "Nothing deleted." };
        return new FAQContentSaveResult { Success = true, FAQContentId = faqContentId, Message = "Deleted." };
    }

    public async Task<FAQContentSaveResult> Toggle(long faqContentId)
    {
        if (faqContentId <= 0) return new FAQContentSaveResult { Success = false, Message = "Invalid id." };
        var rows = await _repo.Toggle(faqContentId);
        // A count of zero or less means no entry changed status. Unlike the deal services, the
        // success message reads "Status updated.".
        if (rows <= 0) return new FAQContentSaveResult { Success = false, Message = "Nothing toggled." };
        return new FAQContentSaveResult { Success = true, FAQContentId = faqContentId, Message = "Status updated." };
    }
}
