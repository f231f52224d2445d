/*
 * Carries home page slider images as a listed slide, a save request holding only the image name,
 * and a result with a success flag, id and message.
 */
namespace Admin.DTO;

public class ImageSlideDTO
{
    public long Id { get; set; }
    public string ImageName { get; set; }
}

public class ImageSlideSaveRequest
{
    public string? ImageName { get; set; }
}

public class ImageSlideSaveResult
{
    public bool Success { get; set; }
    public long Id { get; set; }
    public string Message { get; set; }
}
