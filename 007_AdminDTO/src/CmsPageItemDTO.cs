/*
 * Carries the items of the named CMS pages (about us, blog, latest news, terms and the like): a
 * listed item, the save request that UpdateCmsDetailsnew takes for both insert and update, and the
 * result of a save, toggle or delete with a success flag, the id and a message.
 */
namespace Admin.DTO;

public class CmsPageItemDTO
{
    public long Id { get; set; }
    public string PageName { get; set; }
    public string Title { get; set; }
    public string Description { get; set; }
    public string Language { get; set; }
    public bool IsActive { get; set; }
    public DateTime? Date { get; set; }
    public string Image { get; set; }
}

public class CmsPageItemSaveRequest
{
    public long Id { get; set; }
    public string? PageName { get; set; }
    public string? Title { get; set; }
    public string? Description { get; set; }
    public string? Language { get; set; }
    public bool IsActive { get; set; }
    public string? Image { get; set; }
}

public class CmsPageItemSaveResult
{
    public bool Success { get; set; }
    public long Id { get; set; }
    public string Message { get; set; }
}
