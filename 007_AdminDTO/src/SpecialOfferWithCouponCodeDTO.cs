/*
 * Carries special offers tied to a coupon code as a listed item, a save request and a result,
 * keyed by a long id. An offer has English and Arabic names, descriptions and terms (terms as JSON
 * text), a validity window, a property id, origin and destination, and advertisement fields.
 */
namespace Admin.DTO;

public class SpecialOfferWithCouponCodeDTO
{
    public long OfferId { get; set; }
    public int PropertyId { get; set; }
    public string PropertyType { get; set; }
    public string CouponCode { get; set; }
    public string? Culture { get; set; }
    public string OfferName { get; set; }
    public string OfferNameArabic { get; set; }
    public string Offersubtitle { get; set; }
    public string OfferDescription { get; set; }
    public string OfferDescriptionArabic { get; set; }
    public string HomeImageUrl { get; set; }
    public DateTime ValidFrom { get; set; }
    public DateTime ValidTo { get; set; }
    public bool IsActive { get; set; }
    public string TermsNconditionsJsonString { get; set; }
    public string TermsNconditionsJsonStringArabic { get; set; }
    public string Origin { get; set; }
    public string Destination { get; set; }
    public string AdvertisementTitle { get; set; }
    public string AdvertisementDescription { get; set; }
    public string AdvertisementImageUrl { get; set; }
    public string SimilarOfferJsonString { get; set; }
}

public class SpecialOfferWithCouponCodeSaveRequest
{
    public long OfferId { get; set; }
    public int PropertyId { get; set; }
    public string? CouponCode { get; set; }
    public long CouponCodeId { get; set; }
    public string? Culture { get; set; }
    public string? OfferName { get; set; }
    public string? OfferNameArabic { get; set; }
    public string? Offersubtitle { get; set; }
    public string? OfferDescription { get; set; }
    public string? OfferDescriptionArabic { get; set; }
    public string? HomeImageUrl { get; set; }
    public DateTime? ValidFrom { get; set; }
    public DateTime? ValidTo { get; set; }
    public bool IsActive { get; set; }
    public string? TermsNconditionsJsonString { get; set; }
    public string? TermsNconditionsJsonStringArabic { get; set; }
    public string? Origin { get; set; }
    public string? Destination { get; set; }
    public string? AdvertisementTitle { get; set; }
    public string? AdvertisementDescription { get; set; }
    public string? AdvertisementImageUrl { get; set; }
    public string? SimilarOfferJsonString { get; set; }
}

public class SpecialOfferWithCouponCodeSaveResult
{
    public bool Success { get; set; }
    public long OfferId { get; set; }
    public string Message { get; set; }
}
