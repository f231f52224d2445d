/*
 * Lists FAQ question and answer pairs, and fetches, saves, deletes and toggles them by id. Writes
 * share FAQContentSaveResult.
 */
using Admin.DTO;

namespace Admin.Services.FAQContent;

/// <summary>
/// FAQ Content management service — question/answer pairs displayed in the Umrah app.
/// </summary>
public interface IFAQContentService
{
    Task<List<FAQContentDTO>> GetAll();
    Task<FAQContentDTO?> GetById(long faqContentId);
    Task<FAQContentSaveResult> Save(FAQContentSaveRequest req);
    Task<FAQContentSaveResult> Delete(long faqContentId);
    Task<FAQContentSaveResult> Toggle(long faqContentId);
}
