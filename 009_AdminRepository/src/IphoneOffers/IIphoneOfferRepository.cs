/*
 * Mobile offer contract: a list with an active filter, plus load, save, toggle and delete by long
 * offer id.
 */
using Admin.DTO;
namespace Admin.Repository.IphoneOffers;
public interface IIphoneOfferRepository
{
    Task<List<MobileOfferDTO>> GetAll(bool onlyActive);
    Task<MobileOfferDTO?> GetById(long offerId);
    Task<bool> Save(MobileOfferSaveRequest req);
    Task<int> Toggle(long offerId);
    Task<int> Delete(long offerId);
}
