/*
 * Contract for coupon-code special offers. It mirrors the plain special offer contract, except
 * that save, toggle and delete each take the current user id.
 */
using Admin.DTO;

namespace Admin.Services.SpecialOffersWithCouponCode;

public interface ISpecialOfferWithCouponCodeService
{
    Task<List<SpecialOfferWithCouponCodeDTO>> GetAll();
    /// <summary>
    /// The result is nullable, so callers must handle an offer id with no match.
    /// </summary>
    Task<SpecialOfferWithCouponCodeDTO?>       GetById(long offerId);
    Task<SpecialOfferWithCouponCodeSaveResult> Save(SpecialOfferWithCouponCodeSaveRequest req, long currentUserId);
    Task<SpecialOfferWithCouponCodeSaveResult> Toggle(long offerId, long currentUserId);
    Task<SpecialOfferWithCouponCodeSaveResult> Delete(long offerId, long currentUserId);
}
