/*
 * Contract for MobileOfferDTO records: active-only listing, get by id, and save, toggle and delete
 * calls sharing one result type.
 */
using Admin.DTO;

namespace Admin.Services.IphoneOffers;

public interface IIphoneOfferService
{
    Task<List<MobileOfferDTO>> GetAll(bool onlyActive);
    Task<MobileOfferDTO?> GetById(long offerId);
    Task<MobileOfferSaveResult> Save(MobileOfferSaveRequest req);
    Task<MobileOfferSaveResult> Toggle(long offerId);
    Task<MobileOfferSaveResult> Delete(long offerId);
}
