/*
 * Carries FAQ entries, each with a language, rank and active flag, as a listed item, a save
 * request and a result.
 */
namespace Admin.DTO;

public class FAQContentDTO
{
    public long FAQContentId { get; set; }
    public string FAQContentLanguage { get; set; }
    public string FAQContentTitle { get; set; }
    public string FAQContentDescription { get; set; }
    public int FAQContentRank { get; set; }
    public bool FAQContentIsActive { get; set; }
}

public class FAQContentSaveRequest
{
    public long FAQContentId { get; set; }
    /// <summary>
    /// A new request starts in language en and active, with an empty title and description rather
    /// than null, and rank 0.
    /// </summary>
    public string FAQContentLanguage { get; set; } = "en";
    public string FAQContentTitle { get; set; } = string.Empty;
    public string FAQContentDescription { get; set; } = string.Empty;
    public int FAQContentRank { get; set; }
    public bool FAQContentIsActive { get; set; } = true;
}

public class FAQContentSaveResult
{
    public bool Success { get; set; }
    public long FAQContentId { get; set; }
    public string Message { get; set; }
}
