/*
 * Carries special offers as a listed item, a save request and a result, keyed by a long id. Names,
 * descriptions and inclusions come in English and Arabic forms with a culture code; the request
 * adds a home-offer flag that the listed item lacks.
 */
namespace Admin.DTO;

public class SpecialOfferDTO
{
    public long OfferId { get; set; }
    public string OfferName { get; set; }
    public string OfferNameArabic { get; set; }
    public string OfferDescription { get; set; }
    public string OfferDescriptionArabic { get; set; }
    public string HomeImageUrl { get; set; }
    public string AppImageUrl { get; set; }
    public bool IsActive { get; set; }
    public bool SpecialOffer { get; set; }
    public string Culture { get; set; }
    public string InclusionNExclusion { get; set; }
    public string InclusionNExclusionArabic { get; set; }
}

public class SpecialOfferSaveRequest
{
    public long OfferId { get; set; }
    public string? OfferName { get; set; }
    public string? OfferNameArabic { get; set; }
    public string? OfferDescription { get; set; }
    public string? OfferDescriptionArabic { get; set; }
    public string? HomeImageUrl { get; set; }
    public string? AppImageUrl { get; set; }
    public bool IsActive { get; set; }
    public bool SpecialOffer { get; set; }
    public string? Culture { get; set; }
    public string? InclusionNExclusion { get; set; }
    public string? InclusionNExclusionArabic { get; set; }
    public bool IsHomeOffer { get; set; }
}

public class SpecialOfferSaveResult
{
    public bool Success { get; set; }
    public long OfferId { get; set; }
    public string Message { get; set; }
}
