/*
 * Carries advertisements as a listed item, a save request and a result. The item holds page
 * placement flags and an optional offer date range. All of the item's strings are nullable, while
 * the request's title is non-nullable and starts empty.
 */
namespace Admin.DTO;

public class AdvertisementDTO
{
    public long AdId { get; set; }
    public string? AdvertiseTitle { get; set; }
    public string? AdvertiseImageUrl { get; set; }
    public int TransactionTypeId { get; set; }
    public bool IsitineraryPageImg { get; set; }
    public bool IsResultPageImg { get; set; }
    public DateTime? OfferStartDate { get; set; }
    public DateTime? OfferEndDate { get; set; }
    public string? PropertyType { get; set; }
}

public class AdvertisementSaveRequest
{
    public long AdId { get; set; }
    public string AdvertiseTitle { get; set; } = string.Empty;
    public string? AdvertiseImageUrl { get; set; }
    public int TransactionTypeId { get; set; }
    public bool IsitineraryPageImg { get; set; }
    public bool IsResultPageImg { get; set; }
    public DateTime? OfferStartDate { get; set; }
    public DateTime? OfferEndDate { get; set; }
    /// <summary>
    /// This flag exists only on the request; the listed item carries PropertyType instead, which
    /// the request lacks.
    /// </summary>
    public bool MultipleImageSaving { get; set; }
}

public class AdvertisementSaveResult
{
    public bool Success { get; set; }
    public long AdId { get; set; }
    public string Message { get; set; }
}
