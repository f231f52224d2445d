/*
 * Carries login images as a listed image, a save request holding only the name (starting empty
 * rather than null), and a result with a success flag, id and message.
 */
namespace Admin.DTO;

public class AdminLoginImageDTO
{
    public long ID { get; set; }
    public string ImageName { get; set; }
}

public class AdminLoginImageSaveRequest
{
    public string ImageName { get; set; } = string.Empty;
}

public class AdminLoginImageSaveResult
{
    public bool Success { get; set; }
    public long ID { get; set; }
    public string Message { get; set; }
}
