/*
 * Declares tax-configuration list, read, save, on/off toggle and delete. List and save receive the
 * caller's id, branch and role flags, while toggle and delete identify rows by an int taxId.
 */
using Admin.DTO;

namespace Admin.Services.TaxConfiguration;

public interface ITaxConfigurationService
{
    /// <summary>
    /// country and userIataBranchId are nullable; the other filters are plain ints.
    /// </summary>
    Task<List<TaxConfigurationRow>> GetList(
        int                 iataBranchId,
        int                 agencyId,
        int                 transactionTypeId,
        int                 subPropertyId,
        string?             country,
        long                currentUserId,
        int?                userIataBranchId,
        bool                isTravelAgent);

    /// <summary>
    /// Nullable result; callers must handle a missing row.
    /// </summary>
    Task<TaxConfigurationRow?> GetById(int taxId);
    Task<TaxSaveResult> Save(
        SaveTaxConfigurationRequest req,
        long                        currentUserId,
        string                      userName,
        int?                        userIataBranchId,
        bool                        isSuperAdmin);
    Task<bool> ToggleActive(int taxId, long currentUserId, string userName);
    /// <summary>
    /// Takes no user id or name, unlike ToggleActive.
    /// </summary>
    Task<bool> Delete(int taxId);
}
