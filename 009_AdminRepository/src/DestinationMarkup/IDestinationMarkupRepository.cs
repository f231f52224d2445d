/*
 * Maintains destination markups: a filtered list, fetch, save, toggle and soft delete. It also
 * handles the criteria linked to a markup and the search module types.
 */
using Admin.DTO;

namespace Admin.Repository.DestinationMarkup;

public interface IDestinationMarkupRepository
{
    /// <summary>
    /// mode is passed through as a plain int, and the name filter is optional.
    /// </summary>
    Task<List<DestinationMarkupListRow>> GetList(int mode, int agencyId, int iataBranchId, int apiId, int transactionTypeId, string? filterName);
    Task<DestinationMarkupDetail?> GetById(int discountId);
    Task<int> Save(SaveDestinationMarkupRequest req, string userName);
    Task<int> ToggleActive(int discountId);
    Task<int> SoftDelete(int discountId);
    Task<List<CriteriaOption>> GetCriteria(int transactionTypeId);
    /// <summary>
    /// Criteria links are written separately from Save and need an existing discount id, so they
    /// come after the markup is saved.
    /// </summary>
    Task SaveCriteriaRelations(int discountId, IEnumerable<int> criteriaIds);
    Task<List<SearchModuleTypeOption>> GetSearchModuleTypes();
}
