/*
 * Carries home page videos as a listed video, a save request holding only the video name, and a
 * result with a success flag, id and message.
 */
namespace Admin.DTO;

public class HomePageVideoDTO
{
    public long ID { get; set; }
    public string VideoName { get; set; }
}

public class HomePageVideoSaveRequest
{
    public string? VideoName { get; set; }
}

public class HomePageVideoSaveResult
{
    public bool Success { get; set; }
    public long ID { get; set; }
    public string Message { get; set; }
}
