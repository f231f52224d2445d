/*
 * Reads tax regions, fetches one by int id, and saves or deletes one; Save also takes a change
 * string alongside the user name.
 */
using Admin.DTO;

namespace Admin.Repository.TaxRegion;

public interface ITaxRegionRepository
{
    Task<List<TaxRegionRow>> GetAll();
    Task<TaxRegionRow> GetById(int regionId);

    Task<int> Save(SaveTaxRegionRequest req, string userName, string change);

    Task<int> Delete(int regionId, string userName);
}
