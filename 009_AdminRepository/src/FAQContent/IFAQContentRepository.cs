/*
 * FAQ content contract: a list with an optional culture argument, plus load, save, delete and
 * toggle by long id.
 */
namespace Admin.Repository.FAQContent;
public interface IFAQContentRepository
{
    Task<List<Admin.DTO.FAQContentDTO>> GetAll(string culture = "");
    Task<Admin.DTO.FAQContentDTO?> GetById(long faqContentId);
    Task<bool> Save(Admin.DTO.FAQContentSaveRequest req);
    Task<int> Delete(long faqContentId);
    Task<int> Toggle(long faqContentId);
}
