/*
 * Carries the Android and iPhone app offers: a listed offer, the save request whose fields go out
 * as the insert/update procedure's parameters, and the result of a save, toggle or delete with a
 * success flag, the offer id and a message.
 */
namespace Admin.DTO;

public class MobileOfferDTO
{
    public long OfferId { get; set; }
    public string OfferName { get; set; }
    public string HomeImageUrl { get; set; }
    public bool IsActive { get; set; }
    public int NumberOfDays { get; set; }
    public int PropertyType { get; set; }
    public string Description { get; set; }
    public string Culture { get; set; }
    public DateTime? CreatedDate { get; set; }
    public string Url { get; set; }
}

public class MobileOfferSaveRequest
{
    public long OfferId { get; set; }
    public string? OfferName { get; set; }
    public string? HomeImageUrl { get; set; }
    public bool IsActive { get; set; }
    public int NumberOfDays { get; set; }
    public int PropertyType { get; set; }
    public string? Description { get; set; }
    public string? Culture { get; set; }
    public string? Url { get; set; }
}

public class MobileOfferSaveResult
{
    public bool Success { get; set; }
    public long OfferId { get; set; }
    public string Message { get; set; }
}
