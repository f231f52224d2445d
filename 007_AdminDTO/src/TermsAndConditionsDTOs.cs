/*
 * Carries terms-and-conditions categories (int id) as a listed category, a save request and a
 * result with a success flag, id and message, which entry deletes and toggles reuse; and the
 * listed terms entry with its category.
 */
namespace Admin.DTO;

public class TermsCategoryDTO
{
    public int Id { get; set; }
    public string CateagoryName { get; set; }
    public bool IsActive { get; set; }
}

public class TermsCategorySaveRequest
{
    public int Id { get; set; }
    public string? CateagoryName { get; set; }
}

public class TermsCategorySaveResult
{
    public bool Success { get; set; }
    public int Id { get; set; }
    public string Message { get; set; }
}

public class TermsEntryDTO
{
    public long Id { get; set; }
    public string Language { get; set; }
    public string Title { get; set; }
    public string Description { get; set; }
    public int CatId { get; set; }
    public string CateagoryName { get; set; }
    public bool IsActive { get; set; }
}
