/*
 * Manages mobile offer rows with a URL and an active flag: filtered list, fetch, save, toggle and
 * delete.
 */
using Admin.DTO;

namespace Admin.Repository.AndroidOffers;

public interface IAndroidOfferRepository
{
    /// <summary>When onlyActive = true returns rows that are active and have a non-empty URL.</summary>
    Task<List<MobileOfferDTO>> GetAll(bool onlyActive);

    Task<MobileOfferDTO?> GetById(long offerId);

    /// <summary>Inserts when OffersId = 0, otherwise updates URL on that row.</summary>
    Task<bool> Save(MobileOfferSaveRequest req);

    /// <summary>Flips the IsActive flag. Returns 1 on success, 0 if no change.</summary>
    Task<int> Toggle(long offerId);

    /// <summary>
    /// Returns an int, unlike Save, which returns bool.
    /// </summary>
    Task<int> Delete(long offerId);
}
