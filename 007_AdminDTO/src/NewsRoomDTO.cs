/*
 * Carries newsroom articles keyed by a long NewsID: a listed article, the save request whose
 * fields go out as sp_SaveNewsRoom parameters, and a result with a success flag, id and message.
 */
namespace Admin.DTO;

public class NewsRoomDTO
{
    public long NewsID { get; set; }
    public int Language { get; set; }
    public bool IsActive { get; set; }
    public DateTime? NewsDate { get; set; }
    public string NewsHeading { get; set; }
    public string NewsDesc { get; set; }
    public string Image { get; set; }
}

public class NewsRoomSaveRequest
{
    public long NewsID { get; set; }
    public int Language { get; set; }
    public bool IsActive { get; set; }
    public DateTime? NewsDate { get; set; }
    public string? NewsHeading { get; set; }
    public string? NewsDesc { get; set; }
    public string? Image { get; set; }
}

public class NewsRoomSaveResult
{
    public bool Success { get; set; }
    public long NewsID { get; set; }
    public string Message { get; set; }
}
