/*
 * Carries per-page meta tags with an int id: a listed record, the save request whose text fields go
 * out as InsertMetaTags parameters, and a result with a success flag, id and message.
 */
namespace Admin.DTO;

public class MetaTagsDTO
{
    public int Id { get; set; }
    public string Page { get; set; }
    public string Title { get; set; }
    public string Description { get; set; }
    public string KeyWords { get; set; }
    public string FooterContent { get; set; }
    public string FooterContentArbic { get; set; }
}

public class MetaTagsSaveRequest
{
    public int Id { get; set; }
    public string? Page { get; set; }
    public string? Title { get; set; }
    public string? Description { get; set; }
    public string? KeyWords { get; set; }
    public string? FooterContent { get; set; }
    public string? FooterContentArbic { get; set; }
}

public class MetaTagsSaveResult
{
    public bool Success { get; set; }
    public int Id { get; set; }
    public string Message { get; set; }
}
