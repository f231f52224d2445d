/*
 * Carries login page deals as a listed item, a save request whose text fields start empty rather
 * than null, and a result reporting success, the deal id and a message.
 */
namespace Admin.DTO;

public class AdminLoginDealDTO
{
    public long Id { get; set; }
    public string HomeHeading { get; set; }
    public string HomeDetail { get; set; }
    public string ImageUrl { get; set; }
}

public class AdminLoginDealSaveRequest
{
    public long Id { get; set; }
    public string HomeHeading { get; set; } = string.Empty;
    public string HomeDetail { get; set; } = string.Empty;
    public string ImageUrl { get; set; } = string.Empty;
}

public class AdminLoginDealSaveResult
{
    public bool Success { get; set; }
    public long Id { get; set; }
    public string Message { get; set; }
}
