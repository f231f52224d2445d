/*
 * Contract for special offers keyed by a long id: list filtered by a home-offer flag, fetch, save,
 * toggle and delete.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Admin.DTO;

namespace Admin.Repository.SpecialOffers;

public interface ISpecialOfferRepository
{
    Task<List<SpecialOfferDTO>> GetAll(bool isHomeOffer);
    Task<SpecialOfferDTO?> GetById(long offerId);
    Task<bool> Save(SpecialOfferSaveRequest req);
    Task<int> Toggle(long offerId);
    Task<int> Delete(long offerId);
}
