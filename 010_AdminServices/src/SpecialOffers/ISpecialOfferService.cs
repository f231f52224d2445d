/*
 * Contract for special offers keyed by a long id. Save, toggle and delete all return the same
 * result type.
 */
using Admin.DTO;

namespace Admin.Services.SpecialOffers;

public interface ISpecialOfferService
{
    Task<List<SpecialOfferDTO>> GetAll();
    Task<SpecialOfferDTO?> GetById(long offerId);
    Task<SpecialOfferSaveResult> Save(SpecialOfferSaveRequest req);
    Task<SpecialOfferSaveResult> Toggle(long offerId);
    Task<SpecialOfferSaveResult> Delete(long offerId);
}
