/*
 * Carries Umrah guide places (Makkah or Madinah) keyed by a long UmrahID: a listed guide, the save
 * request whose fields go out as InsertUmrahGuide parameters, and a result with a success flag, id
 * and message.
 */
namespace Admin.DTO;

public class UmrahGuideDTO
{
    public long UmrahID { get; set; }
    public string Name { get; set; }
    public string Description { get; set; }
    public string ArabicName { get; set; }
    public string ArabicDescription { get; set; }
    public string UmrahType { get; set; }
    public string ImageUrl { get; set; }
    public string Latitude { get; set; }
    public string Longitude { get; set; }
    public bool IsActive { get; set; }
    public DateTime? Date { get; set; }
}

public class UmrahGuideSaveRequest
{
    public long UmrahID { get; set; }
    public string? Name { get; set; }
    public string? Description { get; set; }
    public string? ArabicName { get; set; }
    public string? ArabicDescription { get; set; }
    public string? UmrahType { get; set; }
    public string? ImageUrl { get; set; }
    public string? Latitude { get; set; }
    public string? Longitude { get; set; }
    public bool IsActive { get; set; }
}

public class UmrahGuideSaveResult
{
    public bool Success { get; set; }
    public long UmrahID { get; set; }
    public string Message { get; set; }
}
