/*
 * Declares the supplier-markup contract. Listing and saving take the caller's branch and role
 * flags alongside the filters, so implementations receive who is asking. Toggle and delete act on
 * a batch of markup ids and report a single bool for the whole batch.
 */
using Admin.DTO;

namespace Admin.Services.SupplierMarkup;

/// <summary>
/// Supplier markup service: list, read by unique id, save, on/off toggle
/// and delete.
/// </summary>
public interface ISupplierMarkupService
{
    /// <summary>
    /// mode is an int whose values are defined by implementations; filterName and userIataBranchId
    /// may be null.
    /// </summary>
    Task<List<SupplierMarkupListRow>> GetList(
        int                mode,
        long               agencyId,
        int                iataBranchId,
        int                apiId,
        int                transactionTypeId,
        string?            filterName,
        int?               userIataBranchId,
        bool               isTravelAgent);

    /// <summary>
    /// Needs both the numeric id and the unique-id string, and the result is nullable, so callers
    /// must check it.
    /// </summary>
    Task<SupplierMarkupDetail?> GetByUniqueId(long markupId, string uniqueId);

    /// <summary>
    /// Save markup.
    /// </summary>
    Task<MarkupSaveResult> Save(
        SaveSupplierMarkupRequest req,
        string                    userName,
        int?                      userIataBranchId,
        bool                      isSuperAdmin);

    /// <summary>
    /// On/Off toggle for the selected markups.
    /// </summary>
    Task<bool> Toggle(IEnumerable<long> markupIds);

    /// <summary>Deletes the selected markups.</summary>
    Task<bool> Delete(IEnumerable<long> markupIds);
}
