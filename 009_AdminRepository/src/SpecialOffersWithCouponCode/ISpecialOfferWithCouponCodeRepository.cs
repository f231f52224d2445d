/*
 * Contract for special offers with coupon codes: list all, fetch, save, toggle and delete by long
 * id. Its Save returns an int, while the plain special-offer Save returns bool.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Admin.DTO;

namespace Admin.Repository.SpecialOffersWithCouponCode;

public interface ISpecialOfferWithCouponCodeRepository
{
    Task<List<SpecialOfferWithCouponCodeDTO>> GetAll();
    Task<SpecialOfferWithCouponCodeDTO?> GetById(long offerId);
    Task<int> Save(SpecialOfferWithCouponCodeSaveRequest req);
    Task<int> Toggle(long offerId);
    Task<int> Delete(long offerId);
}
