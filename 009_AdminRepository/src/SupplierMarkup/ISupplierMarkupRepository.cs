/*
 * Handles supplier markups. It provides a filtered list, details by markup id plus unique id, a
 * single save, and bulk toggle and delete over sets of ids.
 */
using Admin.DTO;

namespace Admin.Repository.SupplierMarkup;

public interface ISupplierMarkupRepository
{
    Task<List<SupplierMarkupListRow>> GetList(
        int    mode,
        long   agencyId,
        int    iataBranchId,
        int    apiId,
        int    transactionTypeId,
        string? filterName);

    Task<List<SupplierMarkupDetail>> GetByUniqueId(long markupId, string uniqueId);

    /// <summary>
    /// Takes the supplier code, unique id, existing markup id and user name apart from the request,
    /// so the caller must resolve them before saving.
    /// </summary>
    Task<long> SaveOne(
        SaveSupplierMarkupRequest req,
        string supplierCode,
        string uniqueId,
        long   existingMarkupId,
        string userName);

    /// <summary>
    /// Toggle and Delete each act on a whole sequence of markup ids in one call.
    /// </summary>
    Task<int> Toggle(IEnumerable<long> markupIds);

    Task<int> Delete(IEnumerable<long> markupIds);
}
