/*
 * Maintains branch units: filtered list, fetch, upsert by id, active toggle, guarded delete, and
 * lookup by company.
 */
using Admin.DTO;

namespace Admin.Repository.BranchUnit;

public interface IBranchUnitRepository
{
    /// <summary>
    /// Both filters default to 0 when the caller omits them.
    /// </summary>
    Task<List<BranchUnitDTO>> GetAll(int branchUnitType = 0, long branchUnitId = 0);
    Task<BranchUnitDTO?> GetById(long branchUnitId);

    /// <summary>BranchUnitId = 0 -> insert, otherwise update. Returns the BranchUnitId of the row.</summary>
    Task<long> Save(BranchUnitDTO dto);

    /// <summary>Flip Active flag. Returns 1 if flipped, 0 if no change.</summary>
    Task<int> ToggleActive(long branchUnitId);

    /// <summary>Refuses if BranchUnit is referenced by user_details. Returns -1 on conflict.</summary>
    Task<int> Delete(long branchUnitId);

    /// <summary>
    /// Scopes branch units by an int company id, unlike the long unit ids used elsewhere.
    /// </summary>
    Task<List<BranchUnitDTO>> GetByCompanyId(int companyId);
}
