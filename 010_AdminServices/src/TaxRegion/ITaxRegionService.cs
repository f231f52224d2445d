/*
 * Declares tax-region list, read, save, active toggle and delete; regions use int ids, and every
 * write carries the user id and name.
 */
using Admin.DTO;

namespace Admin.Services.TaxRegion;

public interface ITaxRegionService
{
    Task<List<TaxRegionRow>> GetAll(long currentUserId);
    /// <summary>
    /// Nullable result; check before use.
    /// </summary>
    Task<TaxRegionRow?> GetById(int regionId);
    Task<TaxRegionSaveResult> Save(SaveTaxRegionRequest req, long currentUserId, string userName);
    Task<bool> ToggleActive(int regionId, long currentUserId, string userName);
    Task<bool> Delete(int regionId, long currentUserId, string userName);
}
